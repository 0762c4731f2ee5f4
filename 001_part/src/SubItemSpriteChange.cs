using UnityEngine;

/// <summary>
/// Swaps this object's SpriteRenderer sprite for one loaded from Resources by path when the
/// sub-item scroller reports a tap.
/// </summary>
public class SubItemSpriteChange : MonoBehaviour {

	private SpriteRenderer buttonSprite;
	

	void Awake () {
	
		buttonSprite = (SpriteRenderer)GetComponent (typeof(SpriteRenderer));
	}

	void Start () {
	}
	
	void OnEnable(){
		
	}
	
	public void OnItemTapped (string spritePath) {
		buttonSprite.sprite = (Resources.Load (spritePath, typeof( Sprite)) as Sprite);
	}
	
	void Update () {

	}
}
