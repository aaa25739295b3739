using UnityEngine;

public class AppVersion : BuildInfo
{
	public static int GetRevision()
	{
		return kRevision;
	}
	
	public static string GetRevisionString()
	{
		return kRevisionString;
	}

    public static string GetDateBuilt()
    {
        return kDate;
    }

    public static System.UInt64 GetBuildEpochTime()
    {
        return kBuildEpochTime;
    }

    public static string GetBranch()
    {
        return kBranch;
    }

    public static string GetConfiguration()
    {
        string configuration = "RELEASE";
        return configuration;
    }

    public static string GetPlatform()
    {
#if UNITY_IOS
        return "IOS";
#elif UNITY_ANDROID
        return "ANDROID";
#elif UNITY_WEBGL
        return "WEBGL";
#elif UNITY_STANDALONE_WIN
        return "WIN";
#elif UNITY_STANDALONE_OSX
        return "OSX";
#else
        return string.Empty;
#endif
    }
}
