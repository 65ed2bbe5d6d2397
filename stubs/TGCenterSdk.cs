// Stand-in for the account centre SDK (namespace TGCenterSdk.Api): clearing its cache is only
// recorded, as one line on standard error.
using System;

namespace TGCenterSdk.Api
{
    public static class TGCenter
    {
        public static void ClearCache() => Console.Error.WriteLine("[account centre] recorded ClearCache()");
    }
}
