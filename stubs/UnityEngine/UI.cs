// Stand-in for the Unity engine: the UI text label and slider.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Slider : Component
	{
		private float _value;

		/// <summary>
		/// Kept within 0 and 1.
		/// </summary>
		public float value
		{
			get { return _value; }
			set { _value = System.Math.Max(0f, System.Math.Min(1f, value)); }
		}
	}
}
