// Stand-in for the Unity engine's UI: texts and images, state only (nothing is drawn).
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class CanvasRenderer
	{
		float from = 1f, to = 1f, start, duration;

		public void SetAlpha(float alpha) { from = to = alpha; duration = 0; }

		public float GetAlpha()
		{
			return duration <= 0 ? to : Mathf.Lerp(from, to, (Time.fixedTime - start) / duration);
		}

		internal void Fade(float alpha, float seconds)
		{
			from = GetAlpha();
			to = alpha;
			start = Time.fixedTime;
			duration = seconds;
		}
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1f;
		public CanvasRenderer canvasRenderer = new CanvasRenderer();

		/// <summary>Fades the alpha to its target over duration seconds of game time.</summary>
		public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { canvasRenderer.Fade(alpha, duration); }
	}
}
