/*
 * Feeds a character. Draggable objects with a food tag that enter the mouth trigger make the mouth
 * open. Releasing one there shrinks it into the mouth, plays the eat expression in the food's
 * colour and destroys it. Food the character refuses gets a mad face, and moving food away returns
 * the face to neutral.
 */
using System;
using UnityEngine;

public class MouthOpen : InteractableObject
{
	protected override void Start()
	{
		base.Start();
		if (this.m_Character == null)
		{
			// Without an assigned character, the character is taken from the object five levels up
			// in the hierarchy.
			this.m_Character = base.transform.parent.parent.parent.parent.parent.GetComponent<Character>();
		}
	}

	private void OnTriggerEnter2D(Collider2D c)
	{
		if (!c.CompareTag("FoodExchangable") && !c.CompareTag("Food") && !c.CompareTag("Fruit") && !c.CompareTag("Potatoes") && !c.CompareTag("FriesBag"))
		{
			return;
		}
		MovingObject mo = c.GetComponent<MovingObject>();
		ObjectColor objectColor = c.GetComponent<ObjectColor>();
		// Default colour used for food that has no ObjectColor.
		Color col = new Color(0.49411765f, 0.4117647f, 0.14117648f);
		if (objectColor != null)
		{
			col = objectColor.m_Color;
		}
		if (!mo.m_IsDraggable)
		{
			return;
		}
		if (mo.GetComponent<CanEatFood>() != null && !mo.GetComponent<CanEatFood>().CanEat(this.m_Character))
		{
			this.m_Character.CloseEyesOneTime();
			if (!this.m_Character.IsPlayingSound())
			{
				this.m_Character.PlayFacialExpressionFast(ExpressionType.Mad, default(Color));
			}
			return;
		}
		// A fries bag is edible only through a CanEatFood on a child, and that component must also
		// accept this character.
		if (c.CompareTag("FriesBag"))
		{
			if (mo.GetComponentInChildren<CanEatFood>() == null)
			{
				return;
			}
			if (mo.GetComponentInChildren<CanEatFood>() != null && !mo.GetComponentInChildren<CanEatFood>().CanEat(this.m_Character))
			{
				this.m_Character.CloseEyesOneTime();
				if (!this.m_Character.IsPlayingSound())
				{
					this.m_Character.PlayFacialExpressionFast(ExpressionType.Mad, default(Color));
				}
				return;
			}
		}
		this.m_Character.PlayFacialExpressionFast(ExpressionType.Open, default(Color));
		// On release the food loses gravity, scales to 0.4 and tweens between its position and a
		// point 0.05 units above the mouth over 0.4 seconds before it is eaten.
		mo.AddEvent(ActionType.Up, base.gameObject, delegate()
		{
			this.m_HadFood = false;
			this.m_Food = null;
			mo.GetComponent<GravityObject>().EnableGravity(false);
			TweenScale.Begin(mo.gameObject, 0.4f, Vector3.one * 0.4f);
			TweenPosition.Begin(mo.gameObject, 0.4f, base.transform.position + Vector3.up * 0.05f, mo.transform.position, delegate()
			{
				this.m_Character.PlayFacialExpressionFast(ExpressionType.Eat, col);
				UnityEngine.Object.Destroy(mo.gameObject);
			}, UITweener.Method.EaseIn);
		}, 1f);
		this.m_Food = c.gameObject;
		this.m_HadFood = true;
	}

	/// <summary>
	/// With no food, the enter check is retried about once a second. With food, the face returns to
	/// neutral once the food is destroyed or no longer held.
	/// </summary>
	private void OnTriggerStay2D(Collider2D c)
	{
		if (!this.m_HadFood)
		{
			if (this.m_Timer < 1f)
			{
				this.m_Timer += Time.deltaTime;
			}
			else
			{
				this.OnTriggerEnter2D(c);
				this.m_Timer = 0f;
			}
		}
		if (this.m_HadFood)
		{
			if (this.m_Food == null)
			{
				this.m_Character.PlayFacialExpressionFast(ExpressionType.Neutral, default(Color));
				this.m_HadFood = false;
			}
			else if (!this.m_Food.GetComponent<InteractableObject>().m_Pressed)
			{
				this.m_Character.PlayFacialExpressionFast(ExpressionType.Neutral, default(Color));
				this.m_HadFood = false;
			}
		}
	}

	/// <summary>
	/// Unregisters the release handler so food dragged out of the mouth is not eaten later.
	/// </summary>
	private void OnTriggerExit2D(Collider2D c)
	{
		if (!c.CompareTag("FoodExchangable") && !c.CompareTag("Food") && !c.CompareTag("Fruit") && !c.CompareTag("Potatoes") && !c.CompareTag("FriesBag"))
		{
			return;
		}
		MovingObject movingObject = c.GetComponent<MovingObject>();
		if (movingObject.m_IsDraggable)
		{
			movingObject.RemoveEvent(ActionType.Up, base.gameObject);
			this.m_Character.StopSound();
			this.m_Character.PlayFacialExpressionFast(ExpressionType.Neutral, default(Color));
		}
		if (this.m_Food != null)
		{
			this.m_Character.PlayFacialExpressionFast(ExpressionType.Neutral, default(Color));
		}
		this.m_Food = null;
		this.m_HadFood = false;
	}

	private float m_Timer;

	public Character m_Character;

	private bool m_HadFood;

	private GameObject m_Food;

	private bool m_Down;
}
