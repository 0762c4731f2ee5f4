using UnityEngine;
using System.Collections.Generic;

public class UnlockedArray : MonoBehaviour {
	
	public int[] plates;
	public int[] itemScroll;
	public int[] chocolate;
	public int[] cookie;
	public int[] fruit;
	public int[] icingDonutFull;
	public int[] icingDonutHole;
	public int[] lines;
	public int[] toppingDonutFull;
	public int[] toppingDonutHole;
	/// <summary>
	/// A static list that outlives scenes. The Add order gives each category its index for
	/// SubItemScroller. Every Awake refills it with its own scene's ten arrays.
	/// </summary>
	public static List<int[]> ItemsList=new List<int[]>();
	
	void Awake()
	{
		ItemsList.Clear();
		ItemsList.Add(plates);
		ItemsList.Add(itemScroll);
		ItemsList.Add(chocolate);
		ItemsList.Add(cookie);
		ItemsList.Add(fruit);
		ItemsList.Add(icingDonutFull);
		ItemsList.Add(icingDonutHole);
		ItemsList.Add(lines);
		ItemsList.Add(toppingDonutFull);
		ItemsList.Add(toppingDonutHole);
	}
	
	void Start () {
	}
	
	void Update () {
	}
}
