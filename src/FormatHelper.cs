/*
 * Static helpers that turn Unix-second timestamps into local DateTime values and display strings,
 * and that shorten durations and large counts into compact text. Timestamps are decoded by adding
 * seconds to a 1970 epoch shifted either by the machine's time zone or by AppConfig.TIME_ZONE.
 * Several outputs splice in localized words fetched from CodeHelper.GetWord by numeric ID.
 * SetTextNumberPub relies on FormatNumber0 to trim trailing zeros from its M and B values.
 */
using System;

public class FormatHelper
{
    //获取当周的周日的时间
    public static int GetTimesWeeknight()
    {
        DateTime dt = DateTime.Now;
        // DayOfWeek counts Sunday as 0, so it is remapped to 7. This makes Monday 1, and
        // subtracting dayOfWeek - 1 days lands on Monday; on Wednesday (3) it goes back 2 days.
        int dayOfWeek = Convert.ToInt32(dt.DayOfWeek);
        if (dayOfWeek == 0)
            dayOfWeek = 7;
        dt = dt.AddDays(1 - dayOfWeek);   //本周周一
        // Formatting as a long date and parsing it back drops the time of day, leaving Monday at
        // midnight.
        var monday = Convert.ToDateTime(dt.ToString("D"));
        var sunDay = monday.AddDays(7);
        // Monday + 7 days is the next Monday at midnight, so one second earlier is Sunday 23:59:59
        // of the current week.
        return (int)GetTimeStamp(sunDay.AddSeconds(-1), true);
    }
	
	public static long GetTimeStamp(DateTime dt,bool bflag)
    {
        // The epoch is passed through the current time zone so that subtracting it from a local dt
        // gives elapsed time since 1970 UTC.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        TimeSpan timeSpan = dt - startTime;
        long retval = 0;
        if (bflag)
        {
            // With bflag true the result is whole seconds, otherwise milliseconds; Convert.ToInt64
            // rounds rather than truncates.
            retval = Convert.ToInt64(timeSpan.TotalSeconds);
        }
        else
        {
            retval = Convert.ToInt64(timeSpan.TotalMilliseconds);
        }
        return retval;
    }
	
    //type 2: 年月日时分  3:年月日4：年月日时分秒  5：年月日by. 6:日月年
    public static string GetTime(int type,int timeStamp)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        // Appending seven zeros multiplies the seconds by 10^7 to get 100-ns ticks, e.g. 60
        // becomes 600000000 ticks, one minute.
        long ret = long.Parse(timeStamp.ToString()+ "0000000");
        TimeSpan toNow = new TimeSpan(ret);
        DateTime dt = startTime.Add(toNow);

		
        if (type == 2)
        {
            return dt.ToString("yyyy-MM-dd HH:mm");
        }
        else if(type == 3)
        {
            return dt.ToString("yyyy-MM-dd");
        }
        else if(type == 4)
        {
            // Type 4 joins each date and time part with a localized word looked up by ID.
            return dt.Year.ToString() + CodeHelper.GetWord(50031) + dt.Month.ToString() + CodeHelper.GetWord(50032) + dt.Day.ToString() + CodeHelper.GetWord(50033) + dt.Hour.ToString() 
            + CodeHelper.GetWord(57) + dt.Minute.ToString() + CodeHelper.GetWord(50035) + dt.Second.ToString() + CodeHelper.GetWord(50036);
        }
        else if(type == 5)
        {
        	return dt.ToString("yyyy.MM.dd");
        }
        else if(type == 6)
        {
        	return dt.ToString("dd/MM/yyyy");
        }
        // Any type other than 2 to 6 falls through to this full date-time format.
        return dt.ToString("yyyy/MM/dd HH:mm:ss");
    }
    public static DateTime GetTimeForDateTime(int timeStamp)
    {
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
        long ret = long.Parse(timeStamp.ToString() + "0000000");
        TimeSpan toNow = new TimeSpan(ret);
        DateTime dt = startTime.Add(toNow);
        return dt;
    }

    public static DateTime GetDateTimeForDateTime(int timeStamp)
    {
        // UTC时间，在UTC的基础上加UTC小时
        DateTime startTime = new DateTime(1970, 1, 1).AddHours(AppConfig.TIME_ZONE);
        long ret = long.Parse(timeStamp.ToString() + "0000000");
        TimeSpan toNow = new TimeSpan(ret);
        DateTime dt = startTime.Add(toNow);
        return dt;
    }

    public static string ConvertTimeToHours(int secondTime)
    {
        // Hours are not wrapped at 24, e.g. 3725 gives 01:02:05 and 90000 gives 25:00:00.
        return string.Format("{0:D2}:{1:D2}:{2:D2}", secondTime / 3600, (secondTime % 3600) / 60, (secondTime % 3600) % 60);

    }

    public static string ConvertTimeToDays(int secondTime)
    {
        // 90061 gives "1d  01:01:01", with two spaces after the day count.
        return string.Format("{0:D1}d  {1:D2}:{2:D2}:{3:D2}", (secondTime / 86400), (secondTime / 3600)%24, (secondTime / 60)%60, secondTime % 60);
    }

    public static string ConvertTimeToOffline(int secondTime)
    {
        if(secondTime < 0)
        {
            return "----";
        }
        else
        {
            // Values from 0 to 10 match no branch and return "". Anything up to an hour rounds up
            // to "1H".
            if(secondTime <= 3600 && secondTime > 10)
            {
                return "1H";
            }
            else if (secondTime <= 3600*24 && secondTime > 3600)
            {
                // Hours are floored, so 7199 seconds shows "1H".
                return (secondTime / 3600).ToString() + "H";
            }
            else if(secondTime > 3600*24)
            {
                return (secondTime/ (3600 * 24)).ToString() + "D";
            }
        }
        return "";
    }

    /// <summary>
    /// 获取当前时间戳
    /// </summary>
    /// <returns></returns>
    public static long FormatTime()
    {
        DateTime dt = System.DateTime.Now;
        dt = dt.ToUniversalTime();
        // 621355968000000000 is the tick count of 1970-01-01 UTC, so the difference divided by
        // 10^7 ticks per second gives Unix seconds.
        long time = (dt.Ticks - 621355968000000000) / 10000000;// 1 TimeSpan = 10000000 Ticks
        return time;
    }

    public static long FormatTime(DateTime dt)
    {
        // ToUniversalTime treats a DateTime of unspecified kind as local before converting.
        long time = (dt.ToUniversalTime().Ticks - 621355968000000000) / 10000000;// 1 TimeSpan = 10000000 Ticks
        return time;
    }

    // 时间转换为小时分钟秒 1小时2分2秒
    public static string TimeToHours(int secondTime)
    {
        string timeInString = "";
        // Each part is appended only when non-zero, so 3722 gives hours, minutes and seconds,
        // while 0 gives "".
        int hour = secondTime / 3600;
        if (hour > 0)
        {
            timeInString = timeInString + hour.ToString() + CodeHelper.GetWord(52);
        }
        int minute = (secondTime - hour * 3600) / 60;
        if (minute > 0)
        {
            timeInString = timeInString + minute.ToString() + CodeHelper.GetWord(53);
        }
        int second = secondTime - hour * 3600 - minute*60;
        if(second > 0)
        {
            timeInString = timeInString + second.ToString() + CodeHelper.GetWord(54);
        }
        return timeInString;
    }

    public static string TimeToHours2(int secondTime)
    {
        string timeInString = "";
        int hour = secondTime / 3600;
        if (hour > 0)
        {
            timeInString = timeInString + hour.ToString() + CodeHelper.GetWord(52);
        }
        // Seconds are dropped entirely, so any input under 60 returns "".
        int minute = (secondTime - hour * 3600) / 60;
        if (minute > 0)
        {
            timeInString = timeInString + minute.ToString() + CodeHelper.GetWord(53);
        }
        return timeInString;
    }

    public static string FormatNumber0(float t, int l, string postfix)
    {
        string s = null;
        // N2 then trims ".00" or one trailing "0", so 1.50 becomes "1.5" and 2.00 becomes "2". For
        // any l other than 1 or 2, s stays null and only postfix is returned.
        if (l == 2)
        {
            s = string.Format("{0:N2}", t);
            if (s.Substring(s.Length - 3) == ".00")
                s = s.Substring(0, s.Length - 3);
            else if (s.Substring(s.Length - 1) == "0")
                s = s.Substring(0, s.Length - 1);
        }
        else if (l == 1)
        {
            s = string.Format("{0:N1}", t);
            if (s.Substring(s.Length - 2) == ".0")
                s = s.Substring(0, s.Length - 2);
        }
        s += postfix;
        return s;
    }

    public static string SetTextNumberPub(long v)
    {
        string s = v.ToString();

        // Values below 10000, including all negative values, are shown in full.
        if (v < 10000L)
        {
            return s;
        }
        if (v < 1000000L)
        {
            // Thousands are floored, so 12345 gives "12K".
            s = string.Format("{0:D1}K", v / 1000L);
        }
        else if (v == 1000000)
        {
            s = FormatNumber0(float.Parse(s) / float.Parse("1000000"), 2, "M");
        }
        else if (v >= 1000000 && v < 10000000)
        {
            // 1234567 gives 1.234567, formatted as "1.23M".
            s = FormatNumber0(float.Parse(s) / float.Parse("1000000"), 2, "M");
        }
        else if (v >= 10000000 && v < 100000000)
        {
            // 12345678 gives 12.3 and shows as "12.3M".
            s = FormatNumber0(float.Parse(s) / float.Parse("1000000"), 1, "M");
        }
        else if (v >= 100000000 && v < 1000000000)
        {
            // Between 100M and 1B, no decimals are shown and the value is floored, e.g. 123456789
            // gives "123M".
            s = string.Format("{0:D1}M", v / 1000000L);
        }
        else if (v == 1000000000)
        {
            s = FormatNumber0(float.Parse(s) / float.Parse("1000000000"), 2, "B");
        }
        else if (v >= 1000000000 && v < 10000000000)
        {
            s = FormatNumber0(float.Parse(s) / float.Parse("1000000000"), 2, "B");
        }
        else if (v >= 10000000000 && v < 100000000000)
        {
            s = FormatNumber0(float.Parse(s) / float.Parse("1000000000"), 1, "B");
        }
        else if (v >= 100000000000 && v < 1000000000000)
        {
            s = FormatNumber0(float.Parse(s) / float.Parse("1000000000"), 1, "B");
        }
        else
        {
            // Values of 10^12 and above are capped at "999B".
            s = "999B";
        }
        return s;
    }

}
