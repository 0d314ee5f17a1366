// Stand-in for Unity's engine, not Unity: the UI text the game writes its scores to.

namespace UnityEngine.UI {
	public class Text : Component {
		public string text = "";
	}
}
