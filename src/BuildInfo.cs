/*
 * Mutable static build metadata defaults, read back through the getters of the AppVersion
 * subclass.
 */
using UnityEngine;

public class BuildInfo
{
    public static int kRevision = -1;
    public static string kRevisionString = "-1";
    public static string kDate = "JUST NOW";
    public static System.UInt64 kBuildEpochTime = 1351199950; 
    public static string kBranch = "dev";
}
