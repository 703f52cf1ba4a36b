// Helpers for the scene builders: the objects that Unity's scene and prefab files would hold.
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
	public static class Build
	{
		/// <summary>
		/// SetParent with worldPositionStays false keeps the new object's local position, rotation
		/// and scale as created instead of recomputing them against the parent. A null parent
		/// leaves the object at the scene root.
		/// </summary>
		public static GameObject Obj(string name, Transform parent = null, bool active = true, params Type[] components)
		{
			GameObject g = new GameObject(name, components);
			if (parent != null) g.transform.SetParent(parent, false);
			if (!active) g.SetActive(false);
			return g;
		}

		/// <summary>
		/// Puts RectTransform first in the component list so every UI object has one from creation;
		/// for example, {Image, Button} becomes {RectTransform, Image, Button}. ArenaPanel's cast
		/// to RectTransform depends on this.
		/// </summary>
		public static GameObject Ui(string name, Transform parent, bool active = true, params Type[] components)
		{
			Type[] all = new Type[components.Length + 1];
			all[0] = typeof(RectTransform);
			components.CopyTo(all, 1);
			return Obj(name, parent, active, all);
		}

		/// <summary>
		/// Panels default to inactive, unlike the other helpers, so callers pass true for panels
		/// that must show at once.
		/// </summary>
		public static GameObject Panel(string name, Transform parent, bool active = false) { return Ui(name, parent, active, typeof(Image)); }

		public static GameObject Label(string name, Transform parent, string text = "", bool active = true)
		{
			GameObject g = Ui(name, parent, active, typeof(Text));
			g.GetComponent<Text>().text = text;
			return g;
		}

		/// <summary>
		/// Buttons also carry an Image, which the builders use to gray out disabled buttons.
		/// </summary>
		public static GameObject Button(string name, Transform parent, bool active = true) { return Ui(name, parent, active, typeof(Image), typeof(UnityEngine.UI.Button)); }

		public static InputField Input(string name, Transform parent) { return Ui(name, parent, true, typeof(InputField)).GetComponent<InputField>(); }

		/// <summary>
		/// The MainCamera tag lets Camera.main find this camera. Placing it at z -10 puts it in
		/// front of the z = 0 plane where the scene's objects are placed.
		/// </summary>
		public static GameObject Camera()
		{
			GameObject cam = Obj("Main Camera", null, true, typeof(Camera));
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0, 0, -10);
			return cam;
		}

		/// A blank placeholder for missing art.
		public static Sprite Sprite(string name) { return new Sprite { name = name }; }
		public static AudioClip Clip(string name) { return new AudioClip { name = name }; }
	}
}
