/*
 * Acts as a plate that swaps its shown topping. When a GravityObject whose name matches a food
 * enters, a release handler is registered that destroys the dragged piece and shows the matching
 * child. Leaving the trigger removes that handler.
 */
using UnityEngine;

public class Rice : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D c)
	{
		GravityObject go = c.GetComponent<GravityObject>();

		if (go == null)
			return;
	

		ActivateObject(go, "Sushi", "Cheese");
		ActivateObject(go, "Shrim", "Shrims");
		ActivateObject(go, "Brocol", "Brocol");
		ActivateObject(go, "Mushroom", "Mushroom");
	}

	void OnTriggerExit2D(Collider2D c)
	{
		GravityObject go = c.GetComponent<GravityObject>();

		if (go == null)
			return;

		go.RemoveEvent(ActionType.Up, gameObject);
	}

	void ActivateObject(GravityObject go, string triggerName, string objectName)
	{
		if (go.name.Contains(triggerName))
		{
			go.AddEvent(ActionType.Up, gameObject, delegate()
			{
				Destroy(go.gameObject);

				foreach (Transform i in transform)
				{
					// Every child is toggled, so only children named objectName stay active and
					// all the others are hidden.
					i.gameObject.SetActive(i.name == objectName);
				}
			});
		}
	}
}
