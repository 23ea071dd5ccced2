using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using UnityEngine.Networking;
using Welrinor;

/// <summary>
/// Fetches web files for the downloaders and keeps a copy of each under the persistent data
/// folder, by URL.
/// </summary>
public class WebCacher : WelrinorSingleton<WebCacher>
{
    /// <summary>
    /// Where the studio's servers (the *.example hosts) are served from on this machine, e.g.
    /// "http://127.0.0.1:8080" or "file:///path/to/folder": a URL's path is looked up under it.
    /// While null those hosts are never called and their downloads fail.
    /// </summary>
    public static string ServerRoot;

    private string folder;

    public override void Initialize()
    {
        folder = Path.Combine(Application.persistentDataPath, "WebCache");
        Directory.CreateDirectory(folder);
    }

    /// <summary>The address to fetch for url: a studio host is mapped to ServerRoot, or null.</summary>
    private static string Resolve(string url)
    {
        Uri uri;
        if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || !uri.Host.EndsWith(".example", StringComparison.OrdinalIgnoreCase))
        {
            return url;
        }
        return ServerRoot == null ? null : ServerRoot.TrimEnd('/') + uri.AbsolutePath;
    }

    /// <summary>
    /// Hands the file's bytes to done, or null when it cannot be had. A cached copy is used
    /// unless skipCache; every download refreshes the cached copy.
    /// </summary>
    public IEnumerator Fetch(string url, bool skipCache, Action<byte[]> done)
    {
        string file = CachePath(url);
        if (!skipCache && File.Exists(file))
        {
            done(File.ReadAllBytes(file));
            yield break;
        }
        string address = Resolve(url);
        if (address == null)
        {
            done(null);
            yield break;
        }
        UnityWebRequest request = UnityWebRequest.Get(address);
        yield return request.SendWebRequest();
        byte[] data = null;
        if (!request.isNetworkError && !request.isHttpError)
        {
            data = request.downloadHandler.data;
            File.WriteAllBytes(file, data);
        }
        request.Dispose();
        done(data);
    }

    private string CachePath(string url)
    {
        if (folder == null)
        {
            Initialize();
        }
        return Path.Combine(folder, Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(url))));
    }
}
