/*
 * Inspector-set references that pair a button's RectTransform with its price Text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ELVOVEXButtonPrice : MonoBehaviour
{
    public RectTransform _button;

    public Text _priceText;
}
