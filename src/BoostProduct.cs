/*
 * Serializable shop entry holding an icon, description, counts and gem prices.
 */
using System;
using UnityEngine;

[Serializable]
public class BoostProduct
{
	public Sprite icon;

	public string description;

	public int[] count;

	public int[] GemPrices;
}
