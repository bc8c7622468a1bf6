/*
 * Checks the analytics and crash-report wrappers by capturing what they log: Logged swaps
 * Debug.logHandler for a list, runs the calls and hands back the lines in order. The Umeng tests
 * run one fixed call sequence twice, once normally and once with the private static isDebug set
 * through reflection, where only the always lines still appear.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class AnalyticsTests
{
	/// <summary>The lines the calls write to the log.</summary>
	internal static List<string> Logged(Action calls)
	{
		List<string> log = new List<string>();
		// The old handler is put back in finally, so a throwing call cannot leave later tests
		// logging into this list.
		Action<string> stderr = Debug.logHandler;
		Debug.logHandler = log.Add;
		try
		{
			calls();
		}
		finally
		{
			Debug.logHandler = stderr;
		}
		return log;
	}

	static void AllUmengCalls()
	{
		UmengTools.init();
		UmengTools.showAD();
		UmengTools.ADOK();
		UmengTools.SetMaxValue(7);
		UmengTools.AdFail();
		UmengTools.setHeroId(11);
		UmengTools.setHeroId(12);
		UmengTools.setGold(250);
		UmengTools.UstItem(3, 40);
		UmengTools.Pay(6f);
		UmengTools.PayAndroid(1.5f);
		UmengTools.PayGoogle(2.5f);
		UmengTools.Pay1();
		UmengTools.Pay2();
		UmengTools.Pay3();
	}

	/// <summary>
	/// Both tests expect these lines; the two setHeroId calls (11, then 12) together produce a
	/// single Hero10 event.
	/// </summary>
	static readonly string[] always =
	{
		"Umeng.Analytics.Event(Hero10)",
		"Umeng.Analytics.Event(GoldNum, {type=value1}, 250)",
		"Umeng.GA.Use(Item3, 1, 40)",
		"Umeng.GA.Pay(6, AppStore, 0)",
		"Umeng.GA.Pay(1.5, 支付宝, 0)",
		"Umeng.GA.Pay(2.5, Paypal, 0)",
	};

	[Fact]
	public void EveryUmengCallReachesTheSdkWithItsArguments()
	{
		Assert.Equal(new[]
		{
			"Umeng.Analytics.Start()",
			"Umeng.Analytics.Event(ADSHOW)",
			"Umeng.Analytics.Event(ADOK)",
			"Umeng.GA.SetUserLevel(7)",
			"Umeng.Analytics.Event(AdFail)",
			always[0], always[1], always[2], always[3], always[4], always[5],
			"Umeng.Analytics.Event(PayCaptain)",
			"Umeng.Analytics.Event(PayVip)",
			"Umeng.Analytics.Event(PayCaptainVip)",
		}, Logged(AllUmengCalls));
	}

	[Fact]
	public void InDebugOnlyTheUncheckedUmengCallsAreSent()
	{
		FieldInfo isDebug = typeof(UmengTools).GetField("isDebug", BindingFlags.Static | BindingFlags.NonPublic);
		// isDebug is shared static state, so it is reset to false in finally even when the
		// assertion fails.
		isDebug.SetValue(null, true);
		try
		{
			Assert.Equal(always, Logged(AllUmengCalls));
		}
		finally
		{
			isDebug.SetValue(null, false);
		}
	}

	[Fact]
	public void BuglyInitsAndReportsExceptions()
	{
		Assert.Equal(new[]
		{
			"BuglyAgent.ConfigDebugMode(False)",
			"BuglyAgent.InitWithAppId(YOUR_BUGLY_APP_ID)",
			"BuglyAgent.EnableExceptionHandler()",
			"BuglyAgent.ReportException(FormatException: bad json, version)",
		}, Logged(() =>
		{
			BuglyTools.init();
			BuglyTools.subdata(new FormatException("bad json"), "version");
		}));
	}
}
