// Stand-in for the game engine's renderers, colliders, animations, audio, textures and log. Nothing
// is drawn or heard: each part keeps only whether it is on or playing.
using System;
using System.IO;
using StbImageWriteSharp;

namespace UnityEngine
{
	public enum WrapMode { Default, Loop }

	public enum PlayMode { StopAll }

	public enum TextureFormat { RGB24 }

	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = true;
		}

		public void Play(PlayMode mode)
		{
			Play();
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		public void Play()
		{
			isPlaying = clip != null;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class Texture2D : Object
	{
		int width, height;
		byte[] pixels;

		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
			this.width = width;
			this.height = height;
			pixels = new byte[width * height * 3];
		}

		// There is no renderer, so the screen reads back black, as the pixels already are.
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		public byte[] EncodeToJPG()
		{
			MemoryStream stream = new MemoryStream();
			new ImageWriter().WriteJpg(pixels, width, height, ColorComponents.RedGreenBlue, stream, 75);
			return stream.ToArray();
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}
}
