using System;
using UnityEngine;
using Welrinor;

/// <summary>
/// Downloads images as textures (through WebCacher).
/// </summary>
public class DownloadImage : WelrinorSingleton<DownloadImage>
{
    /// <summary>Calls done with the texture, or with null when the image cannot be had.</summary>
    public void Download(string url, Action<Texture2D> done, bool skipCache)
    {
        Fetch(url, done, skipCache, true);
    }

    /// <summary>Calls done only when a valid texture arrived.</summary>
    public void DownloadValid(string url, Action<Texture2D> done, bool skipCache)
    {
        Fetch(url, done, skipCache, false);
    }

    private void Fetch(string url, Action<Texture2D> done, bool skipCache, bool reportFailure)
    {
        StartCoroutine(WebCacher.Instance.Fetch(url, skipCache, data =>
        {
            Texture2D texture = null;
            if (data != null)
            {
                texture = new Texture2D(2, 2);
                if (!texture.LoadImage(data))
                {
                    Destroy(texture);
                    texture = null;
                }
            }
            if (texture != null || reportFailure)
            {
                done(texture);
            }
        }));
    }
}
