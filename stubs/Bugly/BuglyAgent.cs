// Stand-in for the Bugly crash-report SDK (BuglySDK.BuglyAgent): nothing is sent; each call is
// written to the log with its arguments. Written from the game's calls; it is not Bugly's code.
using System;
using UnityEngine;

namespace BuglySDK
{
    public static class BuglyAgent
    {
        public static void ConfigDebugMode(bool enable) { Debug.Log("BuglyAgent.ConfigDebugMode(" + enable + ")"); }

        public static void InitWithAppId(string appId) { Debug.Log("BuglyAgent.InitWithAppId(" + appId + ")"); }

        public static void EnableExceptionHandler() { Debug.Log("BuglyAgent.EnableExceptionHandler()"); }

        public static void ReportException(Exception e, string message)
        {
            Debug.Log("BuglyAgent.ReportException(" + e.GetType().Name + ": " + e.Message + ", " + message + ")");
        }
    }
}
