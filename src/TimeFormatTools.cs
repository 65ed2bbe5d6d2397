/*
 * Produces Unix timestamps. GetNetOrLocalityTime reads the Date header of a web response and falls
 * back to the device clock on any failure. The other methods use the device clock directly, in
 * seconds, or for the server helper in seconds or milliseconds.
 */
using System;
using System.Net;
using System.Threading;
using UnityEngine;

public class TimeFormatTools
{

    //内部用
    protected static TimeFormatTools _instance;
    /// <summary>
    /// 获取当前类型的实例化对象
    /// </summary>
    /// <returns></returns>
    public static TimeFormatTools GetInstance()
    {
        if (_instance == null)
        {
            _instance = new TimeFormatTools();
        }
        return _instance;
    }

    public long GetNetOrLocalityTime()
    {
        WebRequest request = null;
        WebResponse response = null;
        WebHeaderCollection header = null;
        string webTimestamp = string.Empty;
        DateTime datetime = DateTime.MinValue;
        try
        {
            request = WebRequest.Create("https://www.baidu.com");
            // The timeout is in milliseconds, so the request waits up to 3 s.
            request.Timeout = 3000;
            request.Credentials = CredentialCache.DefaultCredentials;
            response = (WebResponse)request.GetResponse();
            header = response.Headers;
            foreach (var k in header.AllKeys)
            {
                // If no Date header arrives, datetime stays DateTime.MinValue and that value is
                // what gets converted.
                if (k == "Date")
                {
                    datetime = Convert.ToDateTime(header[k]);
                }
            }
            return ConvertDateTimeToInt(datetime);
        }
        catch (Exception)
        {
            Debug.LogError("获取网络时间错误");
            // Any exception, a timeout included, is logged and the device time is returned
            // instead.
            return ConvertDateTimeToInt(DateTime.Now);
        }
        finally
        {
            // The finally block runs after either return and releases the request and the
            // response.
            if (request != null)
            {
                request.Abort();
            }
            if (response != null)
            {
                response.Close();
            }
            if (header != null)
            {
                header.Clear();
            }
        }
    }

    public string GetLocalityTimeStamp()
    {
        // ConvertDateTimeToInt multiplies the tick difference by 0.0000001 because a tick is 100
        // ns; for example, 25,000,000 ticks past the epoch give 2 seconds after truncation.
        return ConvertDateTimeToInt(System.DateTime.Now).ToString();
    }

    ///<summary>
    /// 将c# DateTime时间格式转换为Unix时间戳格式
    /// </summary> 
    /// <param name="time"> 时间 </param>
    /// <returns>long</returns>
    public long ConvertDateTimeToInt(System.DateTime time)
    {
        //返回时间戳（秒）: the time in UTC less the ticks of 1970-01-01 00:00 UTC, in any time zone
        return (long)((time.ToUniversalTime().Ticks - 621355968000000000) * 0.0000001);
    }


    /// <summary>
    /// 给服务器用的时间戳
    /// </summary> 
    public static long GetTimestampForNetManager(int type)
    {
        // Subtraction ignores DateTimeKind, so the UTC value minus the plain 1970 date is the time
        // since the Unix epoch.
        TimeSpan ts = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1);
        //type == 1 秒
        //否则 毫秒
        if(type == 1)
        {
            // Fractions are truncated: 1.9 s gives 1 for type 1, and 1900 for any other type.
            return (long)ts.TotalSeconds;
        }

        return (long)ts.TotalMilliseconds;
    }
}
