/*
 * Shows the level number parsed from its grandparent's name, so "Level12" gives 12.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class MapLevelNumber : MonoBehaviour
{
	void Start()
	{
		string str = transform.parent.parent.name;
		int levelNo = int.Parse(str.Replace("Level", string.Empty));
		GetComponent<Text>().text = ""+levelNo;
	}
}
