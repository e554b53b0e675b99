// A stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;

		// Copies the whole object with its children and all their components, placed at position and rotation.
		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject clone = CopyTree(original, copies);
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = position;
			clone.transform.localRotation = rotation;
			foreach(KeyValuePair<Object, Object> pair in copies){
				if(pair.Key is Component && !(pair.Key is Transform)){
					CopyFields(pair.Key, pair.Value, copies);
				}
			}
			foreach(Object copy in copies.Values){
				PlayerLoop.Call(copy, "Awake");
			}
			return clone;
		}

		public static void Destroy(GameObject obj){
			PlayerLoop.s_Destroyed.Add(obj);
		}

		public static void DestroyObject(GameObject obj){
			Destroy(obj);
		}

		static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies){
			GameObject copy = new GameObject(original.name);
			copy.tag = original.tag;
			copy.layer = original.layer;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			foreach(Component component in original.m_Components){
				if(!(component is Transform)){
					copies[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
				}
			}
			foreach(Transform child in original.transform.m_Children){
				CopyTree(child.gameObject, copies).transform.parent = copy.transform;
			}
			return copy;
		}

		// Every field is copied; one that points into the original's hierarchy points at its copy, and each Material is the copy's own.
		static void CopyFields(Object from, Object to, Dictionary<Object, Object> copies){
			for(Type type = from.GetType(); type != typeof(Component); type = type.BaseType){
				// Private fields are copied too, whereas Unity's Instantiate copies only the
				// fields it serializes.
				foreach(FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
					object value = field.GetValue(from);
					if(value is Object original && copies.TryGetValue(original, out Object copy)){
						value = copy;
					}else if(value is Material material){
						value = material.Copy();
					}
					field.SetValue(to, value);
				}
			}
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public int layer;
		internal bool m_bPrefab;
		internal readonly List<Component> m_Components = new List<Component>();
		readonly Transform m_Transform;

		public GameObject(string name){
			this.name = name;
			m_Transform = (Transform)Attach(new Transform());
			PlayerLoop.s_Objects.Add(this);
		}

		public Transform transform { get { return m_Transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component {
			foreach(Component component in m_Components){
				if(component is T found){
					return found;
				}
			}
			return null;
		}

		// Adds the component; its Awake (if any) runs at once.
		public T AddComponent<T>() where T : Component, new() {
			T component = (T)Attach(new T());
			PlayerLoop.Call(component, "Awake");
			return component;
		}

		internal Component Attach(Component component){
			component.m_GameObject = this;
			m_Components.Add(component);
			return component;
		}
	}

	public class Component : Object {
		internal GameObject m_GameObject;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component {
			return m_GameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
	}

	public class MonoBehaviour : Behaviour {
	}

	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		Transform m_Parent;
		internal readonly List<Transform> m_Children = new List<Transform>();

		public Transform parent {
			get { return m_Parent; }
			set {
				if(m_Parent != null){
					m_Parent.m_Children.Remove(this);
				}
				// The local position is kept, so the world position moves with the new parent;
				// Unity's parent setter keeps the world position instead.
				m_Parent = value;
				if(value != null){
					value.m_Children.Add(this);
				}
			}
		}

		// The position in the world: it follows the parent's position, rotation and scale.
		public Vector3 position {
			get { return m_Parent == null ? localPosition : m_Parent.TransformPoint(localPosition); }
			set { localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return m_Parent == null ? localRotation : m_Parent.rotation * localRotation; }
			set { localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		internal Vector3 lossyScale { get { return m_Parent == null ? localScale : Vector3.Scale(m_Parent.lossyScale, localScale); } }

		public void RotateAround(Vector3 point, Vector3 axis, float angle){
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}

		internal Vector3 TransformPoint(Vector3 point){
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, point);
			return m_Parent == null ? inParent : m_Parent.TransformPoint(inParent);
		}

		Vector3 InverseTransformPoint(Vector3 point){
			Vector3 inParent = m_Parent == null ? point : m_Parent.InverseTransformPoint(point);
			Vector3 local = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(local.x / localScale.x, local.y / localScale.y, local.z / localScale.z);
		}

		// True for this transform and all below it.
		internal bool IsChildOf(Transform ancestor){
			for(Transform t = this; t != null; t = t.m_Parent){
				if(t == ancestor){
					return true;
				}
			}
			return false;
		}
	}
}
