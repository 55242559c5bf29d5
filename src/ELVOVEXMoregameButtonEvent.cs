using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One more-games button: its picture, caption, loading label and border, and the store page it opens.
/// </summary>
public class ELVOVEXMoregameButtonEvent : MonoBehaviour
{
    public Text loading_text;
    public Image button_sprite;
    public Text button_text;
    public Image border_image;
    public string storeURL;

    void Awake()
    {
        // The button's click hands on to OpenStore, for the placeholders filled later too.
        GetComponent<Button>().onClick.AddListener(OpenStore);
    }

    /// <summary>
    /// Opens the promoted game's store page; a loading placeholder has none yet and does nothing.
    /// </summary>
    public void OpenStore()
    {
        if (!string.IsNullOrEmpty(storeURL))
        {
            Application.OpenURL(storeURL);
        }
    }
}
