// Stand-in for the Android native plugin: instead of the device's toast, it writes the text and its
// length to standard output. The length's enum, ToastTimeLength, ships with the game's scripts.
using System;

namespace com.garlefen.androidnativeplugin
{
	public static class AndroidNativePlugin
	{
		public static void ShowToastMessage(string message, Enum length)
		{
			Console.WriteLine("Toast (" + length + "): " + message);
		}
	}
}
