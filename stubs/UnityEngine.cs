// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI), which is not rebuilt here: only the
// members that the project calls. MonoBehaviour.RunFrame() runs one frame as Unity's player loop does;
// Text and Image stand in for the renderer by writing "<object name>: <value>" to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void Destroy(Object obj)
		{
			GameObject.live.Remove(obj as GameObject);
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> live = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			live.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public static GameObject Find(string name)
		{
			return live.Find(delegate(GameObject go) { return go.name == name; });
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T)
				{
					return (T)c;
				}
			}
			return null;
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.name = name;
			c.gameObject = this;
			components.Add(c);
			MonoBehaviour.Call(c, "Awake");
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Transform : Component
	{
		public Transform parent;

		public Transform FindChild(string name)
		{
			foreach (GameObject go in GameObject.live)
			{
				if (go.transform.parent == this && go.name == name)
				{
					return go.transform;
				}
			}
			return null;
		}
	}

	public class MonoBehaviour : Component
	{
		static List<IEnumerator> coroutines = new List<IEnumerator>();

		public void StartCoroutine(IEnumerator routine)
		{
			// Unity runs a coroutine up to its first yield at once
			if (routine.MoveNext())
			{
				coroutines.Add(routine);
			}
		}

		internal static void Call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				m.Invoke(c, null);
			}
		}

		// One frame: Update() of each live MonoBehaviour, then each coroutine whose wait is over
		public static void RunFrame()
		{
			foreach (GameObject go in GameObject.live.ToArray())
			{
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour)
					{
						Call(c, "Update");
					}
				}
			}
			foreach (IEnumerator routine in coroutines.ToArray())
			{
				object wait = routine.Current;
				if ((wait is WaitForSeconds && DateTime.Now < ((WaitForSeconds)wait).until) || (wait is WWW && !((WWW)wait).isDone))
				{
					continue;
				}
				if (!routine.MoveNext())
				{
					coroutines.Remove(routine);
				}
			}
		}
	}

	public enum RenderMode
	{
		ScreenSpaceOverlay,
		WorldSpace,
	}

	public class Canvas : Component
	{
		public RenderMode renderMode;
	}

	public class WaitForSeconds
	{
		internal DateTime until;

		public WaitForSeconds(float seconds)
		{
			until = DateTime.Now.AddSeconds(seconds);
		}
	}

	public class Application
	{
		public static string persistentDataPath;
	}

	// Downloads an http:// or file:// URL in the background; bytes are empty when the download fails.
	// Dispose lets go of the download.
	public class WWW : IDisposable
	{
		Task<byte[]> download;

		public WWW(string url)
		{
			download = Task.Run(delegate
			{
				try
				{
					Uri uri = new Uri(url);
					if (uri.IsFile)
					{
						return File.ReadAllBytes(uri.LocalPath);
					}
					using (HttpClient client = new HttpClient())
					{
						return client.GetByteArrayAsync(uri).Result;
					}
				}
				catch (Exception)
				{
					return new byte[0];
				}
			});
		}

		public bool isDone
		{
			get { return download.IsCompleted; }
		}

		public byte[] bytes
		{
			get { return download.Result; }
		}

		public int bytesDownloaded
		{
			get { return isDone ? bytes.Length : 0; }
		}

		public void Dispose()
		{
			download = null;
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text
		{
			set { Console.WriteLine(name + ": " + value); }
		}
	}

	public class Image : Component
	{
		public float fillAmount
		{
			set { Console.WriteLine(name + ": " + value); }
		}
	}
}
