/*
 * Feeds the particle emitter on this object with its parent's mesh and staggers particle
 * lifetimes, in edit mode as well as play mode; each Update first syncs the mesh, then scatters
 * particle energies.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
[ExecuteInEditMode]
[RequireComponent(typeof(MeshFilter))]
public class ParticleVegetation : MonoBehaviour
{
	public bool refresh;

	public ParticleVegetation() {}

	public virtual void Update()
	{
		UpdateMesh();
		RandomizeUV();
	}

	public virtual void OnEnable()
	{
		// The components are added by type name, so the emitter that UpdateMesh and RandomizeUV
		// use exists once this component is enabled.
		if(!GetComponent("MeshParticleEmitter")) gameObject.AddComponent("MeshParticleEmitter");
		if(!GetComponent("ParticleRenderer")) gameObject.AddComponent("ParticleRenderer");
	}

	public virtual void OnDisable() {}

	public virtual void RandomizeUV()
	{
		Particle[] particles = gameObject.particleEmitter.particles;
		// Equal energies in the first two particles are taken to mean that the particles were
		// spawned together. Each energy is then drawn between 0.001 and its own startEnergy, so
		// the particles expire at staggered times rather than all at once.
		if(particles.Length > 1 && particles[0].energy == particles[1].energy)
		{
			int i = 0;
			Particle[] particleArray = particles;
			for(int particleArrayLength = particleArray.Length; i < particleArrayLength; i++)
			{
				particleArray[i].energy = UnityEngine.Random.Range(0.001f, particleArray[i].startEnergy);
			}
			gameObject.particleEmitter.particles = particles;
		}
	}

	public virtual void UpdateMesh()
	{
		Mesh mesh1 = (gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
		// This needs a parent that has a MeshFilter. Clearing the particles after the swap lets
		// the emitter respawn them on the new mesh, and refresh forces one resync before it is
		// reset.
		Mesh mesh2 = (transform.parent.gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh;
		if(mesh1 != mesh2 || refresh)
		{
			refresh = false;
			(gameObject.GetComponent(typeof(MeshFilter)) as MeshFilter).sharedMesh = mesh2;
			((ParticleEmitter) gameObject.GetComponent(typeof(ParticleEmitter))).ClearParticles();
		}
	}

	public virtual void Main() {}
}
