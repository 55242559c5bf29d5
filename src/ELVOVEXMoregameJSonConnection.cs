using System;
using System.Collections;
using LitJson;
using UnityEngine;

/// <summary>
/// Downloads the more-games feed, then each item's images, and saves them through ELVOVEXMoregameData;
/// ELVOVEXMoregameController follows the download through the static state and events below.
/// </summary>
public class ELVOVEXMoregameJSonConnection : MonoBehaviour
{
    private const string URL_MOREGAME = "http://www.appconfig.example/moregame/moregame.json";

    /// <summary>
    /// Raised once the feed is read and ItemCount is known, before the items are downloaded.
    /// </summary>
    public static Action OnConnecting;
    /// <summary>
    /// Raised when the feed or an image cannot be downloaded; the items not saved yet are dropped.
    /// </summary>
    public static Action OnCorruptDownloading;

    public static bool IsFirstConnect = false;
    public static bool IsCorrupt = false;
    public static bool IsCompleteDownload = false;
    public static int ItemCount = 0;

    void Start()
    {
        // Offline, nothing starts, so a later opening of the panel connects again.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            Destroy(gameObject);
            return;
        }
        // A panel's connection object lives at the root; kept across scenes so a download is not cut.
        if (transform.parent == null)
        {
            DontDestroyOnLoad(gameObject);
        }
        IsFirstConnect = true;
        IsCorrupt = false;
        IsCompleteDownload = false;
        StartCoroutine(Download());
    }

    IEnumerator Download()
    {
        WWW feed = new WWW(URL_MOREGAME);
        yield return feed;
        MoreGameItem[] items = null;
        if (feed.error == null)
        {
            try
            {
                items = JsonMapper.ToObject<MoreGameItem[]>(feed.text);
            }
            catch (Exception)
            {
                // A malformed feed counts as corrupt below.
            }
        }
        if (items == null)
        {
            Corrupt();
            yield break;
        }

        ELVOVEXMoregameData data = new ELVOVEXMoregameData();
        // Files are numbered by the list count, so a new download starts from an empty list.
        data.ClearData();
        ItemCount = items.Length;
        if (OnConnecting != null)
        {
            OnConnecting();
        }

        foreach (MoreGameItem item in items)
        {
            // Both languages' pictures are saved before the item, whose save tells the panel to read them.
            foreach (string url in new string[] { item.image_url, item.image_url_fr })
            {
                if (string.IsNullOrEmpty(url) || data.LoadImage(url) != null)
                    continue;
                WWW image = new WWW(url);
                yield return image;
                if (image.error != null || image.texture == null)
                {
                    Corrupt();
                    yield break;
                }
                data.SaveImage(image.texture, url);
            }
            data.Save(item);
        }
        IsCompleteDownload = true;
        Destroy(gameObject);
    }

    void Corrupt()
    {
        IsCorrupt = true;
        if (OnCorruptDownloading != null)
        {
            OnCorruptDownloading();
        }
        Destroy(gameObject);
    }
}
