// Stand-in for the Unity engine: the UI event system (EventSystem, input modules, event data, handler interfaces).

namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive() { return isActiveAndEnabled; }
	}

	public class EventSystem : UIBehaviour
	{
		public static EventSystem current { get; set; }

		static EventSystem() { Player.Resetting += () => current = null; }

		protected virtual void OnEnable()
		{
			if (current == null) current = this;
		}

		protected virtual void OnDisable()
		{
			if (current == this) current = null;
		}

		// Nothing is drawn, so the pointer is over UI only while the player delivers a UI click.
		public bool IsPointerOverGameObject() { return Player.PointerOverUI; }
	}

	public abstract class BaseInputModule : UIBehaviour { }

	public class StandaloneInputModule : BaseInputModule
	{
		public bool forceModuleActive { get; set; }
	}

	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left = 0 }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }

		public InputButton button { get; set; }
	}

	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
}
