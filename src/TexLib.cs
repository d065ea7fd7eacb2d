using OpenTK.Graphics.OpenGL;
using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace VertexShow
{
    /// <summary>
    /// Cache from caller-chosen names to OpenGL texture ids. Every method issues GL calls, or reads
    /// ids made by them, so an OpenGL context must be current on the calling thread.
    /// </summary>
    public static class TexLib
    {
        public static bool mFileLog = true;
        /// <summary>
        /// A dictionary used for caching Textures
        /// </summary>
        private static Dictionary<string, int> mTexCache;

        /// <summary>
        /// Initialize the TexLib library
        /// </summary>
        public static void Initialize()
        {
            // Initialize must run before any other method. Until then mTexCache is null and every
            // lookup throws NullReferenceException. Calling it again drops all cached entries
            // without deleting their textures.
            mTexCache = new Dictionary<string, int>();
            GL.Enable(EnableCap.Texture2D);
        }

        /// <summary>
        /// Adds a texture to the library cache for later reference
        /// </summary>
        public static void AddTexture(string pImageName, string pImagePath)
        {
            int newTexID = 0;
            // Make sure a path was given
            if (string.IsNullOrEmpty(pImagePath))
            {
                throw new ArgumentException("TexLib Error: AddTexture() - Invalid path supplied");
            }

            // Generate the texture and bind it to the ID
            newTexID = GL.GenTexture();
            // The new texture stays bound to Texture2D after this method returns, so later texture
            // calls affect it until another bind.
            GL.BindTexture(TextureTarget.Texture2D, newTexID);

            // Create and lock a bitmap so that OpenGL can use it as a texture
            Bitmap image = null;
            BitmapData bitmapdata = null;
            try
            {
                image = new Bitmap(pImagePath);
                // Format32bppArgb is stored in memory as B, G, R, A bytes, which is why TexImage2D
                // below is given PixelFormat.Bgra.
                bitmapdata = image.LockBits(new System.Drawing.Rectangle(0, 0, image.Width, image.Height),
                    ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
            }
            catch (ArgumentException)
            {
                // A missing or unreadable image file makes the Bitmap constructor throw
                // ArgumentException, which is reported here as FileNotFoundException. The new
                // texture and any bitmap are let go first.
                image?.Dispose();
                GL.DeleteTexture(newTexID);
                throw new FileNotFoundException("TexLib error: AddTexture() - Cannot find bitmap file");
            }

            // Create and load the texture
            try
            {
                // Create the texture
                GL.TexImage2D(
                  TextureTarget.Texture2D,
                  0,
                  PixelInternalFormat.Rgba,
                  bitmapdata.Width,
                  bitmapdata.Height,
                  0,
                  OpenTK.Graphics.OpenGL.PixelFormat.Bgra,
                  PixelType.UnsignedByte,
                  bitmapdata.Scan0);

                // No mipmaps are uploaded, so the minification filter must be a non-mipmap mode
                // such as Linear. With the default mipmap filter the texture would be incomplete
                // and sample as black.
                GL.TexParameter(TextureTarget.Texture2D,
                               TextureParameterName.TextureMinFilter, (int)All.Linear);
                GL.TexParameter(TextureTarget.Texture2D,
                               TextureParameterName.TextureMagFilter, (int)All.Linear);
            }
            catch (Exception)
            {
                throw new ArgumentException("TexLib Error: AddTexture() - Error binding texture to OpenGL");
            }
            finally
            {
                // The bits are unlocked and the bitmap released whether or not the upload worked.
                image.UnlockBits(bitmapdata);
                image.Dispose();
            }
           
            // Cache the texture. Add throws for a name already cached; the new texture goes first.
            if (mTexCache.ContainsKey(pImageName))
            {
                GL.DeleteTexture(newTexID);
            }
            mTexCache.Add(pImageName, newTexID);
        }


        public static void RemoveTexture(string pImageName)
        {
            // Removal also requires the id to still be a live GL texture. A name whose texture is
            // no longer valid stays cached and throws like an unknown name.
            if (mTexCache.ContainsKey(pImageName) && GL.IsTexture(mTexCache[pImageName]))
            {
                GL.DeleteTexture(mTexCache[pImageName]);
                mTexCache.Remove(pImageName);
            }
            else
            {
                throw new KeyNotFoundException("TexLib Error: RemoveTexture() - Texture key not found");
            }
        }

        /// <summary>
        /// Deletes all textures in the cache
        /// </summary>
        public static void ClearTextureCache()
        {
            // Deletes every GL texture before clearing, so no cached id outlives its entry. An
            // empty cache does nothing.
            foreach (KeyValuePair<string, int> texture in mTexCache)
            {
                GL.DeleteTexture(texture.Value);
            }
            // Clear the Dictionary
            mTexCache.Clear();
        }

        /// <summary>
        /// Gets the ID of the texture in the parameter
        /// </summary>
        public static int GetTexture(string pImageName)
        {
            if (mTexCache.ContainsKey(pImageName))
            {
                return mTexCache[pImageName];

            }
            else
            {
                throw new KeyNotFoundException("TexLib Error: GetTexture() - Texture key not found");
            }
        }

        /// <summary>
        /// Lists the textures in the library.
        /// </summary>
        public static string ListTextures()
        {
            // The output has one line per entry, in the form "id: name".
            string data = "No Textures Cached";
            if (mTexCache.Count > 0)
            {
                data = "";
                foreach (KeyValuePair<string, int> k in mTexCache)
                {
                    data += k.Value.ToString() + ": " + k.Key + "\n";
                }
            }
            return data;
        }
    }
}
