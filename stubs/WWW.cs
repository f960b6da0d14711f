// Plain stand-in for the Unity engine (not Unity's code): WWW downloads its url for real.
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : CustomYieldInstruction
	{
		static HttpClient client = new HttpClient();
		Task<byte[]> download;
		public WWW(string url)
		{
			download = client.GetByteArrayAsync(url);
		}

		public bool isDone { get { return download.IsCompleted; } }
		public override bool keepWaiting { get { return !isDone; } }
		public byte[] bytes { get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; } }

		// Takes the width and height from a PNG's header; other data leaves the texture as it is.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			byte[] b = bytes;
			if (b.Length < 24 || b[1] != 'P' || b[2] != 'N' || b[3] != 'G') return;
			texture.width = b[16] << 24 | b[17] << 16 | b[18] << 8 | b[19];
			texture.height = b[20] << 24 | b[21] << 16 | b[22] << 8 | b[23];
		}
	}
}
