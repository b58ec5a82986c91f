// Stand-in for XNA Framework 3.1: the ContentManager. No art files exist: Load<T> makes a blank
// placeholder carrying its asset name (a 64x64 Texture2D, a SpriteFont or a Model) and returns
// the same object for the same name until Unload.

using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager
    {
        private readonly IServiceProvider serviceProvider;
        private readonly Dictionary<string, object> loaded = new Dictionary<string, object>();

        public ContentManager(IServiceProvider serviceProvider)
        {
            if (serviceProvider == null)
            {
                throw new ArgumentNullException("serviceProvider");
            }
            this.serviceProvider = serviceProvider;
        }

        public virtual T Load<T>(string assetName)
        {
            if (string.IsNullOrEmpty(assetName))
            {
                throw new ArgumentNullException("assetName");
            }
            object asset;
            if (!loaded.TryGetValue(assetName, out asset))
            {
                asset = Create(typeof(T), assetName);
                loaded.Add(assetName, asset);
            }
            if (!(asset is T))
            {
                throw new InvalidOperationException("Asset " + assetName + " was loaded as " + asset.GetType().Name + ", not " + typeof(T).Name + ".");
            }
            return (T)asset;
        }

        public virtual void Unload()
        {
            // Unlike XNA, whose Unload disposes the loaded assets, this stub only forgets them, so
            // later Load calls make fresh placeholders while the old objects stay usable.
            loaded.Clear();
        }

        private object Create(Type type, string assetName)
        {
            if (type == typeof(Texture2D))
            {
                return new Texture2D(assetName, Texture2D.PlaceholderSize, Texture2D.PlaceholderSize);
            }
            if (type == typeof(SpriteFont))
            {
                return new SpriteFont();
            }
            if (type == typeof(Model))
            {
                GraphicsDeviceManager manager = serviceProvider.GetService(typeof(GraphicsDeviceManager)) as GraphicsDeviceManager;
                return new Model(assetName, manager == null ? null : manager.GraphicsDevice);
            }
            throw new NotSupportedException("No placeholder for assets of type " + type.Name + ".");
        }
    }
}
