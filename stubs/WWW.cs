// Plain stand-in for the Unity engine (not Unity's code): WWW downloads its url for real.
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;
using StbImageSharp;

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
		// Null while downloading and after a success, as the scripts read it.
		public string error { get { return download.IsFaulted ? download.Exception.GetBaseException().Message : download.IsCanceled ? "canceled" : null; } }
		public byte[] bytes { get { return download.IsCompletedSuccessfully ? download.Result : new byte[0]; } }

		// Takes the width and height from the PNG or JPG image; data that is not a valid image gives
		// the 8 by 8 question mark.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			ImageInfo? info = ImageInfo.FromStream(new MemoryStream(bytes));
			texture.width = info.HasValue ? info.Value.Width : 8;
			texture.height = info.HasValue ? info.Value.Height : 8;
		}
	}
}
