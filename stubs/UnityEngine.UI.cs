// Stand-in for Unity's UI module (UnityEngine.UI): plain components that hold what the menu scripts
// read and set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1;
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Button : Component
	{
		public bool interactable = true;
	}

	public class InputField : Component
	{
		public string text = "";

		// Focus only matters to an on-screen keyboard, which is not here.
		public void ActivateInputField()
		{
		}
	}
}
