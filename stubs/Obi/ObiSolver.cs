// Obi's ObiSolver (particle physics solver): plain stand-in; it keeps its particles' data and colliders, and the host raises its collisions.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Obi
{
	public class ObiSolver : MonoBehaviour
	{
		/// <summary>The contacts of one step of the solver.</summary>
		public class ObiCollisionEventArgs : EventArgs
		{
			public List<Oni.Contact> contacts = new List<Oni.Contact>();
		}

		/// <summary>A collider known to the solver.</summary>
		public class ColliderHandle
		{
			public Component owner;
			public ShapeHandle shapeHandle = new ShapeHandle();
		}

		/// <summary>The shape of a collider known to the solver.</summary>
		public class ShapeHandle
		{
			public Oni.ColliderShape shape;
		}

		public event EventHandler<ObiCollisionEventArgs> OnCollision;

		public List<ColliderHandle> colliderHandles = new List<ColliderHandle>();

		public Color[] colors = new Color[0];

		public int[] phases = new int[0];

		public Vector3[] velocities = new Vector3[0];

		/// <summary>Host: one step's contacts.</summary>
		public void RaiseCollision(ObiCollisionEventArgs contacts) => OnCollision?.Invoke(this, contacts);
	}
}
