/*
 * Drops shells around this object: every intensity seconds, a blast prefab is spawned at a random
 * offset of up to accuracy on each axis.
 */
using System;
using UnityEngine;

[Serializable]
public class ArtilleryTarget : MonoBehaviour
{
	public GameObject roundDetonationBlast;
	public float intensity;
	public float accuracy;
	public bool flat;
	private float nextRoundToLand;
	private Vector3 roundDetonationPoint;
	private float startIntensity;

	public ArtilleryTarget()
	{
		this.intensity = 5.0f;
		this.flat = true;
	}

	public virtual void Start()
	{
		this.nextRoundToLand = Time.time;
		this.startIntensity = this.intensity;
	}

	public virtual void Update()
	{
		if (Time.time > this.nextRoundToLand)
		{
			// The schedule advances from the last planned time, not from now, so after a long
			// stall one round lands per frame until it catches up.
			this.nextRoundToLand += this.intensity;
			float xError = UnityEngine.Random.Range(-this.accuracy, this.accuracy);
			float zError = UnityEngine.Random.Range(-this.accuracy, this.accuracy);
			float yError;
			if (!this.flat)
			{
				yError = UnityEngine.Random.Range(-this.accuracy, this.accuracy);
			}
			else
			{
				// With flat set, every blast stays at the target's height.
				yError = 0f;
			}
			this.roundDetonationPoint = this.transform.position + new Vector3(xError, yError, zError);
			UnityEngine.Object.Instantiate(this.roundDetonationBlast, this.roundDetonationPoint, this.transform.rotation);
		}
	}

	public virtual void ChangeIntensity(float newIntensity)
	{
		if (newIntensity > 0f)
		{
			// The interval scales from the starting one: 5 s with newIntensity 2 gives 2.5 s. Zero
			// or less gives 10000 s, which in effect stops fire after the round already scheduled.
			this.intensity = this.startIntensity / newIntensity;
		}
		else
		{
			this.intensity = 10000f;
		}
	}
}
