using UnityEngine;

/// <summary>
/// Holder object for the platform game center; the Android build uses none.
/// </summary>
public class GameCenterService : MonoBehaviour
{
}
