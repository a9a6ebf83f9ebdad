// Stand-in for VoxelBusters Native Plugins' sharing and screenshot helper: Sharing prints the message
// and calls back as if the share sheet closed; TakeScreenshot waits for the end of the frame and hands a
// blank screen-sized texture to its callback.
using System;
using System.Collections;
using UnityEngine;

namespace VoxelBusters.NativePlugins
{
	public enum eShareOptions { }

	public enum eShareResult { CLOSED }

	public class Sharing
	{
		public void ShareImage(string message, string url, Texture2D image, eShareOptions[] excludedOptions, Action<eShareResult> onCompletion)
		{
			Console.WriteLine("Share: " + message + " " + url);
			onCompletion(eShareResult.CLOSED);
		}
	}
}

namespace VoxelBusters.Utility
{
	public static class TextureExtensions
	{
		public static IEnumerator TakeScreenshot(Action<Texture2D> onCompletion)
		{
			yield return new WaitForEndOfFrame();
			onCompletion(new Texture2D(Screen.width, Screen.height));
		}
	}
}
