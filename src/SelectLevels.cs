using UnityEngine;

/// <summary>
/// Holds no state or behaviour; only marks its object.
/// </summary>
public class SelectLevels : MonoBehaviour {
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
