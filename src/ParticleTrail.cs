using UnityEngine;

/// <summary>
/// The ball's trail: the floating and gravity scripts broadcast turnOnParticles and
/// turnOffParticles to the ball, and this starts and stops the emitters under it.
/// </summary>
[System.Serializable]
public class ParticleTrail : MonoBehaviour
{
	public virtual void turnOnParticles()
	{
		SetEmit(true);
	}

	public virtual void turnOffParticles()
	{
		SetEmit(false);
	}

	private void SetEmit(bool emit)
	{
		foreach (ParticleEmitter emitter in GetComponentsInChildren(typeof(ParticleEmitter)))
			emitter.emit = emit;
	}
}
