/*
 * Extension helpers for List, Dictionary and Array: guarded adds, an insert-or-replace, a lookup
 * that gives the default value for a missing key or a null dictionary, an array copy that leaves
 * out one index, and an in-place shuffle.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class CollectionExtension 
{
	static public void AddCheckNull<T>(this List<T> list_, T tSource) where T : UnityEngine.Object
	{
		if (tSource != null)
		{
			list_.Add(tSource);
		}
	}
	
	static public void SetValue<T>(this List<T> List_, T tsource)
	{
		if (List_ != null)
		{
			List_.Add(tsource);
		}
	}
	
	/// <summary>
	/// The item is added only when Contains finds no equal entry, so repeated calls never add the
	/// same item twice.
	/// </summary>
	static public void AddCheckContaint<T>(this List<T> list, T tSource) where T : UnityEngine.Object
	{
		if (!list.Contains(tSource))
		{
			list.Add(tSource);
		}
	}
	
	static public void ChangeValue<TKey, TValue>(this Dictionary<TKey, TValue> dict, TKey key, TValue value)
	{
		if (dict.ContainsKey(key))
		{
			dict.Remove(key);
			dict.Add(key, value);
		}
		else
		{
			dict.Add(key, value);
		}
	}
	
	/// <summary>
	/// A null dictionary is treated as empty, so the lookup gives the default, for example 0 for
	/// int values.
	/// </summary>
	static public Tvalue GetValue<Tkey, Tvalue>(this Dictionary<Tkey, Tvalue> dict, Tkey key)
	{
		if (dict == null)
		{
			dict = new Dictionary<Tkey, Tvalue>();
		}
		
		if (dict.ContainsKey(key))
		{
			return dict[key];
		}
		return default(Tvalue);
	}
	
	/// <summary>
	/// Copies every element except the one at index into a new array that is one shorter. Four
	/// items with index 1 give items 0, 2 and 3.
	/// </summary>
	static public void Remove<T>(this Array array, int index, out T[] array_) where T : class
	{
		int count = 0;
		T[] newArray = new T[array.Length - 1];
		if (index <= array.Length)
		{
			for (int i = 0; i < array.Length; i ++)
			{
				if (i != index)
				{
					newArray[count] = array.GetValue(i) as T;
					count ++;
				}
				else
				{
					Debug.Log("item need remove : " + array.GetValue(index));
				}
			}
		}
		array_ = newArray;
		Debug.Log("array item : " + array_.Length);
	}
	
	/// <summary>
	/// Each pass swaps a random slot k in [0, n) with the last unshuffled slot n-1 and then shrinks
	/// n. Every element is placed into its final slot once.
	/// </summary>
	static public void Shuffle<T>(this List<T> list) where T : UnityEngine.Object
	{
		int n = list.Count;
		System.Random rng = new System.Random();
		while (n > 1)
		{
			int k = (rng.Next(0, n) % n);
			n--;
			T value = list[k];
			list[k] = list[n];
			list[n] = value;
		}
	}
}
