/*
 * Builds one stacked fragment. Init records its FRAG_TYPE, shows at most one balcony, then calls
 * AddPickup, which may spawn a Coin or Diamond prefab two units out on a side without a balcony
 * and parent it to the fragment. Size is measured lazily from the sprite, and GetNextPos places
 * the next fragment one height above.
 */
using UnityEngine;
using System;

public class Fragment : MonoBehaviour 
{
	public FRAG_TYPE mType;

	private Vector2 _size;
	public GameObject LeftBlacony;
	public GameObject RightBalcony;
	private GameObject PickupObject{get;set;}
	
	public Vector2 Size{get{
		// The cache counts as empty while y is 0, so a zero-height sprite is re-measured on every
		// read, and a set value with y 0 is replaced on the next get.
		if (_size.y == 0) {
			_size = new Vector2(GetComponent<SpriteRenderer>().bounds.size.x, GetComponent<SpriteRenderer>().bounds.size.y);
		}
		
		
			return _size;
		}
		
		set{
			_size = value;
		}
	}
	public PICKUP_TYPE PickupType;
	 

	
	public void Init(FRAG_TYPE type) 
	{
		
		mType = type;
		
		
		bool showLeft = false;
		bool showRight = false;

		// Each NO_WINDOW variant shows the same balcony as its plain type, and BLANK types show
		// neither.
		switch (type)
		{
			case FRAG_TYPE.FRAG_BLANK:
				break;

			case FRAG_TYPE.FRAG_LEFT:
				showLeft = true;
				break;
			case FRAG_TYPE.FRAG_RIGHT:
				showRight = true;
				break;
			case FRAG_TYPE.FRAG_LEFT_NO_WINDOW:
				showLeft = true;
				break;
			case FRAG_TYPE.FRAG_RIGHT_NO_WINDOW:
				showRight = true;
				break;
			case FRAG_TYPE.FRAG_BLANK_NO_WINDOW:
				break;
		}
		
		LeftBlacony.SetActive(showLeft);
		RightBalcony.SetActive(showRight);
		
		AddPickup();
	}
	
	public void Remove()
	{
		// Destruction waits 0.1 s, while SetActive(false) hides the fragment and its pickup child
		// at once.
		Destroy(gameObject,0.1f);
		gameObject.SetActive(false);
	}
	
	public Vector3 GetNextPos()
	{
		Vector3 nextPos = this.transform.position + new Vector3(0,this.Size.y,0);
		
		return nextPos;
	}
	
	public void AddPickup()
	{
		bool leftFree = false;
		bool rightFree = false;

		// Mirrors Init: a side is free exactly when its balcony is hidden.
		switch (mType)
		{
		case FRAG_TYPE.FRAG_BLANK:
			leftFree = true;
			rightFree = true;
			break;
		case FRAG_TYPE.FRAG_LEFT:
			rightFree = true;
			break;
		case FRAG_TYPE.FRAG_RIGHT:
			leftFree = true;
			break;
		case FRAG_TYPE.FRAG_LEFT_NO_WINDOW:
			rightFree = true;
			break;
		case FRAG_TYPE.FRAG_RIGHT_NO_WINDOW:
			leftFree = true;
			break;
		case FRAG_TYPE.FRAG_BLANK_NO_WINDOW:
			leftFree = true;
			rightFree = true;
			break;
		}
		
		PickupType = RandomnessController.Instance.GetRandomPickup();
		GameObject pickupPrefab = null;
		
		// Pickup types other than Coin and Diamond leave pickupPrefab null, so nothing is spawned.
		switch (PickupType)
		{
			case PICKUP_TYPE.Coin:
			pickupPrefab = RandomnessController.Instance.CoinPrefab;
			
				break;
			case PICKUP_TYPE.Diamond:
				pickupPrefab = RandomnessController.Instance.DiamondPrefab;
				break;
		}
		
		if (pickupPrefab != null)
		{
			if (leftFree && ! rightFree)
			{
				PickupObject = Instantiate(pickupPrefab, this.transform.position + new Vector3(-2,0,0), Quaternion.identity) as GameObject;
				PickupObject.transform.parent = this.transform;
			}
			else if (! leftFree && rightFree)
			{
				PickupObject = Instantiate(pickupPrefab, this.transform.position + new Vector3(2,0,0), Quaternion.identity) as GameObject;
				PickupObject.transform.parent = this.transform;
			}
			else if (leftFree && rightFree)
			{
				// The integer Range excludes 2, so rand is 0 or 1: 0 puts the pickup at +2 on x, 1
				// at -2.
				int rand = UnityEngine.Random.Range(0,2);
				if (rand == 0)
				{
					PickupObject = Instantiate(pickupPrefab, this.transform.position + new Vector3(2,0,0), Quaternion.identity) as GameObject;
				} 
				else
				{
					PickupObject = Instantiate(pickupPrefab, this.transform.position + new Vector3(-2,0,0), Quaternion.identity) as GameObject;
				}
				
				PickupObject.transform.parent = this.transform;
			}
		}
	}

	public void RemoveCoin()
	{
		Destroy(PickupObject);
		PickupObject = null;
	}

	public void ShowCoin(bool flag)
	{
		if(PickupObject != null)
		{
			PickupObject.SetActive(flag);
		}
	}
}
