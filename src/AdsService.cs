/*
 * Touches AdsManager.Instance() on Start and discards the result.
 */
using UnityEngine;

public class AdsService : MonoBehaviour
{
    void Start() {
        AdsManager.Instance();
        
    }
}
