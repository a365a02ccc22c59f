using UnityEngine;

namespace DigitalRuby.PyroParticles {
	// Callback raised when a fire projectile collides.
	public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);

	public interface ICollisionHandler {
		void HandleCollision(GameObject obj, Collision c);
	}

	// Callback raised when a meteor of a swarm collides.
	public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);

	[System.Serializable]
	public struct RangeOfFloats {
		public float Minimum;
		public float Maximum;
	}

	[System.Serializable]
	public struct RangeOfIntegers {
		public int Minimum;
		public int Maximum;
	}
}
