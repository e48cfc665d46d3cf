// Stand-in for Unity UI's Image: holds the sprite and color it shows.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Color color = new Color (1f, 1f, 1f, 1f);
		public Sprite sprite;
	}
}
