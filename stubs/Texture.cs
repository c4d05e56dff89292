// Stand-in for UnityEngine's Texture, Texture2D, Material and TextAsset: assets that hold no pixels.
namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap)
		{
		}

		/// <summary>There is no screen to read from.</summary>
		public void ReadPixels(Rect source, int destX, int destY)
		{
		}

		public void Apply()
		{
		}

		/// <summary>Only the PNG signature: there are no pixels.</summary>
		public byte[] EncodeToPNG()
		{
			return new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 };
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class TextAsset : Object
	{
		public TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}
}
