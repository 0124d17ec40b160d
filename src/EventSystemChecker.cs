using UnityEngine;
using UnityEngine.EventSystems;

public class EventSystemChecker : MonoBehaviour
{
	private void Awake()
	{
		// THIS CODE IS USED FOR INPUTMODULE TO WORK PROPERLY. WITH THIS CODE IT WORKS FINE
		if (!FindObjectOfType<EventSystem>())
		{
			GameObject eventSystem = new GameObject("EventSystem");
			eventSystem.AddComponent<EventSystem>();
			var standaloneInputModule = eventSystem.AddComponent<StandaloneInputModule>();
			standaloneInputModule.forceModuleActive = true;
		}
	}
}
