using UnityEngine;


/// <summary>
/// Holds a reference to the video button; Show does nothing.
/// </summary>
public class ELVOVEXVideoAdsController : MonoBehaviour
{
    [SerializeField]
    private RectTransform button_show_video;

    // Use this for initialization
    void Start()
    {


    }
    public void Show()
    {


    }

    // Update is called once per frame
    void Update()
    {

    }


}
