using UnityEngine;

/// <summary>
/// Marks the pre-play frame that shows the level's goals before play starts.
/// </summary>
public class PrePlay : MonoBehaviour
{
}
