// Plain stand-in for the social sharing plug-in: no network; a share is printed and the last one kept
// for the host to read.
using System;
using UnityEngine;

public static class SPShareUtility
{
	public static string lastNetwork, lastMessage; // host
	public static Texture2D lastImage; // host

	public static void TwitterShare(string message, Texture2D image) { Share("Twitter", message, image); }
	public static void FacebookShare(string message, Texture2D image) { Share("Facebook", message, image); }

	static void Share(string network, string message, Texture2D image)
	{
		lastNetwork = network;
		lastMessage = message;
		lastImage = image;
		Console.WriteLine(network + " post: " + message);
	}
}
