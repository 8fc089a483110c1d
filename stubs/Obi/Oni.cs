// Obi's Oni (the native solver's types): plain stand-in for the contact and collider shape data the code reads.
using UnityEngine;

namespace Obi
{
	public static class Oni
	{
		public struct Contact
		{
			public float distance;
			public int other;
			public int bodyA;
			public int bodyB;
			public Vector3 pointA;
			public Vector3 pointB;
			public Vector3 normal;
		}

		public struct ColliderShape
		{
			public enum ShapeType
			{
				Sphere,
				Box,
				Capsule,
				Heightmap,
				TriangleMesh,
				EdgeMesh,
				SignedDistanceField,
				SDF = SignedDistanceField
			}

			public ShapeType type;
		}
	}
}
