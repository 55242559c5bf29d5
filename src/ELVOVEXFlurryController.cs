using UnityEngine;
using Prime31;

/// <summary>
/// Opens the analytics session when the game system starts.
/// </summary>
public class ELVOVEXFlurryController : MonoBehaviour
{
    private const string FLURRY_API_KEY = "FLURRY_ANDROID_API_KEY";

    void Start()
    {
        FlurryAnalytics.startSession(FLURRY_API_KEY);
    }
}
