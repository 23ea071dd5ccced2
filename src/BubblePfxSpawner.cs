/*
 * Spawns burst effects for popped bubbles and bombs. Bubble bursts come from a pool of 25 built at
 * Start and parented to this object, and the pool grows when every entry is in use. Bomb bursts
 * are created new on each call. A colored burst also reports the pop to the quest manager and
 * plays that color's sound.
 */
using Welrinor;
using UnityEngine;
using System.Collections.Generic;

public class BubblePfxSpawner : WelrinorSingletonScene<BubblePfxSpawner>
{
	[SerializeField]
	private GameObject bubbleBurstParticle;
	[SerializeField]
	private GameObject bombBurstParticle;

	[SerializeField]
	private Color[] bubbleBurstColors;
	[SerializeField]
	private Texture[] bubbleBurstTextures;
	[SerializeField]
	private Gradient[] bubbleBurstGradient;

	private const int INITIAL_SPAWN_SIZE = 25;

	/// <summary>
	/// Pool of bubble bursts; an entry can be reused only while it is inactive.
	/// </summary>
	private List<GameObject> bubbleBurstParticleList = new List<GameObject>();

	private void Start()
	{
		for (int i = 0; i < INITIAL_SPAWN_SIZE; i++)
		{
			var newParticle = GameObject.Instantiate(bubbleBurstParticle);
			newParticle.transform.SetParent(transform, true);
			bubbleBurstParticleList.Add(newParticle);
		}
	}

	public GameObject SpawnBombParticleEffect(Vector3 spawnPosition)
	{
		// Not pooled: each bomb gets a fresh instance that the caller receives.
		var newParticle = GameObject.Instantiate(bombBurstParticle,spawnPosition, Quaternion.identity);
		newParticle.transform.SetParent(transform, true);
		newParticle.transform.position = spawnPosition;
		newParticle.SetActive(true);
		return newParticle;
	}

	public void SpawnColoredParticleEffect(int index, Vector3 spawnPosition)
	{
		// Colors are 0-based here, but the quest manager is given index + 1.
		WelrinorQuestManager.Instance.BallBursed(index + 1);
		var particle = GetBubbleBurstParticle(spawnPosition);
		// Recolors only when both a texture and a gradient exist for this color; otherwise the
		// pooled particle keeps its last look.
		if (bubbleBurstTextures[index] != null && bubbleBurstGradient[index] != null)
			particle.GetComponent<PfxBubbleBurst>().Set(bubbleBurstColors[index], bubbleBurstTextures[index], bubbleBurstGradient[index]);
		// The sound array may be shorter than the color list; colors past its end burst silently.
		if (index < WelrinorSingletonSafe<BaseManager>.Instance.ingameEffect.bubbleSound.Length)
		{
			var audioClip = WelrinorSingletonSafe<BaseManager>.Instance.ingameEffect.bubbleSound[index];
			if (audioClip != null)
				WelrinorSingletonSafe<BaseManager>.Instance.CreatePlayAudioObject(audioClip, 0.35f);
		}
	}
	
	/// <summary>
	/// Returns the first inactive pooled burst, moved and activated. If none is free it
	/// instantiates one more and adds it to the pool, so the pool only grows.
	/// </summary>
	GameObject GetBubbleBurstParticle(Vector3 spawnPosition)
	{
		foreach (var item in bubbleBurstParticleList)
		{
			if (!item.activeSelf)
			{
				item.transform.position = spawnPosition;
				item.SetActive(true);
				return item;
			}
		}

		var newParticle = GameObject.Instantiate(bubbleBurstParticle, spawnPosition, Quaternion.identity);
		newParticle.transform.SetParent(transform, true);
		newParticle.transform.position = spawnPosition;
		bubbleBurstParticleList.Add(newParticle);
		newParticle.SetActive(true);

		return newParticle;
	}

}
