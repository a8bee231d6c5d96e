// Stand-in for the AppsFlyer attribution plug-in: the calls are recorded in the log, and
// loadConversionData answers the callback object with an organic install's conversion data.
using UnityEngine;

public static class AppsFlyer
{
	public static void setAppsFlyerKey(string key)
	{
		Debug.Log("AppsFlyer: setAppsFlyerKey " + key);
	}

	public static void getConversionData()
	{
		Debug.Log("AppsFlyer: getConversionData");
	}

	public static void setAppID(string appID)
	{
		Debug.Log("AppsFlyer: setAppID " + appID);
	}

	public static void loadConversionData(string callbackObject)
	{
		Debug.Log("AppsFlyer: loadConversionData " + callbackObject);
		GameObject go = GameObject.Find(callbackObject);
		if (go != null) go.SendMessage("didReceiveConversionData", "{\"af_status\":\"Organic\"}");
	}
}

public class AppsFlyerTrackerCallbacks : MonoBehaviour
{
	void didReceiveConversionData(string conversionData)
	{
		Debug.Log("AppsFlyer: conversion data " + conversionData);
	}
}
