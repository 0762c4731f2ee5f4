/*
 * Lets a single finger drag this object's 2D collider through world space. The grab offset is
 * kept, so the object does not jump to the finger. Dragging stops on release, on cancel or when a
 * second touch appears, and is ignored during a dialogue, eating or done state.
 */
using UnityEngine;

public class ItemDrag : MonoBehaviour
{

	private bool detected;
	Vector2 offset;

	void Awake()
	{

	}
	
	void Start()
	{

	}
	
	void Update()
	{
		if (!(AppController.isDialogue || AppController.isEating || AppController.isDone)) {
			if (Input.touchCount == 1) {
				Vector3 v3 = Camera.main.ScreenToWorldPoint ((Vector3)Input.GetTouch (0).position);
				Vector2 newWp = new Vector2 (v3.x, v3.y);

				if (Input.GetTouch (0).phase == TouchPhase.Began && detected == false) {
					// Only a touch that begins on this object's own collider starts a drag.
					if (collider2D == Physics2D.OverlapPoint (newWp)) {
						offset = new Vector2 (transform.position.x - newWp.x, transform.position.y - newWp.y);
						detected = true;
					}
				}

				if (Input.GetTouch (0).phase == TouchPhase.Moved && detected) {
					transform.position = new Vector3 (newWp.x + offset.x, newWp.y + offset.y, transform.position.z);
				}

				if (Input.GetTouch (0).phase == TouchPhase.Stationary && detected) {
					transform.position = new Vector3 (newWp.x + offset.x, newWp.y + offset.y, transform.position.z);
				}

				if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled) {
					detected = false;
				}
			} else {
				detected = false;
			}
		}
	}
}
