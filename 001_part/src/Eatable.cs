/*
 * Lets the player bite holes out of a sprite. On wake, the sprite's texture is copied into a new
 * texture and a new sprite is built on it, so pixel edits only ever touch the copy, which
 * maskedSprite then holds. While AppController.isEating is set, Update hit-tests a single touch,
 * or a mouse press off Android, against this object's collider and passes the screen position to
 * Eating. Eating stamps dummyTexture, centred on that point, onto the copy, making sprite pixels
 * transparent wherever the brush pixel has zero alpha.
 */
using System;
using UnityEngine;


[Serializable]
public class Eatable : MonoBehaviour
{
	/// <summary>
	/// Brush shape: each of its pixels with alpha exactly 0 clears the matching sprite pixel.
	/// </summary>
	public Texture2D dummyTexture;
	private Sprite originalSprite;
	private Texture2D originalTextureDummy;
	private Texture2D maskedSprite;
	private Color colorPixel;
	/// <summary>
	/// Set once a press has hit this object, so a held touch bites only once; cleared when the
	/// touch ends, is cancelled, or the touch count is not one.
	/// </summary>
	private bool detected;
	public Eatable()
	{

	}
	

	public virtual void Awake()
	{
		CreateDummySprite();
	}


	/// <summary>
	/// Copies whatever sprite is shown at call time, so calling it again starts bites from the
	/// current image.
	/// </summary>
	public virtual void CreateDummySprite()
	{
		this.originalSprite = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite;
		int texWidth;
		texWidth = this.originalSprite.texture.width;
		int texHeight;
		texHeight = this.originalSprite.texture.height;
		this.originalTextureDummy = new Texture2D(texWidth, texHeight);
		// GetPixels needs the source texture to be readable.
		this.originalTextureDummy.SetPixels(this.originalSprite.texture.GetPixels(0, 0, texWidth, texHeight));
		this.originalTextureDummy.Apply();
		((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite = Sprite.Create(this.originalTextureDummy, this.originalSprite.rect, new Vector2(((float)0.5), ((float)0.5)), ((float)100));
		// Eating edits this texture, which is the copy now shown.
		this.maskedSprite = ((SpriteRenderer)GetComponent(typeof(SpriteRenderer))).sprite.texture;
	}



	public virtual void Update()
	{
		bool tempSoundCheck;
		tempSoundCheck = true;
		if (AppController.isEating)
		{
			Vector3 tempMouse;
			Vector2 tempPos;
			Collider2D[] tru;
			int i;
			if (Input.touchCount == 1)
			{
				tempMouse = Camera.main.ScreenToWorldPoint(Input.GetTouch(0).position);
				tempPos = new Vector2(tempMouse.x, tempMouse.y);
				if (Input.GetTouch(0).phase == TouchPhase.Began && !this.detected)
				{
					tru = Physics2D.OverlapPointAll(tempPos);
					for (i = 0; i < tru.Length; i ++)
					{
						if (tru[i] == this.collider2D)
						{
							this.Eating(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
							this.detected = true;
						}
					}
					// The bite sound needs the collider that OverlapPoint reports at the point to
					// be this one, and SoundChk to be true.
					if (this.collider2D == Physics2D.OverlapPoint(tempPos) && AppController.SoundChk == tempSoundCheck)
						SoundPoolInit.activity.Call<int>("playSound", 1, false);
				}
				if (Input.GetTouch(0).phase == TouchPhase.Ended || Input.GetTouch(0).phase == TouchPhase.Canceled)
					if (this.detected)
						this.detected = false;
			}
			else
				this.detected = false;
			// The mouse path runs only off Android and stops at the first matching collider.
			if (Input.GetMouseButtonDown(0) && Application.platform != RuntimePlatform.Android)
			{
				tempMouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				tempPos = new Vector2(tempMouse.x, tempMouse.y);
				if (!this.detected)
				{
					tru = Physics2D.OverlapPointAll(tempPos);
					for (i = 0; i < tru.Length; i ++)
					{
						if (tru[i] == this.collider2D)
						{
							Debug.Log("I found you" + this.transform.name);
							this.Eating(new Vector2(Input.mousePosition.x, Input.mousePosition.y));
							break;
						}
					}
					this.detected = true;
				}
			}
			else
			{
				this.detected = false;
			}
		}
	}


	public virtual void Eating(Vector2 touchPos)
	{
		Vector3 tempScreenPos = Camera.main.WorldToScreenPoint(this.transform.position);
		Vector2 tempScreenPos2D;
		tempScreenPos2D = new Vector2(tempScreenPos.x, tempScreenPos.y);
		Vector2 tempOffset;
		// Bottom-left screen corner of the sprite: its centre minus half the texture size passed
		// through getMWidth and getMHeight. If those returned their inputs, a 200 by 100 texture
		// centred at (400, 300) gives a corner at (300, 250), and a touch at (350, 260) becomes
		// (50, 10).
		tempOffset = new Vector2(tempScreenPos2D.x - AppController.getMWidth(maskedSprite.width) / 2, tempScreenPos2D.y - AppController.getMHeight(maskedSprite.height) / 2);
		Vector2 tempRelativePos;
		tempRelativePos = new Vector2(touchPos.x - tempOffset.x, touchPos.y - tempOffset.y);
		int i;
		int j;
		Vector2 tempPixelPosToCheck;

		for (i = 0; i < dummyTexture.width; i ++)
		{
			for (j = 0; j < dummyTexture.height; j ++)
			{
				// The brush is centred on the touch: with a 20-pixel brush and a relative x of 50
				// after getRWidth, i from 0 to 19 covers sprite columns 40 to 59 (integer
				// halving).
				tempPixelPosToCheck = new Vector2(AppController.getRWidth(tempRelativePos.x) - dummyTexture.width / 2 + i, AppController.getRHeight(tempRelativePos.y) - dummyTexture.height / 2 + j);
				// The strict bounds skip column 0, row 0 and anything at or past the texture size.
				if((dummyTexture.GetPixel(i, j).a == 0)
					&& !(tempPixelPosToCheck.x >= maskedSprite.width)
					&& !(tempPixelPosToCheck.x <= 0)
				    && !(tempPixelPosToCheck.y >= maskedSprite.height)
					&& !(tempPixelPosToCheck.y <= 0))
				{
						colorPixel = maskedSprite.GetPixel(Mathf.FloorToInt(tempPixelPosToCheck.x), Mathf.FloorToInt(tempPixelPosToCheck.y));
						colorPixel.a = 0;
						maskedSprite.SetPixel(Mathf.FloorToInt(tempPixelPosToCheck.x), Mathf.FloorToInt(tempPixelPosToCheck.y), colorPixel);
				}
				
			}
		}
		
		// Uploads all pixel changes once, after the loops.
		maskedSprite.Apply();
	}
}
