/*
 * Shows at most one crown for a rank: every image is hidden first, then ranks 1, 2 and 3 switch on
 * entries 0, 1 and 2.
 */
using UnityEngine;
using UnityEngine.UI;


public class ELVOVEXCrown: MonoBehaviour {

    [SerializeField]
    private Image[] crown;

    public void ShowCrown(int number)
    {
        DisableCrown();
        // Any other number, such as 0 or 4, leaves every crown hidden. The array must hold at
        // least three images for rank 3 to work.
        switch(number)
        {
            case 1:
                crown[0].gameObject.SetActive(true);
                break;
            case 2:
                crown[1].gameObject.SetActive(true);
                break;
            case 3:
                crown[2].gameObject.SetActive(true);
                break;
        }
    }

    void DisableCrown()
    {
        foreach(Image image in crown)
        {
            image.gameObject.SetActive(false);
        }
    }
}
