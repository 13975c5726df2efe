/*
 * Scatters numberOfParticles legacy particles over a sphere of the given radius. It then keeps
 * turning the object about its up axis by angle degrees, roughly once per frame, while the
 * application plays.
 */
using UnityEngine;

using System.Collections;



public class WorldParticleSystem : MonoBehaviour {

	

	 ParticleEmitter emitter;

	 Particle[] particles;

	 public float angle = 0.1f;

	 public float radius = 20;

	 public int numberOfParticles = 1000;

	

	

	void Start() {

		emitter = GetComponent<ParticleEmitter>();

		emitter.Emit(numberOfParticles);

		particles = emitter.particles;

		for (int i=0; i < particles.Length; i++) {

			particles[i].position = Random.onUnitSphere * radius;

		}

		emitter.particles = particles;

		StartCoroutine(rotateCoroutine());

	}

	

	IEnumerator rotateCoroutine() {

		while (Application.isPlaying) {

			transform.Rotate(Vector3.up, angle);

			yield return new WaitForSeconds(Time.deltaTime);

		}

	}

	

}
