// Plain stand-in for Android's graphics, HTML text and web view: a bitmap is a decoded PNG file's
// size, and the web view keeps its URL and asks its client before it navigates.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text.RegularExpressions;
using Android.Content;

namespace Android.Graphics
{
    public struct Color
    {
        public static readonly Color Red = new Color ();
    }

    public class Bitmap
    {
        public string Path { get; internal set; }
        public int Width { get; internal set; }
        public int Height { get; internal set; }
    }

    public static class BitmapFactory
    {
        /// <summary>Reads a PNG's size from its header; any other file gives null.</summary>
        public static Bitmap DecodeFile(string pathName)
        {
            var bytes = File.ReadAllBytes (pathName);
            if (bytes.Length < 24 || BinaryPrimitives.ReadUInt64BigEndian (bytes) != 0x89504E470D0A1A0A)
                return null;
            return new Bitmap {
                Path = pathName,
                Width = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (16)),
                Height = BinaryPrimitives.ReadInt32BigEndian (bytes.AsSpan (20))
            };
        }
    }
}

namespace Android.Text
{
    public static class Html
    {
        /// <summary>The text without its tags.</summary>
        public static Java.Lang.ICharSequence FromHtml(string source)
        {
            return new Java.Lang.String (Regex.Replace (source, "<[^>]*>", ""));
        }
    }
}

namespace Android.Net.Http
{
    public class SslError
    {
    }
}

namespace Android.Webkit
{
    public enum ClientError
    {
        Unknown = -1
    }

    public class SslErrorHandler
    {
        public void Cancel()
        {
        }
    }

    public class WebSettings
    {
        public bool JavaScriptEnabled { get; set; }
    }

    public class WebViewClient
    {
        public virtual bool ShouldOverrideUrlLoading(WebView view, string url)
        {
            return false;
        }

        public virtual void OnReceivedError(WebView view, ClientError errorCode, string description, string failingUrl)
        {
        }

        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error)
        {
        }
    }

    public class WebView : Android.Views.View
    {
        private WebViewClient client = new WebViewClient ();

        public WebView(Context context) : base (context)
        {
        }

        public WebSettings Settings { get; } = new WebSettings ();
        public string Url { get; private set; }

        public void SetWebViewClient(WebViewClient client)
        {
            this.client = client;
        }

        public void LoadUrl(string url)
        {
            Url = url;
        }

        /// <summary>A navigation from the page, e.g. a redirect: the client may take it instead.</summary>
        public void Open(string url)
        {
            if (!client.ShouldOverrideUrlLoading (this, url))
                Url = url;
        }
    }
}
