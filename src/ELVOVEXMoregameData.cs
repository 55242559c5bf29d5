/*
 * Stores the other-game items and their button images on disk under
 * Application.persistentDataPath, and holds the loaded items in the static mgButtonCollection.
 * Save writes one JSON file per item, named by its index, then rewrites a count file and raises
 * OnNewItemDownloaded. LoadMoreGameItem reads that count back and rebuilds the list. Images are
 * PNG files named after their URL with slashes replaced, and LoadImage returns null when the file
 * is absent or cannot be decoded.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.IO;

[Serializable]
public class MoreGameItem
{
    public string image_url;
    public string image_url_fr;
    public string text_eng;
    public string text_fr;
    public string store_url;
}

public class ELVOVEXMoregameData
{
    private const string PATH_ITEM_COUNT = "/MGItemCount";
    private const string PATH_ITEM = "/MGItem";
    private const string PATH_IMG = "/MGImage";
    /// <summary>
    /// Static, so the controller and this class read the same list without holding a reference to
    /// each other.
    /// </summary>
    public static List<MoreGameItem> mgButtonCollection = new List<MoreGameItem>();

    public static Action<MoreGameItem> OnNewItemDownloaded;

    public void Save(MoreGameItem item)
    {
        try
        {
            // The file index is the count before Add, so the first item goes to "/MGItem0" and the
            // files stay numbered 0 to count-1. This matches the loop in LoadMoreGameItem.
            FileStream fs = File.Create(Application.persistentDataPath + PATH_ITEM + mgButtonCollection.Count);
            mgButtonCollection.Add(item);
            StreamWriter writer = new StreamWriter(fs);
            writer.Write(JsonUtility.ToJson(item));
            writer.Close();
            // The count file is rewritten on every save; after the third save it holds "3".
            FileStream countStream = File.Create(Application.persistentDataPath + PATH_ITEM_COUNT);
            StreamWriter countWriter = new StreamWriter(countStream);
            countWriter.Write(mgButtonCollection.Count.ToString());
            countWriter.Close();

            if (OnNewItemDownloaded != null)
            {
                OnNewItemDownloaded(item);
            }
        }
        catch (IOException e)
        {
            Debug.LogError("error save button more game : " + e.Message);
        }
    }

    public void UseLocalData()
    {
        mgButtonCollection = null;
        // Replaces the static list with a new one read from disk instead of appending, so items
        // already in memory are not doubled.
        mgButtonCollection = this.LoadMoreGameItem();
    }

    public void ClearData()
    {
        mgButtonCollection.Clear();
    }

    public List<MoreGameItem> LoadMoreGameItem()
    {
        List<MoreGameItem> collection = new List<MoreGameItem>();
        try
        {
            int count = 0;
            if (File.Exists(Application.persistentDataPath + PATH_ITEM_COUNT))
            {
                StreamReader reader = new StreamReader(File.Open(Application.persistentDataPath + PATH_ITEM_COUNT, FileMode.Open));
                // Text that is not a number leaves count at 0, which gives an empty list.
                int.TryParse(reader.ReadToEnd(), out count);
                reader.Close();

                for (int i = 0; i < count; i++)
                {
                    // A missing item file is skipped, so the list can be shorter than the stored
                    // count.
                    if (File.Exists(Application.persistentDataPath + PATH_ITEM + i))
                    {
                        StreamReader itemReader = new StreamReader(File.Open(Application.persistentDataPath + PATH_ITEM + i, FileMode.Open));
                        MoreGameItem item = null;
                        try
                        {
                            item = JsonUtility.FromJson<MoreGameItem>(itemReader.ReadToEnd());
                        }
                        catch (ArgumentException e)
                        {
                            Debug.Log(e.Message);
                        }
                        finally
                        {
                            itemReader.Close();
                        }
                        // An item whose JSON fails to parse is logged and dropped without stopping
                        // the rest of the loop.
                        if (item != null)
                        {
                            collection.Add(item);
                        }
                    }
                }
            }
        }
        catch (IOException e)
        {
            Debug.Log(e.Message);
        }
        catch (ArgumentException e)
        {
            Debug.Log(e.Message);
        }
        return collection;
    }

    public void SaveImage(Texture2D img, string url)
    {
        try
        {
            // For example, "img/a.png" becomes "img%a.png" and is saved as "/MGImageimg%a.png".
            // LoadImage maps URLs the same way, so the two agree.
            url = UrlToFileName(url);
            FileStream imageStream = File.Create(Application.persistentDataPath + PATH_IMG + url);
            byte[] png = img.EncodeToPNG();
            imageStream.Write(png, 0, png.Length);
            imageStream.Close();
        }
        catch (IOException e)
        {
            Debug.LogError("error save button more game : " + e.Message);
        }
    }

    public Texture2D LoadImage(string url)
    {
        Texture2D img = null;

        try
        {
            url = UrlToFileName(url);
            if (File.Exists(Application.persistentDataPath + PATH_IMG + url))
            {

                byte[] pngBytes = File.ReadAllBytes(Application.persistentDataPath + PATH_IMG + url);
                // Texture2D.LoadImage resizes the 2x2 placeholder to the image's real size when
                // decoding succeeds. On failure the texture is destroyed, and callers get null.
                img = new Texture2D(2, 2, TextureFormat.ETC2_RGBA8, false);
                if (!img.LoadImage(pngBytes))
                {
                    UnityEngine.Object.Destroy(img);
                    img = null;
                }
            }
        }
        catch (IOException e)
        {
            Debug.LogError("error save button more game : " + e.Message);
        }
        return img;
    }

    private string UrlToFileName(string url)
    {
        return url.Replace("/", "%");
    }


    private string FileNameToUrl(string url)
    {
        return url.Replace("%", "/");
    }
}
