/*
 * Wraps the Bugly SDK: init configures and enables exception capture, and subdata reports one
 * caught exception with a message.
 */
using System;

using BuglySDK;
public class BuglyTools  {
    public static void init() {
        BuglyAgent.ConfigDebugMode (false);
        BuglyAgent.InitWithAppId ("YOUR_BUGLY_APP_ID");

		BuglyAgent.EnableExceptionHandler ();
    }

    public static void subdata(Exception ex,string message) {
        BuglyAgent.ReportException (ex, message);
    }
    
}
