// Stand-in for the Unity engine: ParticleSystem with its main and emission modules, kept as data; no particles are simulated.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public MinMaxCurve(float constant) { }
			public MinMaxCurve(float min, float max) { }
		}

		public struct MinMaxGradient
		{
			public Color colorMax;

			public MinMaxGradient(Color color) { colorMax = color; }

			public Color color { get { return colorMax; } set { colorMax = value; } }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}

		// Modules are views on their system, as in Unity: a copy of the struct still writes to the system.
		public struct MainModule
		{
			readonly ParticleSystem m_System;
			internal MainModule(ParticleSystem system) { m_System = system; }

			public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
			public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem m_System;
			internal EmissionModule(ParticleSystem system) { m_System = system; }

			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
		}

		MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
		MinMaxCurve m_StartSize = new MinMaxCurve(1f);
		bool m_EmissionEnabled = true;

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public Color startColor { get { return m_StartColor.color; } set { m_StartColor = new MinMaxGradient(value); } }
	}
}
