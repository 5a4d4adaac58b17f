// Stand-ins for Unity's UI components: they hold the values that the game sets; nothing is drawn.
namespace UnityEngine.UI
{
	public class Slider : MonoBehaviour
	{
		public float value;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.EventSystems
{
	// Only named by the scripts' using lines.
	public class EventSystem : MonoBehaviour
	{
	}
}
