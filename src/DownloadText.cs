using System;
using System.Text;
using Welrinor;

/// <summary>
/// Downloads text files (through WebCacher).
/// </summary>
public class DownloadText : WelrinorSingleton<DownloadText>
{
    /// <summary>Calls done with the file's text, or null when it cannot be had.</summary>
    public void Download(string url, Action<string> done, bool skipCache)
    {
        StartCoroutine(WebCacher.Instance.Fetch(url, skipCache, data => done(data == null ? null : Encoding.UTF8.GetString(data))));
    }
}
