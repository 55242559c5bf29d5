/*
 * Colors a short-lived particle effect by the square type it is given, then removes it. Assigning
 * ItemRootAffect stores the type and picks a hex string for it. The color made from that string
 * becomes the start color of this object's particle system and of the two serialized ones, and the
 * object is destroyed one second later. Until the property is set, the effect keeps the colors it
 * was built with.
 */
using UnityEngine;

public class ELVOVEXAffectColorController : MonoBehaviour
{
    [SerializeField]
    private ParticleSystem _particleSystem;

    [SerializeField]
    private ParticleSystem _particleSystem_1;

    private SquareTypes itemRootAffect;

    public SquareTypes ItemRootAffect
    {
        get { return this.itemRootAffect; }
        set
        {
            // Stored before StringColor runs, because StringColor switches on the property getter
            // and would otherwise still see the previous type.
            itemRootAffect = value;
            string colorString_ = StringColor();
            gameObject.GetComponent<ParticleSystem>().startColor = Helper.HexColor(colorString_);
            _particleSystem.startColor = Helper.HexColor(colorString_);
            _particleSystem_1.startColor = Helper.HexColor(colorString_);

            // Removal is timed from the assignment, not from when the particles finish playing.
            Destroy(this.gameObject, 1);

        }
    }

    private string StringColor()
    {
        // BLOCK and DOUBLEBLOCK share one string, and any type without a case falls to the default
        // string.
        switch (ItemRootAffect)
        {
            case SquareTypes.WIREBLOCK:
                return "F7FCFCFF";
            case SquareTypes.SOLIDBLOCK:
                return "E9AB73FF";
            case SquareTypes.UNDESTROYABLE:
                return "4D422AFF";
            case SquareTypes.THRIVING:
                return "B36403FF";
            case SquareTypes.ROOTTREE:
                return "BFE504FF";
            case SquareTypes.BLOCK:
                return "85E315FF";
            case SquareTypes.DOUBLEBLOCK:
                return "85E315FF";
            default:
                return "9F5E20FF";
        }
    }
}
