// Stand-in for the Unity engine: the legacy particles (ParticleEmitter, Particle); nothing moves or is drawn. Not the engine.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Particle
	{
		public Vector3 position;
	}

	public class ParticleEmitter : Component
	{
		readonly List<Particle> live = new List<Particle>();

		// New particles start at the emitter's position.
		public void Emit(int count)
		{
			for (int i = 0; i < count; i++)
				live.Add(new Particle { position = transform.position });
		}

		// A copy: changes count once the array is set back.
		public Particle[] particles
		{
			get { return live.ToArray(); }
			set
			{
				live.Clear();
				if (value != null)
					live.AddRange(value);
			}
		}
	}
}
