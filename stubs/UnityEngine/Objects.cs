// A plain stand-in for the Unity engine: objects, components and behaviours of a scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			return IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object o)
		{
			return ReferenceEquals(this, o);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.layer = source.layer;
			var map = new Dictionary<object, object> { { source, copy }, { source.transform, copy.transform } };
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component made = (Component)Activator.CreateInstance(c.GetType(), true);
				made.gameObject = copy;
				copy.components.Add(made);
				map[c] = made;
			}
			foreach (Component c in source.components)
			{
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
					{
						object value = f.GetValue(c);
						// Only public fields are copied, and a field pointing at the original
						// object or one of its components is redirected to the copy. An array or
						// other object value is shared with the original, whereas Unity copies it
						// and also carries over [SerializeField] private fields.
						f.SetValue(map[c], value != null && map.ContainsKey(value) ? map[value] : value);
					}
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return (Object)map[original];
		}

		public static void Destroy(GameObject obj)
		{
			if (obj)
				Engine.toDestroy.Add(obj);
		}

		public static void DestroyImmediate(GameObject go)
		{
			if (!go)
				return;
			Engine.scene.Remove(go);
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public int layer;
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components)
				if (c is T found)
					return found;
			return null;
		}

		public static GameObject Find(string name)
		{
			return Engine.scene.Find(g => g.name == name);
		}

		/// <summary>
		/// An unknown tag gives null here, whereas Unity throws for a tag not defined in its tag
		/// manager.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.scene.Find(g => g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		public bool isActiveAndEnabled { get { return enabled && gameObject; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void Invoke(string methodName, float time)
		{
			InvokeRepeating(methodName, time, 0f);
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.invokes.Add(new Engine.Call { target = this, method = methodName, at = Time.time + time, rate = repeatRate });
		}

		public void CancelInvoke()
		{
			Engine.invokes.RemoveAll(c => c.target == this);
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }

		public void Translate(Vector3 translation)
		{
			position = TransformPoint(translation);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			rotation = rotation * Quaternion.AngleAxis(angle, axis);
		}

		public Vector3 TransformPoint(Vector3 point)
		{
			return position + rotation * point;
		}

		public Vector3 InverseTransformPoint(Vector3 point)
		{
			return Quaternion.Inverse(rotation) * (point - position);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The attribute does nothing here, whereas Unity's AddComponent also adds the required
		/// component.
		/// </summary>
		public RequireComponent(Type type)
		{
		}
	}
}
