// A stand-in for the Unity engine: box colliders, the character controller, raycasts and contact events.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	// A box: a unit cube scaled by its transform's world scale, centred on its transform's position.
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal virtual (Vector3 min, Vector3 max) Box(){
			return Bounds(Vector3.zero, new Vector3(0.5f, 0.5f, 0.5f));
		}

		protected (Vector3 min, Vector3 max) Bounds(Vector3 center, Vector3 halfSize){
			Vector3 middle = transform.TransformPoint(center);
			Vector3 scale = transform.lossyScale;
			Vector3 half = new Vector3(Mathf.Abs(halfSize.x * scale.x), Mathf.Abs(halfSize.y * scale.y), Mathf.Abs(halfSize.z * scale.z));
			return (middle - half, middle + half);
		}

		// The half size of the box that bounds a capsule.
		protected static Vector3 CapsuleHalfSize(float height, float radius){
			return new Vector3(radius, Math.Max(height * 0.5f, radius), radius);
		}
	}

	public class CapsuleCollider : Collider {
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;

		internal override (Vector3 min, Vector3 max) Box(){
			// Tested as the box around the capsule, where Unity uses the capsule's rounded shape.
			return Bounds(center, CapsuleHalfSize(height, radius));
		}
	}

	public class CharacterController : Collider {
		public Vector3 center;
		public float height = 2f;
		public float radius = 0.5f;

		public bool isGrounded { get; private set; }

		internal override (Vector3 min, Vector3 max) Box(){
			return Bounds(center, CapsuleHalfSize(height, radius));
		}

		// Moves by motion; a bottom carried down onto or into the top of a solid collider under it stops on that top.
		public void Move(Vector3 motion){
			(Vector3 min, Vector3 max) before = Box();
			float middle = (before.min.y + before.max.y) * 0.5f;
			transform.position = transform.position + motion;
			isGrounded = false;
			// Rising and sideways moves pass through every collider, whereas Unity's controller is
			// stopped by any solid collider in its path.
			if(motion.y > 0f){
				return;
			}
			(Vector3 min, Vector3 max) box = Box();
			float top = float.NegativeInfinity;
			foreach(Collider other in Physics.Colliders()){
				(Vector3 min, Vector3 max) under = other.Box();
				if(!other.isTrigger && !other.transform.IsChildOf(transform)
					&& under.max.y < middle && under.max.y >= box.min.y && under.max.y > top
					&& Physics.Overlap(box, under, 0) && Physics.Overlap(box, under, 2)){
					top = under.max.y;
				}
			}
			if(top > float.NegativeInfinity){
				transform.position = transform.position + new Vector3(0f, top - box.min.y, 0f);
				isGrounded = true;
			}
		}
	}

	public class Collision {
		public GameObject gameObject;
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> s_Touching = new HashSet<(Collider, Collider)>();

		// Every layer but 2 (Ignore Raycast).
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance){
			return Raycast(origin, direction, out hitInfo, maxDistance, ~(1 << 2));
		}

		// The nearest enabled collider that the ray enters within maxDistance; one it starts inside is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask){
			hitInfo = new RaycastHit();
			float length = (float)Math.Sqrt(direction.x * direction.x + direction.y * direction.y + direction.z * direction.z);
			Vector3 step = direction * (1f / length);
			foreach(Collider collider in Colliders()){
				if((layerMask & (1 << collider.gameObject.layer)) == 0){
					continue;
				}
				(Vector3 min, Vector3 max) box = collider.Box();
				float enter = float.NegativeInfinity;
				float exit = float.PositiveInfinity;
				for(int axis = 0; axis < 3; axis++){
					if(step[axis] == 0f){
						if(origin[axis] < box.min[axis] || origin[axis] > box.max[axis]){
							exit = float.NegativeInfinity;
						}
					}else{
						float a = (box.min[axis] - origin[axis]) / step[axis];
						float b = (box.max[axis] - origin[axis]) / step[axis];
						enter = Math.Max(enter, Math.Min(a, b));
						exit = Math.Min(exit, Math.Max(a, b));
					}
				}
				if(enter >= 0f && enter <= exit && enter <= maxDistance && (hitInfo.collider == null || enter < hitInfo.distance)){
					hitInfo.collider = collider;
					hitInfo.distance = enter;
					hitInfo.point = origin + step * enter;
				}
			}
			return hitInfo.collider != null;
		}

		internal static List<Collider> Colliders(){
			List<Collider> colliders = new List<Collider>();
			foreach(GameObject obj in PlayerLoop.Live()){
				foreach(Component component in obj.m_Components){
					if(component is Collider collider && collider.enabled){
						colliders.Add(collider);
					}
				}
			}
			return colliders;
		}

		internal static bool Overlap((Vector3 min, Vector3 max) a, (Vector3 min, Vector3 max) b, int axis){
			return a.min[axis] < b.max[axis] && b.min[axis] < a.max[axis];
		}

		// Pairs on different objects (not a parent and its child) that begin to overlap: triggers if either is one, else collisions.
		internal static void SendContacts(){
			List<Collider> colliders = Colliders();
			List<(Vector3 min, Vector3 max)> boxes = colliders.ConvertAll(collider => collider.Box());
			HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++){
				for(int j = i + 1; j < colliders.Count; j++){
					Collider a = colliders[i];
					Collider b = colliders[j];
					(Vector3 min, Vector3 max) boxA = boxes[i];
					(Vector3 min, Vector3 max) boxB = boxes[j];
					if(a.transform.IsChildOf(b.transform) || b.transform.IsChildOf(a.transform)
						|| !Overlap(boxA, boxB, 0) || !Overlap(boxA, boxB, 1) || !Overlap(boxA, boxB, 2)){
						continue;
					}
					touching.Add((a, b));
					if(s_Touching.Contains((a, b))){
						continue;
					}
					// Only Enter messages are sent here, and collisions need no Rigidbody; Unity
					// also sends Stay and Exit messages and needs a Rigidbody on one side of a
					// collision.
					if(a.isTrigger || b.isTrigger){
						Send(a.gameObject, "OnTriggerEnter", b);
						Send(b.gameObject, "OnTriggerEnter", a);
					}else{
						Send(a.gameObject, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
						Send(b.gameObject, "OnCollisionEnter", new Collision { gameObject = a.gameObject });
					}
				}
			}
			s_Touching = touching;
		}

		internal static void Reset(){
			s_Touching.Clear();
		}

		static void Send(GameObject obj, string message, object argument){
			foreach(Component component in obj.m_Components.ToArray()){
				PlayerLoop.Call(component, message, argument);
			}
		}
	}
}
