// Stand-in for Unity's UI and events (UnityEngine.UI Text, Image, Button, InputField;
// UnityEngine.Events UnityEvent): they keep what the scripts set; the host clicks and types.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events {
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
	}
}

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}
	public class Text : Graphic {
		public string text = "";
	}
	public class Image : Graphic {
		public Sprite sprite;
	}
	public class Button : MonoBehaviour {
		public class ButtonClickedEvent : UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
	public class InputField : MonoBehaviour {
		public class SubmitEvent : UnityEvent<string> { }
		public string text = "";
		public SubmitEvent onEndEdit = new SubmitEvent();
	}
}
