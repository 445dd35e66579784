using System;
using System.Globalization;

/// <summary>
/// 站台时间: the site's clock, which runs in the time zone of its settings, not the server's.
/// </summary>
public class ClsGetNow
{
    /// <summary>
    /// Now, shifted by the hours from UTC that the TimeZone setting gives (e.g. "8").
    /// </summary>
    public static DateTime GetNowTimeZone(string vTimeZone)
    {
        return DateTime.UtcNow.AddHours(double.Parse(vTimeZone, CultureInfo.InvariantCulture));
    }
}
