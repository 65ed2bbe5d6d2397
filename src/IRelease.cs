/// <summary>
/// A subscription handle: Release detaches the handler it was made for.
/// </summary>
public interface IRelease
{
    void Release();
}
