using UnityEngine;

/// <summary>
/// Shows a fill bar by cutting a slice of fullSprite that is Progress times its width.
/// </summary>
public class NoobProgressBar : MonoBehaviour 
{	
	public SpriteRenderer spriteRendr;
	public Sprite fullSprite;
	
	private Rect spriteRect;
	private Sprite lastSprite;
	public Rect newRect = new Rect();

	public float yAssume = 0.5f;
	public float xAssume = 0;

	//Debug
	public bool debugCrop = false;

	//----------VARIABLES----------
	private float _progress = 0.5f;

	//----------ACCESSORS----------
	public float Progress
	{
		get{
			return _progress;
		}
		set{
			// Each change builds a new Sprite and frees the last, so set it only when the value changes.
			_progress = value;
			crop();
		}
	}
	
	void Start () 
	{
		crop ();
	}
	void Update()
	{
		if(debugCrop)
		{
			// Ticking debugCrop in the inspector re-crops once and then clears the flag.
			debugCrop = false;
			crop();
		}
	}
	
	void loadRect()
	{
		spriteRect = fullSprite.textureRect;
		
		// A width of 300 at progress 0.5 gives a slice 150 wide.
		float cachedWidth = spriteRect.size.x * _progress;
		
		newRect = new Rect(spriteRect.x, spriteRect.y, cachedWidth, spriteRect.size.y);
	}
	
	public void crop()
	{
		loadRect();
		
		int ppu = 200;
		// xAssume and yAssume are the pivot, so the slice grows from the left edge.
		Sprite newSprite = Sprite.Create(fullSprite.texture, newRect, new Vector2(xAssume, yAssume), ppu);

		// The slice of the last crop is shown no more, so it is freed.
		if(lastSprite != null)
		{
			Destroy(lastSprite);
		}
		lastSprite = newSprite;
		spriteRendr.sprite = newSprite;
	}
}
