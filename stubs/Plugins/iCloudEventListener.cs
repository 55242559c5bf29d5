// Stand-in for the iCloud plugin's event listener component (only its type is used on this Android build).
using UnityEngine;

public class iCloudEventListener : MonoBehaviour
{
}
