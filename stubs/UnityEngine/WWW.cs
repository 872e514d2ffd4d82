// Stand-in for the Unity engine (UnityEngine): the network. No request leaves the machine: a URL is
// served from FOLDER/HOST/PATH, where the environment variable UNITY_NETWORK names FOLDER.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public class WWW
	{
		internal static string folder => Environment.GetEnvironmentVariable ("UNITY_NETWORK");
		readonly byte[] bytes;
		public readonly string text = "";
		public readonly string error;
		// The file is read at once.
		public readonly bool isDone = true;

		public WWW (string url)
		{
			var uri = new Uri (url);
			var path = folder == null ? null : Path.Combine (folder, uri.Host, uri.AbsolutePath.TrimStart ('/'));
			if (File.Exists (path)) {
				bytes = File.ReadAllBytes (path);
				text = Encoding.UTF8.GetString (bytes);
			} else
				error = folder == null ? "not reachable" : "404 Not Found";
		}

		// Keeps the bytes; nothing is decoded.
		public void LoadImageIntoTexture (Texture2D texture)
		{
			texture.bytes = bytes;
		}
	}

	// Holds an image's bytes undecoded; nothing is drawn, so the size is not kept.
	public class Texture2D : Object
	{
		internal byte[] bytes;

		public Texture2D (int width, int height)
		{
		}
	}
}
