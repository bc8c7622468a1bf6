/*
 * Static wrappers that send Umeng analytics events, user levels and payments. Only the methods
 * that check isDebug go silent when it is true: init, showAD, ADOK, SetMaxValue, AdFail and Pay1
 * to Pay3. The rest always report.
 */
using System.Collections.Generic;
using Umeng;

public class UmengTools {
    private static bool isDebug = false;
    public static void init() {
        if (!isDebug) {
            Analytics.Start();
        }
    }
    public static void showAD() {
        if (!isDebug) {
            Analytics.Event("ADSHOW");
        }
    }
    public static void ADOK() {
        if (!isDebug) {
            Analytics.Event("ADOK");
        }
    }
    public static void SetMaxValue(int value) {
        if (!isDebug) {
            GA.SetUserLevel(value);
        }

    }
    public static void AdFail() {
        if (!isDebug) {
            Analytics.Event("AdFail");
        }
    }

    public static void setHeroId(int id) {
        // Ids below 12 send nothing; id 12 reports "Hero10".
        if (id >= 12) { Analytics.Event("Hero" + (id - 2)); }
    }

    public static void setGold(int num) {
        Dictionary<string, string> temp = new Dictionary<string, string>();
        temp.Add("type", "value1");
        // Each event carries the fixed attribute pair and num as its counted value.
        Analytics.Event("GoldNum", temp, num);
    }

    public static void UstItem(int lv, int price) {
        GA.Use("Item" + lv, 1, price);
    }

    internal static void setLevel(int v) {
        GA.SetUserLevel(v);
    }

    public static void Pay(float value) {
        GA.Pay(value, GA.PaySource.AppStore, 0);
    }

    public static void PayAndroid(float value)
    {
        // Android payments are recorded under a different GA.PaySource than Pay and PayGoogle.
        GA.Pay(value, GA.PaySource.支付宝, 0);
    }
    public static void PayGoogle(float value) {
        GA.Pay(value, GA.PaySource.Paypal, 0);
    }

    public static void Pay1() {
        if (!isDebug) {
            Analytics.Event("PayCaptain");
        }
    }

    public static void Pay2() {
        if (!isDebug) {
            Analytics.Event("PayVip");
        }
    }

    public static void Pay3() {
        if (!isDebug) {
            Analytics.Event("PayCaptainVip");
        }
    }
}
