// Part of a plain stand-in for the XNA 3.1 framework (XNA 3.1 cannot be had or run here),
// written for this project; it is not the real framework. This file: the content manager.
// Textures come from <root>/<asset>.png when it exists (else a transparent 1x1 placeholder);
// fonts, sounds, videos and models are placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Media;
using StbImageSharp;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException() { }
        public ContentLoadException(string message) : base(message) { }
        public ContentLoadException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class ContentManager : IDisposable
    {
        private readonly IServiceProvider serviceProvider;
        private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();
        private string rootDirectory;
        private bool disposed;

        public ContentManager(IServiceProvider serviceProvider) : this(serviceProvider, string.Empty) { }

        public ContentManager(IServiceProvider serviceProvider, string rootDirectory)
        {
            if (serviceProvider == null) throw new ArgumentNullException("serviceProvider");
            this.serviceProvider = serviceProvider;
            RootDirectory = rootDirectory;
        }

        public string RootDirectory
        {
            get { return rootDirectory; }
            set
            {
                if (value == null) throw new ArgumentNullException("value");
                rootDirectory = value;
            }
        }

        public virtual T Load<T>(string assetName)
        {
            if (disposed) throw new ObjectDisposedException(GetType().Name);
            if (string.IsNullOrEmpty(assetName)) throw new ArgumentNullException("assetName");
            string key = Normalize(assetName);
            object asset;
            if (loaded.TryGetValue(key, out asset))
            {
                if (asset is T) return (T)asset;
                throw new ContentLoadException("Error loading \"" + assetName + "\": it was already loaded as " + asset.GetType().Name + ".");
            }
            asset = Read(typeof(T), assetName, key);
            loaded.Add(key, asset);
            return (T)asset;
        }

        public virtual void Unload()
        {
            foreach (object asset in loaded.Values)
            {
                IDisposable d = asset as IDisposable;
                if (d != null) d.Dispose();
            }
            loaded.Clear();
        }

        public void Dispose()
        {
            if (disposed) return;
            Unload();
            disposed = true;
        }

        private object Read(Type type, string assetName, string key)
        {
            // XNA reads an asset's compiled .xnb file for any type that has a content reader. This
            // stub reads only PNG textures and builds the other four types empty, whatever the
            // file holds.
            if (type == typeof(Texture2D)) return ReadTexture(assetName, key);
            if (type == typeof(SpriteFont)) return new SpriteFont();
            if (type == typeof(SoundEffect)) return new SoundEffect(assetName);
            if (type == typeof(Video)) return new Video();
            if (type == typeof(Model)) return new Model();
            throw new ContentLoadException("Error loading \"" + assetName + "\": the stand-in cannot load " + type.Name + ".");
        }

        private Texture2D ReadTexture(string assetName, string key)
        {
            GraphicsDeviceManager manager = serviceProvider.GetService(typeof(GraphicsDeviceManager)) as GraphicsDeviceManager;
            GraphicsDevice device = manager == null ? null : manager.GraphicsDevice;
            string root = Path.IsPathRooted(rootDirectory) ? rootDirectory : Path.Combine(AppContext.BaseDirectory, rootDirectory);
            string file = Path.Combine(root, key + ".png");
            // This stub gives a placeholder for a missing file, where XNA's ContentManager.Load
            // throws ContentLoadException for an asset it cannot find.
            if (!File.Exists(file)) return new Texture2D(device, 1, 1, null, assetName);
            ImageResult image;
            try
            {
                using (Stream stream = File.OpenRead(file))
                    image = ImageResult.FromStream(stream, ColorComponents.RedGreenBlueAlpha);
            }
            catch (Exception e)
            {
                throw new ContentLoadException("Error loading \"" + assetName + "\": " + file + " is not a readable PNG.", e);
            }
            byte[] d = image.Data;
            Color[] pixels = new Color[image.Width * image.Height];
            for (int i = 0; i < pixels.Length; i++)
                pixels[i] = new Color(d[4 * i], d[4 * i + 1], d[4 * i + 2], d[4 * i + 3]);
            return new Texture2D(device, image.Width, image.Height, pixels, assetName);
        }

        // "a//b", "a\\b" and "a\b" all become "a/b".
        private static string Normalize(string assetName)
        {
            StringBuilder sb = new StringBuilder(assetName.Length);
            foreach (char c in assetName)
            {
                char ch = c == '\\' ? '/' : c;
                if (ch == '/' && (sb.Length == 0 || sb[sb.Length - 1] == '/')) continue;
                sb.Append(ch);
            }
            return sb.ToString();
        }
    }
}
