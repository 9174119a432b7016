// Stand-in for the AppsFlyer SDK, the attribution service. It is a stand-in: the calls are only
// recorded (StandInCalls); conversion data, or an error, reaches the game only when a test delivers
// it, and then as the service does: by SendMessage to the object and methods named in
// loadConversionData.
using System.Collections.Generic;
using UnityEngine;

public static class AppsFlyer
{
    private static string callbackObject;
    private static string conversionDataMethod;
    private static string conversionErrorMethod;

    // Stand-in only: the calls made, one line each, e.g. "setAppID(com.example.app)".
    public static readonly List<string> StandInCalls = new List<string>();

    public static void setAppsFlyerKey(string key)
    {
        Record("setAppsFlyerKey", key);
    }

    public static void init(string key)
    {
        Record("init", key);
    }

    public static void setAppID(string appID)
    {
        Record("setAppID", appID);
    }

    public static void setCustomerUserID(string id)
    {
        Record("setCustomerUserID", id);
    }

    public static void loadConversionData(string callbackObject, string callbackMethod, string callbackFailedMethod)
    {
        Record("loadConversionData", callbackObject + ", " + callbackMethod + ", " + callbackFailedMethod);
        AppsFlyer.callbackObject = callbackObject;
        conversionDataMethod = callbackMethod;
        conversionErrorMethod = callbackFailedMethod;
    }

    // Stand-in only: the service answers loadConversionData with conversion data (a JSON string).
    // False when nothing asked for it or the object is not found.
    public static bool StandInDeliverConversionData(string conversionDataJson)
    {
        return Deliver(conversionDataMethod, conversionDataJson);
    }

    // Stand-in only: the service answers loadConversionData with an error.
    public static bool StandInDeliverConversionDataError(string error)
    {
        return Deliver(conversionErrorMethod, error);
    }

    // Stand-in only: forgets the calls and the callback names.
    public static void StandInReset()
    {
        StandInCalls.Clear();
        callbackObject = null;
        conversionDataMethod = null;
        conversionErrorMethod = null;
    }

    private static void Record(string method, string arguments)
    {
        StandInCalls.Add(method + "(" + arguments + ")");
    }

    private static bool Deliver(string method, string payload)
    {
        if (string.IsNullOrEmpty(callbackObject) || string.IsNullOrEmpty(method))
        {
            Debug.LogWarning("AppsFlyer: no conversion data was asked for");
            return false;
        }
        GameObject receiver = GameObject.Find(callbackObject);
        if (receiver == null)
        {
            Debug.LogWarning("AppsFlyer: no object named " + callbackObject);
            return false;
        }
        receiver.SendMessage(method, payload);
        return true;
    }
}
