/*
 * Plays the water sound instead of the usual drop sound when the bag lands on an object tagged
 * Oil.
 */
using UnityEngine;

public class PotatoBag : GravityObject
{
  
  public override void DropSound(){
		if(GetGroundObject().CompareTag("Oil"))
			App._Instance.m_Sounds.PlayOneShot(SoundType.WaterSound);
		else
			base.DropSound();
	}
}
