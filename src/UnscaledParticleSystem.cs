/*
 * Keeps a particle system animating while Time.timeScale is 0 in play mode, restarting it at zero
 * on Awake and then advancing it by unscaled time.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class UnscaledParticleSystem : MonoBehaviour
{
	private ParticleSystem ps;

	private void Awake()
	{
		ps = GetComponent<ParticleSystem>();
		if (Time.timeScale == 0f && Application.isPlaying)
		{
			ps.Simulate(0f, withChildren: true, restart: true);
		}
	}

	private void Update()
	{
		if (Time.timeScale == 0f && Application.isPlaying)
		{
			ps.Simulate(Time.unscaledDeltaTime, withChildren: true, restart: false);
		}
	}
}
