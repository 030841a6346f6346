/*
 * Fetches ad images as sprites, reusing a PNG copy under Application.persistentDataPath when
 * PlayerPrefs shows that the same URL was already saved under the same name. One name string
 * serves as both the PlayerPrefs key and the file name. That name is the game name plus a suffix
 * chosen by image type, so a game's background and icon are kept apart. One GetImage overload
 * reports its result through the onImageLoaded and onImageFailedToLoad events; the other writes
 * straight into a UI Image. Both download with BestHTTP when nothing usable is cached, and every
 * successful download is written back to the device.
 */
using System;
using System.Collections.Generic;
using BestHTTP;
using UnityEngine;
using UnityEngine.UI;

namespace ALLATRO.Sdk.Ads.Scripts
{
    /// <summary>
    /// Only the Image overload records URLs in listUrlDownloading, so the event overload can send
    /// repeat requests for the same URL.
    /// </summary>
    public class ImageLoader : MonoBehaviour
    {
        public OnImageLoaded onImageLoaded;
        public OnImageFailedToLoad onImageFailedToLoad;
        /// <summary>
        /// Holds URLs whose Image-targeted download is in flight; each is removed in the request
        /// callback whether decoding succeeded or not.
        /// </summary>
        private List<string> listUrlDownloading = new List<string>();
        private const string extendNameMoreGameBackground = "_background";
        private const string extendNameMoreGameIcon = "_icon";

        /// <summary>
        /// A cache hit answers at once, with onImageLoaded or, if the stored file cannot be turned
        /// into a sprite, onImageFailedToLoad. A miss starts a download whose callback raises the
        /// same events later. Both events carry the plain gameName and not the suffixed file name,
        /// so listeners can match results to games.
        /// </summary>
        public void GetImage(string gameName, string url, AdEnums.ImageType imageType)
        {
            // For example, gameName "Foo" with MORE_GAME_ICON gives "Foo_icon"; any other image
            // type keeps the bare name.
            var gameNameAndType = GetFileName(gameName, imageType);
            if (IsDownLoaded(gameNameAndType, url, imageType))
            {
                Sprite imageFromDevice = GetImageFromDevice(gameNameAndType);
                if (imageFromDevice != null)
                {
                    if (onImageLoaded != null)
                    {
                        onImageLoaded(gameName, imageFromDevice);

                    }
                }
                else
                {
                    if (onImageFailedToLoad != null)
                    {
                        onImageFailedToLoad(gameName);
                    } 
                }
            }
            else
            {
                LoadImageFromUrl(gameName, gameNameAndType, url);
            }
        }

        /// <summary>
        /// This overload raises no events: on a cache hit it assigns the sprite directly, and that
        /// sprite is null if the file could not be read as an image.
        /// </summary>
        public void GetImage(string name, string url, AdEnums.ImageType imageType, Image image)
        {
            var fullName = GetFileName(name, imageType);
            if (IsDownLoaded(fullName, url, imageType))
            {
                image.sprite = GetImageFromDevice(fullName);
            }
            else
            {
                LoadImageFromUrl(fullName, url, image);
            }
        }

        /// <summary>
        /// True only when PlayerPrefs holds exactly this URL for the name and the PNG exists on
        /// disk, so a changed URL for the same game forces a fresh download.
        /// </summary>
        private bool IsDownLoaded(string fullName, string url, AdEnums.ImageType imageType)
        {
            string urlCache = PlayerPrefs.GetString(fullName, string.Empty);
            if (!string.IsNullOrEmpty(urlCache) && urlCache.CompareTo(url) == 0)
            {
                var filePath = GetDeviceFilePath(fullName);
                if (filePath != null && System.IO.File.Exists(filePath))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Resolves name + ".png" inside persistentDataPath and returns null when the resolved path
        /// falls outside that folder, for example for a name that contains "../". The base gets a
        /// trailing separator before the prefix test so that a sibling folder whose name starts
        /// with the same text does not match. Every caller treats null as "not cached" or "do not
        /// write".
        /// </summary>
        private static string GetDeviceFilePath(string fileName)
        {
            var basePath = System.IO.Path.GetFullPath(Application.persistentDataPath);
            var filePath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, fileName + ".png"));
            var basePrefix = basePath.EndsWith(System.IO.Path.DirectorySeparatorChar.ToString()) ||
                             basePath.EndsWith(System.IO.Path.AltDirectorySeparatorChar.ToString())
                ? basePath
                : basePath + System.IO.Path.DirectorySeparatorChar;
            if (!filePath.StartsWith(basePrefix, StringComparison.Ordinal))
            {
                return null;
            }
            return filePath;
        }

        private string GetFileName(string name, AdEnums.ImageType imageType)
        {
            switch (imageType)
            {
                case AdEnums.ImageType.MORE_GAME_BACKGROUND:
                    return name + extendNameMoreGameBackground;
                case AdEnums.ImageType.MORE_GAME_ICON:
                    return name + extendNameMoreGameIcon;
                default:
                    return name;
            }
        }

        /// <summary>
        /// Returns at once if this URL is already in flight. The pivot Vector2.zero puts the sprite
        /// origin at its bottom-left corner.
        /// </summary>
        private void LoadImageFromUrl(string fullName, string url, Image image)
        {
            if (listUrlDownloading.Contains(url))
            {
                return;
            }
            else
            {
                listUrlDownloading.Add(url);
            }
            HTTPRequest request = new HTTPRequest(new Uri(url), delegate(HTTPRequest req, HTTPResponse response)
            {
                try
                {
                    // A null response or data that cannot be decoded throws here and is only
                    // logged, so the Image keeps its previous sprite.
                    var texture = response.DataAsTexture2D;
                    image.sprite = Sprite.Create(texture,
                        new Rect(0, 0, texture.width, texture.height),
                        Vector2.zero);
                    CacheImageToDevice(fullName, url, texture);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
                // Outside the try, so the URL is released after a failure too and a later call can
                // retry it.
                listUrlDownloading.Remove(url);
            });
            request.Send();
        }

        private void LoadImageFromUrl(string gameName, string gameNameAndType, string url)
        {
            HTTPRequest request = new HTTPRequest(new Uri(url), delegate(HTTPRequest req, HTTPResponse response)
            {
                try
                {
                    var texture = response.DataAsTexture2D;
                    var sprite = Sprite.Create(texture,
                        new Rect(0, 0, texture.width, texture.height),
                        Vector2.zero);
                    // The handler runs before the file is written, so the sprite is delivered even
                    // if caching then fails.
                    if (onImageLoaded != null)
                    {
                        onImageLoaded(gameName, sprite);
                    }
                    CacheImageToDevice(gameNameAndType, url, texture);
                }
                catch (Exception e)
                {
                    // Runs for any exception inside the try, including a null response that makes
                    // DataAsTexture2D throw.
                    if (onImageFailedToLoad != null)
                    {
                        onImageFailedToLoad(gameName);
                    }
                    Debug.LogError(e);
                }
            });
            request.Send();
        }

        /// <summary>
        /// Returns null when the path is rejected, the file is missing, or Sprite.Create throws.
        /// </summary>
        private Sprite GetImageFromDevice(string fileName)
        {
            var filePath = GetDeviceFilePath(fileName);
            if (filePath != null && System.IO.File.Exists(filePath))
            {
                // Read the bytes from the file
                byte[] fileBytes = System.IO.File.ReadAllBytes(filePath);

                // Create a texture and load the image data
                Texture2D loadedTexture = new Texture2D(2, 2); // The texture size (2x2) will be replaced when LoadImage is called
                loadedTexture.LoadImage(fileBytes);

                // Create a sprite from the loaded texture
                try
                {
                    return Sprite.Create(loadedTexture,
                        new Rect(0, 0, loadedTexture.width, loadedTexture.height),
                        Vector2.zero);
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                }
            }
            return null;
        }

        /// <summary>
        /// Writes the PNG first and records the URL only afterwards. If the write throws,
        /// PlayerPrefs keeps its old value and IsDownLoaded will not report a file that was never
        /// saved.
        /// </summary>
        private void CacheImageToDevice(string filename, string url, Texture2D image)
        {
            var pathForDeviceFullPath = GetDeviceFilePath(filename);
            if (pathForDeviceFullPath == null)
            {
                return;
            }
            byte[] bytes = image.EncodeToPNG();
            System.IO.File.WriteAllBytes(pathForDeviceFullPath, bytes);
            PlayerPrefs.SetString(filename, url);
        }
    }
}
