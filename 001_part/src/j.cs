/*
 * On start, loads the sprite at Resources path Plates/ plus AppController.PlateNo onto Plate's
 * SpriteRenderer, and shows the donut object that matches AppController.DonutType.
 */
using UnityEngine;
using System;

[Serializable]
public class j : MonoBehaviour {
	public GameObject Plate;
	private SpriteRenderer PlateSprite;
	
	public GameObject DonutFull;
	public GameObject DonutHole;
	
	public virtual void Start () {
		PlateSprite = (SpriteRenderer) Plate.GetComponent (typeof (SpriteRenderer));
		// If no sprite exists at that path, Resources.Load returns null and the plate shows no
		// sprite.
		PlateSprite.sprite = (Sprite) Resources.Load ("Plates/"+AppController.PlateNo, typeof (Sprite));

		if (AppController.DonutType == 1)
			DonutHole.SetActive (true);
		
		if (AppController.DonutType == 2)
			DonutFull.SetActive (true);		
	}
	
	public virtual void Update () {
		
	}
	
	public virtual void Main () {
		
	}
}
