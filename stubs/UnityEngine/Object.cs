// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, ScriptableObject): just what the scripts and the host use.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		private string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// As in Unity, a destroyed object, or a component made with new on no GameObject, compares
		// equal to null and tests false.
		public static implicit operator bool(Object _object) { return !IsNull(_object); }
		public static bool operator ==(Object _a, Object _b)
		{
			if (IsNull(_a) || IsNull(_b))
				return IsNull(_a) && IsNull(_b);
			return ReferenceEquals(_a, _b);
		}
		public static bool operator !=(Object _a, Object _b) { return !(_a == _b); }

		internal static bool IsNull(Object _object) { return ReferenceEquals(_object, null) || _object.destroyed || (_object is Component && ReferenceEquals(((Component)_object).gameObject, null)); }

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }

		public override string ToString() { return name; }

		public static Object Instantiate(Object _original)
		{
			if (IsNull(_original))
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = _original as GameObject ?? (_original as Component)?.gameObject;
			// A plain Object such as a ScriptableObject is copied member by member in this stub,
			// so lists and references are shared with the original. Unity clones its serialized
			// fields instead.
			if (source == null)
				return _original.ShallowCopy();
			GameObject copy = source.Copy(null);
			if (_original is Component)
				return copy.components[source.components.IndexOf((Component)_original)];
			return copy;
		}

		public static Object Instantiate(Object _original, Vector3 _position, Quaternion _rotation)
		{
			Object copy = Instantiate(_original);
			Transform t = copy is GameObject ? ((GameObject)copy).transform : ((Component)copy).transform;
			t.position = _position;
			t.rotation = _rotation;
			return copy;
		}

		/// <summary>
		/// Destruction happens at once in this stub, OnDisable included. Unity delays it until the
		/// end of the current frame.
		/// </summary>
		public static void Destroy(Object _object)
		{
			if (IsNull(_object))
				return;
			if (_object is GameObject)
				((GameObject)_object).DestroyTree();
			else if (_object is Component)
				((Component)_object).gameObject.RemoveComponent((Component)_object);
			else
				_object.destroyed = true;
		}

		/// <summary>
		/// Does nothing in this stub, so Engine.Reset destroys these objects too. Unity keeps them
		/// across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object _object) { }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// Only constructs the object in this stub. Unity's CreateInstance also calls Awake and
		/// OnEnable.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)Activator.CreateInstance(typeof(T), true); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool active = true;

		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string _name)
		{
			name = _name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type _type)
		{
			Component component = (Component)Activator.CreateInstance(_type, true);
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				Engine.behaviours.Add(behaviour);
				behaviour.Refresh();
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (!c.destroyed && c is T)
					return (T)(object)c;
			return default(T);
		}

		public void SetActive(bool _value)
		{
			if (active == _value)
				return;
			active = _value;
			RefreshTree();
		}

		internal void RefreshTree()
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour)
					((MonoBehaviour)c).Refresh();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.RefreshTree();
		}

		internal void RemoveComponent(Component _component)
		{
			_component.destroyed = true;
			if (_component is MonoBehaviour)
				((MonoBehaviour)_component).Refresh();
			components.Remove(_component);
		}

		internal void DestroyTree()
		{
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.DestroyTree();
			destroyed = true;
			foreach (Component c in components.ToArray())
				RemoveComponent(c);
			transform.parent = null;
			Engine.objects.Remove(this);
		}

		internal GameObject Copy(Transform _parent)
		{
			GameObject copy = new GameObject(_parent == null ? name + "(Clone)" : name);
			copy.active = false;
			copy.transform.position = transform.position;
			copy.transform.localScale = transform.localScale;
			copy.transform.rotation = transform.rotation;
			copy.transform.parent = _parent;
			foreach (Component c in components)
			{
				if (c is Transform)
					continue;
				// Components are copied member by member, so their references still point into the
				// original hierarchy. Unity repoints references inside a cloned hierarchy to the
				// clones.
				Component clone = (Component)c.ShallowCopy();
				clone.gameObject = copy;
				copy.components.Add(clone);
				if (clone is MonoBehaviour)
				{
					((MonoBehaviour)clone).ResetLifecycle();
					Engine.behaviours.Add((MonoBehaviour)clone);
				}
			}
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			copy.active = active;
			if (_parent == null)
				copy.RefreshTree();
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		// Positions are kept per object; a parent's move does not carry its children.
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				gameObject.RefreshTree();
			}
		}
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				isEnabled = value;
				if (this is MonoBehaviour)
					((MonoBehaviour)this).Refresh();
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool live;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator _routine) { return Engine.StartCoroutine(this, _routine); }
		public void StopAllCoroutines() { Engine.StopCoroutines(this); }
		public void Invoke(string _methodName, float _time) { Engine.Invoke(this, _methodName, _time); }
		public static void print(object _message) { Debug.Log(_message); }

		internal void ResetLifecycle()
		{
			awoken = live = started = false;
		}

		// Runs Awake on first activation, then OnEnable or OnDisable as the object's state changes.
		internal void Refresh()
		{
			bool inScene = !destroyed && gameObject.activeInHierarchy;
			if (inScene && !awoken)
			{
				awoken = true;
				Engine.Send(this, "Awake");
				inScene = !destroyed && gameObject.activeInHierarchy;
			}
			bool shouldLive = inScene && enabled;
			if (shouldLive && !live)
			{
				live = true;
				Engine.Send(this, "OnEnable");
			}
			else if (!shouldLive && live)
			{
				live = false;
				Engine.Send(this, "OnDisable");
			}
			if (!inScene)
				Engine.StopCoroutines(this);
			if (destroyed)
				Engine.behaviours.Remove(this);
		}
	}
}
