// Stand-in for the Unity engine: ParticleSystem with its main and emission modules, kept as data; no particles are simulated.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		public struct MinMaxCurve
		{
			public float constantMin;
			public float constantMax;

			public MinMaxCurve(float constant) { constantMin = constant; constantMax = constant; }
			public MinMaxCurve(float min, float max) { constantMin = min; constantMax = max; }

			public float constant { get { return constantMax; } set { constantMin = value; constantMax = value; } }

			public static implicit operator MinMaxCurve(float constant) { return new MinMaxCurve(constant); }
		}

		public struct MinMaxGradient
		{
			public Color colorMin;
			public Color colorMax;

			public MinMaxGradient(Color color) { colorMin = color; colorMax = color; }
			public MinMaxGradient(Color min, Color max) { colorMin = min; colorMax = max; }

			public Color color { get { return colorMax; } set { colorMin = value; colorMax = value; } }

			public static implicit operator MinMaxGradient(Color color) { return new MinMaxGradient(color); }
		}

		// Modules are views on their system, as in Unity: a copy of the struct still writes to the system.
		public struct MainModule
		{
			readonly ParticleSystem m_System;
			internal MainModule(ParticleSystem system) { m_System = system; }

			public MinMaxGradient startColor { get { return m_System.m_StartColor; } set { m_System.m_StartColor = value; } }
			public MinMaxCurve startSize { get { return m_System.m_StartSize; } set { m_System.m_StartSize = value; } }
			public float duration { get { return m_System.m_Duration; } set { m_System.m_Duration = value; } }
			public bool loop { get { return m_System.m_Loop; } set { m_System.m_Loop = value; } }
		}

		public struct EmissionModule
		{
			readonly ParticleSystem m_System;
			internal EmissionModule(ParticleSystem system) { m_System = system; }

			public bool enabled { get { return m_System.m_EmissionEnabled; } set { m_System.m_EmissionEnabled = value; } }
		}

		MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);
		MinMaxCurve m_StartSize = new MinMaxCurve(1f);
		float m_Duration = 5f;
		bool m_Loop = true;
		bool m_EmissionEnabled = true;
		bool m_Playing;
		float m_PlayStart;

		public MainModule main { get { return new MainModule(this); } }
		public EmissionModule emission { get { return new EmissionModule(this); } }

		public Color startColor { get { return m_StartColor.color; } set { m_StartColor = new MinMaxGradient(value); } }

		// A system that does not loop stops playing once its duration has passed (simulated time).
		public bool isPlaying
		{
			get
			{
				if (m_Playing && !m_Loop && Time.time - m_PlayStart >= m_Duration) m_Playing = false;
				return m_Playing;
			}
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (var ps in Systems(withChildren)) { ps.m_Playing = true; ps.m_PlayStart = Time.time; }
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (var ps in Systems(withChildren)) ps.m_Playing = false;
		}

		public void Emit(int count) { }

		ParticleSystem[] Systems(bool withChildren)
		{
			return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this };
		}
	}
}
