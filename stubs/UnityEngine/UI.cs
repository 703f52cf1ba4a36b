// Stand-in for Unity's components and UI (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement):
// plain state that the scripts set and a host reads, no rendering. shared/STANDIN.md, rules 8 and 16.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component { public bool enabled = true; }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}
	public class LineRenderer : Renderer
	{
		public float startWidth, endWidth;
		public List<Vector3> positions = new List<Vector3>();
		public int positionCount
		{
			get { return positions.Count; }
			set { while (positions.Count < value) positions.Add(Vector3.zero); if (positions.Count > value) positions.RemoveRange(value, positions.Count - value); }
		}
		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetVertexCount(int n) { positionCount = n; }
		public void SetPosition(int i, Vector3 p) { positions[i] = p; }
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;
		public bool loop;
		public int oneShots;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void PlayOneShot(AudioClip c) { oneShots++; }
	}
	public class Animator : Behaviour
	{
		public Dictionary<string, float> floats = new Dictionary<string, float>();
		public string state = "";
		public void SetFloat(string n, float v) { floats[n] = v; }
		/// <summary>
		/// Only records the state name and ignores layer and normalizedTime, while Unity's
		/// Animator.Play starts the state on that layer at that time.
		/// </summary>
		public void Play(string s, int layer, float normalizedTime) { state = s; }
	}
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class CircleCollider2D : Collider2D { }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour { public Color color = Color.white; }
	public class Text : Graphic { public string text = ""; }
	public class Image : Graphic { public Sprite sprite; }
	public class RawImage : Graphic { public Texture texture; }
	public class Button : Behaviour { }
	/// <summary>
	/// value is a plain field here with no clamping and no minValue, unlike Unity's Slider, which
	/// keeps value between minValue and maxValue.
	/// </summary>
	public class Slider : Behaviour { public float value, maxValue = 1; }
	public class InputField : Behaviour { public string text = ""; }
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }
	public static class SceneManager
	{
		/// Rule 8: takes effect at the end of the frame.
		public static void LoadScene(string name) { UnityHost.RequestScene(name); }
		public static Scene GetActiveScene() { return new Scene { name = UnityHost.ActiveScene }; }
	}
}
