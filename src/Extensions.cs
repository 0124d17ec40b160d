/*
 * Adds ParticleSystem extension helpers for emission, start colour and start size.
 */
using UnityEngine;

public static class Extensions
{
	public static void EnableEmission(this ParticleSystem particle, bool value)
	{
		// Module properties return struct handles. Writing through a local copy still changes the
		// particle system itself.
		ParticleSystem.EmissionModule emission = particle.emission;
		emission.enabled = value;
	}

	public static void SetStartColor(this ParticleSystem particle, Color color)
	{
		ParticleSystem.MainModule main = particle.main;
		main.startColor = color;
	}

	public static void SetStartSize(this ParticleSystem particle, float min, float max)
	{
		ParticleSystem.MainModule main = particle.main;
		// Two constants give a random start size between min and max for each particle.
		main.startSize = new ParticleSystem.MinMaxCurve(min, max);
	}

	public static void SetOptimizedSprite(this Renderer renderer, Sprite s)
	{
	}
}
