// Stand-in for the two UnityEngine.UI components that the scripts use; they hold their values and draw
// nothing.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Image : MonoBehaviour
	{
		public Sprite sprite;
	}
}
