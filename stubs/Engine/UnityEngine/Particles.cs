// Stand-in for Unity's particle components: keep their settings and playing state, emit nothing.
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public float maxEmission;
	}

	// Plays for `duration` seconds of game time, or until stopped when `loop` is set (a blank effect is a one-shot).
	public class ParticleSystem : Component
	{
		public bool enableEmission = true, loop;
		public float duration = 5f;
		float mStart = -1f;

		public bool isPlaying { get { return mStart >= 0 && (loop || Time.time - mStart < duration); } }
		public void Play() { mStart = Time.time; }
		public void Stop() { mStart = -1f; }
	}
}
