/*
 * Builds and animates a scrolling panel of buttons for other games, using items held in
 * ELVOVEXMoregameData.mgButtonCollection. Show subscribes to the connection events and calls
 * InitiializeButton, which takes one of three paths: it spawns an ELVOVEXMoregameJSonConnection
 * object and waits for OnConnecting, it builds buttons from the saved collection, or it builds
 * from the download. On the download path, items still missing get "Loading..." placeholders, and
 * each later save fills the oldest placeholder through OnNewItemDownloaded. Every button goes into
 * the static lst_Button hidden; RefreshList then turns off the grid and MoreGameAnimationUp
 * reveals the buttons one by one into a 230-unit column. Hide plays a scale tween, and BackAction
 * then unsubscribes and destroys every button, so Show must run again before the panel is reused.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ELVOVEXMoregameController : MonoBehaviour
{
    public const string CURRENT_GAME_CODE = "UndefinedID";

    [System.Serializable]
    public class MoreGameAnimation
    {

        public float time_Delay;
        public float time_Move;
        public LeanTweenType leanTweenType;
    }

    [SerializeField]
    protected LeanTweenType leanTweenType;
    public GameObject prefab_button;
    public GameObject contentPanel;
    public Text connection_text;
    [SerializeField]
    protected Transform loading_sprite;
    public MoreGameAnimation moregameAnamation;
    [SerializeField] private Transform contentTransform;
    private ELVOVEXMoregameData mgData;
    bool isAllow;

    [SerializeField] private Image buttonBack;

    public static SystemLanguage changeLanguage = SystemLanguage.English;
    private List<ELVOVEXMoregameButtonEvent> loadingButton;
    private float y = -192f;
    /// <summary>
    /// Static, so every controller instance shares this list. It is the single source for panel
    /// height, the reveal order and which buttons ClearContentChild destroys.
    /// </summary>
    public static List<RectTransform> lst_Button = new List<RectTransform>();

    public static Action OnStartMoregame;

    public static Action OnBackMoregame;

    public static Action OnCompleteLoad;

    /// <summary>
    /// Show the more game panel
    /// </summary>
    public void Show()
    {
        if (OnStartMoregame != null)
        {
            OnStartMoregame.Invoke();
        }

        // Child 0 is the panel root; BackAction deactivates the same child.
        transform.GetChild(0).gameObject.SetActive(true);
        ELVOVEXMoregameJSonConnection.OnConnecting += OnCompleteJSonConnection;
        ELVOVEXMoregameJSonConnection.OnCorruptDownloading += OnCoruptingDownloading;
        InitiializeButton();
        isAllow = true;
    }

    void OnEnable()
    {
        // CompleteLoad is also called directly at the end of both build paths; this subscription
        // lets other code trigger it while the component is enabled.
        OnCompleteLoad += CompleteLoad;
    }

    void OnDisable()
    {
        OnCompleteLoad -= CompleteLoad;
    }

    private void InitiializeButton()
    {
        mgData = new ELVOVEXMoregameData();
        ResetContentSize();
        if (Application.internetReachability != NetworkReachability.NotReachable)
        {
            // A connection object is spawned when IsFirstConnect is false or IsCorrupt is true.
            // Otherwise a finished download is read from the saved data, and an unfinished one is
            // built as placeholders.
            if (!ELVOVEXMoregameJSonConnection.IsFirstConnect || ELVOVEXMoregameJSonConnection.IsCorrupt)
            {
                Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.InversedLarge);
                Handheld.StartActivityIndicator();
                //Initiialize litjson conecting
                new GameObject().AddComponent<ELVOVEXMoregameJSonConnection>();
            }
            else if (ELVOVEXMoregameJSonConnection.IsCompleteDownload)
            {
                ShowContentFromLocal();
            }
            else
            {
                ShowContenFromDownload();

            }

        }
        else
        {
            ShowContentFromLocal();
        }
    }

    private void CompleteLoad()
    {
        Handheld.StopActivityIndicator();

        // The message shows only when both the saved collection and the expected ItemCount are
        // empty. Its wording depends on whether the device can reach a network.
        if (ELVOVEXMoregameData.mgButtonCollection.Count == 0 && ELVOVEXMoregameJSonConnection.ItemCount == 0)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                connection_text.text = "More game now not available";
                connection_text.gameObject.SetActive(true);
            }
            else
            {
                connection_text.text = "No Internet Connection !";
                connection_text.gameObject.SetActive(true);
            }
        }
        else
        {
            connection_text.gameObject.SetActive(false);
            if (!contentPanel.activeSelf)
            {
                contentPanel.SetActive(true);
            }
        }
    }

    //Hide moregame manually
    public void Hide(RectTransform button)
    {
        // isAllow is set by Show and cleared here, so repeated taps during the exit tween cannot
        // start a second tween or a second BackAction.
        if (!isAllow)
            return;

        if (OnBackMoregame != null)
        {
            OnBackMoregame.Invoke();
        }

        isAllow = false;
        if (button == null)
        {
            button = buttonBack.rectTransform;
        }
        // Detaching the callback stops saves that finish after closing from writing into
        // placeholders that BackAction is about to destroy.
        ELVOVEXMoregameData.OnNewItemDownloaded = null;
        //Tween scale when exit moregame
        LeanTween.scale(button, new Vector3(1.3f, 1.3f, 1.3f), 0.1f).setEase(LeanTweenType.easeOutQuad).setOnComplete(() =>
        {
            LeanTween.scale(button, Vector3.one, 0.6f).setEase(LeanTweenType.easeOutElastic).setOnComplete(() =>
            {
                BackAction();
            });
        });
    }

    private void BackAction()
    {
        ELVOVEXMoregameJSonConnection.OnConnecting -= OnCompleteJSonConnection;
        ELVOVEXMoregameJSonConnection.OnCorruptDownloading -= OnCoruptingDownloading;
        ResetPanel();

        transform.GetChild(0).gameObject.SetActive(false);
        Handheld.StopActivityIndicator();
        connection_text.gameObject.SetActive(false);
        Handheld.StopActivityIndicator();
        StopAllCoroutines();
    }

    private void OnCompleteJSonConnection()
    {
        ShowContenFromDownload();
    }

    private void OnCoruptingDownloading()
    {
        ClearButtonLoading();
    }

    private void ShowContenFromDownload()
    {
        // Plain assignment replaces any earlier handler, so only the newest placeholder list
        // receives downloaded items.
        ELVOVEXMoregameData.OnNewItemDownloaded = VisibleButtonLoading;
        loadingButton = new List<ELVOVEXMoregameButtonEvent>();
        contentPanel.SetActive(true);
        // ItemCount sets how many slots exist. For example, with ItemCount 5 and 3 saved items
        // that all have cached images, this makes 3 real buttons and 2 placeholders, and the next
        // two saves fill those placeholders in order.
        for (int i = 0; i < ELVOVEXMoregameJSonConnection.ItemCount; i++)
        {
            if (i < ELVOVEXMoregameData.mgButtonCollection.Count)
            {
                Texture2D image;
                if (changeLanguage == SystemLanguage.French)
                {
                    image = mgData.LoadImage(ELVOVEXMoregameData.mgButtonCollection[i].image_url_fr);
                }
                else
                {
                    image = mgData.LoadImage(ELVOVEXMoregameData.mgButtonCollection[i].image_url);
                }
                if (image != null)
                {
                    CreateButton(ELVOVEXMoregameData.mgButtonCollection[i], image);
                }
                else
                {
                    CreateButtonLoading();
                }
            }
            else
            {
                CreateButtonLoading();
            }

        }
        ResetContentSize();

        RefreshListMoreGame();
        CompleteLoad();
    }

    private void ShowContentFromLocal()
    {
        if (ELVOVEXMoregameData.mgButtonCollection.Count == 0)
        {
            mgData.UseLocalData();
        }


        // On this path an item whose image is not cached gets no button and no placeholder, so the
        // panel can hold fewer buttons than the collection.
        for (int i = 0; i < ELVOVEXMoregameData.mgButtonCollection.Count; i++)
        {
            Texture2D image;
            if (changeLanguage == SystemLanguage.French)
            {
                image = mgData.LoadImage(ELVOVEXMoregameData.mgButtonCollection[i].image_url_fr);
            }
            else
            {
                image = mgData.LoadImage(ELVOVEXMoregameData.mgButtonCollection[i].image_url);
            }
            if (image != null)
            {
                CreateButton(ELVOVEXMoregameData.mgButtonCollection[i], image);
            }
        }
        ResetContentSize();
        RefreshListMoreGame();
        CompleteLoad();
    }

    public void ResetContentSize()
    {
        SetSizePanel(lst_Button);
        // The panel is centred vertically on its own height. For example, 4 buttons give a height
        // of 920 and y = -460. This must follow SetSizePanel, which sets that height.
        contentPanel.GetComponent<RectTransform>().localPosition = new Vector2(-0.25f, -contentPanel.GetComponent<RectTransform>().rect.height / 2);
    }

    private void ResetPanel()
    {
        contentPanel.GetComponent<GridLayoutGroup>().enabled = true;
        contentPanel.GetComponent<RectTransform>().localPosition = new Vector2(-0.25f, -contentPanel.GetComponent<RectTransform>().rect.height / 2);
        ClearContentChild();
        foreach (RectTransform bt in lst_Button)
        {
            // Parks every button off-screen below the panel; ClearContentChild then destroys them.
            bt.localPosition = new Vector2(0, -1000);
        }
    }

    public void RefreshListMoreGame()
    {
        if (lst_Button.Count > 0)
        {
            // The coroutine is started by name and stopped by StopAllCoroutines in BackAction, so
            // closing during the 0.2 s wait or the reveal halts it.
            StartCoroutine("RefreshList");
        }
    }

    IEnumerator RefreshList()
    {
        yield return new WaitForSeconds(0.2f);
        // A GridLayoutGroup would overwrite the manual positions set below, so it is switched off
        // before the buttons are placed. ResetPanel switches it back on.
        contentPanel.GetComponent<GridLayoutGroup>().enabled = false;
        foreach (RectTransform bt in lst_Button)
        {
            // 399.75 is half the 799.5 panel width set in SetSizePanel, so each button sits
            // horizontally centred. Placing it at y -1000 first makes the reveal tween rise in
            // from below.
            bt.anchoredPosition = new Vector3(399.75f, -1000f, 0f);
        }
        StartCoroutine(MoreGameAnimationUp(() =>
        {
        }));
    }

    public void CreateButton(MoreGameItem mgButton, Texture2D texture)
    {
        GameObject button = Instantiate(prefab_button);
        button.transform.SetParent(contentTransform);

        ELVOVEXMoregameButtonEvent buttonEvent = button.GetComponent<ELVOVEXMoregameButtonEvent>();
        SetButton(buttonEvent, mgButton, texture);

        button.transform.localScale = new Vector2(0.5f, 0.5f);
        // The button stays inactive until MoreGameAnimationUp reaches it, so none of them flash at
        // their layout position before the reveal.
        button.SetActive(false);
        lst_Button.Add(button.GetComponent<RectTransform>());
        y -= 230;
    }

    public void CreateButtonLoading()
    {
        GameObject button = Instantiate(prefab_button);
        button.transform.SetParent(contentTransform);
        ELVOVEXMoregameButtonEvent buttonEvent = button.GetComponent<ELVOVEXMoregameButtonEvent>();
        buttonEvent.loading_text.text = "Loading...";
        button.transform.localScale = new Vector2(0.5f, 0.5f);
        button.SetActive(false);
        lst_Button.Add(button.GetComponent<RectTransform>());
        loadingButton.Add(buttonEvent);
        y -= 230;
    }

    public void VisibleButtonLoading(MoreGameItem mgButton)
    {
        // A download with no placeholder left to fill is saved but gets no button here.
        if (loadingButton.Count == 0)
        {
            return;
        }

        // Placeholders are filled oldest first; the filled one leaves loadingButton but stays in
        // lst_Button.
        ELVOVEXMoregameButtonEvent buttonEvent = loadingButton[0];
        if (changeLanguage == SystemLanguage.French)
        {
            SetButton(buttonEvent, mgButton, mgData.LoadImage(mgButton.image_url_fr));
        }
        else
        {
            SetButton(buttonEvent, mgButton, mgData.LoadImage(mgButton.image_url));
        }

        loadingButton.Remove(buttonEvent);
    }

    private void ClearButtonLoading()
    {
        // loadingButton is only created on the download path, so it is still null when only local
        // content was shown.
        if (loadingButton == null)
        {
            return;
        }
        foreach (ELVOVEXMoregameButtonEvent item in loadingButton)
        {
            // Each placeholder is taken out of lst_Button before it is destroyed, so the resize
            // and re-reveal below count only real buttons.
            lst_Button.Remove(item.GetComponent<RectTransform>());
            Destroy(item.gameObject);
        }
        loadingButton.Clear();
        ResetContentSize();
        RefreshListMoreGame();
    }

    private void SetButton(ELVOVEXMoregameButtonEvent buttonEvent, MoreGameItem mgButton, Texture2D texture)
    {
        string caption = mgButton.text_eng;
        if (changeLanguage == SystemLanguage.French)
        {
            caption = mgButton.text_fr;
        }
        // The sprite covers the full texture with a centred pivot.
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
        buttonEvent.button_sprite.sprite = sprite;
        buttonEvent.button_text.text = caption;
        buttonEvent.storeURL = mgButton.store_url;
        buttonEvent.border_image.gameObject.SetActive(true);
        buttonEvent.loading_text.gameObject.SetActive(false);
    }

    void ClearContentChild()
    {
        foreach (RectTransform t in lst_Button)
        {
            Destroy(t.gameObject);
        }
        lst_Button.Clear();

        if (loadingButton != null)
        {
            loadingButton.Clear();
        }
        // Lets the engine release textures and sprites whose buttons were just destroyed.
        Resources.UnloadUnusedAssets();
    }

    IEnumerator MoreGameAnimationUp(Action action)
    {
        // The first button goes 100 below the top edge, and each later one goes 230 lower. For
        // example, a 920-high panel (4 buttons) places them at 820, 590, 360 and 130.
        float y = contentPanel.GetComponent<RectTransform>().sizeDelta.y - 100;
        // A copy, as ClearButtonLoading may remove placeholders between the delays; removed ones
        // are skipped.
        foreach (RectTransform bt in lst_Button.ToArray())
        {
            if (!lst_Button.Contains(bt))
                continue;
            bt.gameObject.SetActive(true);
            LeanTween.move(bt, new Vector2(399.75f, y), moregameAnamation.time_Move).setEase(moregameAnamation.leanTweenType);
            // time_Delay spaces the start of each button's move; time_Move is how long each move
            // lasts.
            yield return new WaitForSeconds(moregameAnamation.time_Delay);
            y -= 230;
        }
        if (action != null)
        {
            action();
        }
    }

    private void SetSizePanel(List<RectTransform> lst)
    {
        // Each button takes 230 units of height, so the panel grows linearly; an empty list gives
        // a zero-height panel.
        float f = (lst.Count * 230);
        contentPanel.GetComponent<RectTransform>().sizeDelta = new Vector2(799.5f, f);
    }
}
