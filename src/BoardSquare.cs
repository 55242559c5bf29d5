using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cell of the board: its place, the piece on it and the block objects covering it.
/// </summary>
public class Square : MonoBehaviour
{
	public int row;
	public int col;
	public Item item;
	public List<GameObject> block = new List<GameObject>();
}
