using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.Graphics;
using Android.Widget;

namespace CupMaster.XamarinApps
{
	public static class FileCache
	{
		/// <summary>
		/// The folder downloaded images are kept in.
		/// </summary>
		public static string SaveLocation { get; set; }
	}

	public static class ImageViewExtensions
	{
		private static readonly HttpClient http = new HttpClient ();

		/// <summary>
		/// Shows the image at url: downloaded once into FileCache.SaveLocation, then read from
		/// that file.
		/// </summary>
		public static async Task SetImageFromUrlAsync (this ImageView imageView, string url)
		{
			var file = Path.Combine (FileCache.SaveLocation, Regex.Replace (url, "[^A-Za-z0-9.]", "_"));
			if (!File.Exists (file))
				File.WriteAllBytes (file, await http.GetByteArrayAsync (url));
			imageView.SetImageBitmap (BitmapFactory.DecodeFile (file));
		}
	}
}
