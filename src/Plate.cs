/*
 * Carries small draggable or falling objects: it parents those that enter its trigger and hands
 * them back to the floor object for m_Floor when they leave. While an object is parented, its
 * hit-ground callback checks whether the plate sits above the object's bottom centre; if so the
 * object returns to the floor, otherwise its z drops by 0.8.
 */
using UnityEngine;

public class Plate : GravityObject
{
	public bool m_CheckHeight;
	public float m_MaxWidth = 0.55f;

	void OnTriggerEnter2D(Collider2D c){

		GravityObject go = c.GetComponent<GravityObject>();
		
		if(go == null)
			return;

		if(!go.m_IsDraggable && !go.m_IsFalling)
			return;

		if(!CanFitInOnPlate(go))
			return;

		go.transform.SetParent(transform);
		go.m_HitGroundDelegate = delegate{
			if(transform.position.y > go.GetComponent<ObjectBottom>().GetCenterPoint().y)
				go.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
			else
				go.transform.position += Vector3.forward * -0.8f;
		};
	}

	void OnTriggerExit2D(Collider2D c){

		GravityObject go = c.GetComponent<GravityObject>();
		if(go == null)
			return;

		// Only objects this plate parented are released, so leaving one plate never pulls an
		// object off another.
		if(go.transform.parent != transform)
			return;

		if(!go.m_IsDraggable && !go.m_IsFalling)
			return;

		go.transform.SetParent(App._Instance.m_Camera.m_FloorObjects[m_Floor].transform);
		go.m_HitGroundDelegate = null;
	}


	/// <summary>
	/// Characters never fit. Otherwise the full sprite width, or the height when m_CheckHeight is
	/// set, must be under m_MaxWidth. The sprite comes from the object's own SpriteRenderer, else
	/// the first one in its children; with the default, 0.5 fits and 0.55 does not.
	/// </summary>
	bool CanFitInOnPlate(GravityObject g){

		if(g.GetComponent<Character>())
			return false;
		
		float width;
		if(g.GetComponent<SpriteRenderer>()){
			if(!m_CheckHeight)
				width = g.GetComponent<SpriteRenderer>().bounds.extents.x * 2;
			else
				width = g.GetComponent<SpriteRenderer>().bounds.extents.y * 2;
		}else{
			if(!m_CheckHeight)
				width = g.GetComponentInChildren<SpriteRenderer>().bounds.extents.x * 2;
			else
				width = g.GetComponentInChildren<SpriteRenderer>().bounds.extents.y * 2;
		}
		
		return width < m_MaxWidth;
	}
}
