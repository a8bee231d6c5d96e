// Stand-in for the native share sheet plug-in: the shared text goes to the device output.
using UnityEngine;

public static class MobileNative
{
	public static void ShareScreenshot(string text)
	{
		EngineHost.Out.WriteLine("share: " + text);
	}
}
