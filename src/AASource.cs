using System;
using UnityEngine;

[Serializable]
public class AASource : MonoBehaviour
{
	public GameObject roundDetonationBlast;
	public float intensity = 5;
	private float accuracy;
	public GameObject target;
	public int yCutoff;
	public float accuracyMultiplier;
	public float baseValue;
	public float maxRange;

	private float nextRoundToLand;
	private Vector3 roundDetonationPoint;
	private float startIntensity;
	private float distanceToTarget;

	public virtual void Start()
	{
		nextRoundToLand = Time.time;
		startIntensity = intensity;
	}

	public virtual void Update()
	{
		
		distanceToTarget = Vector3.Distance(transform.position, target.transform.position);
		// A round lands at most once per slot and only while the target is within maxRange; a slot
		// out of range is used up, so a target coming back in range draws no burst.
		if(Time.time  > nextRoundToLand) 
		{
			// intensity is the gap in seconds between rounds, so larger values mean fewer
			// rounds.
			nextRoundToLand += intensity;
			
			if (distanceToTarget < maxRange)
			{
				
				float xError = UnityEngine.Random.Range(-accuracy, accuracy);
				float zError = UnityEngine.Random.Range(-accuracy, accuracy);
				float yError = UnityEngine.Random.Range(-accuracy, accuracy);
				roundDetonationPoint = target.transform.position + new Vector3(xError,yError,zError);
				
				// Rounds whose height is at or below yCutoff are not spawned but still use up
				// their slot.
				if (target.transform.position.y + yError > yCutoff)
					Instantiate(roundDetonationBlast, roundDetonationPoint, transform.rotation);
			}
		}
		// Spread grows with distance. For example, base 2 and multiplier 0.01 at 300 units give
		// ±5. It takes effect from the next round.
		accuracy = baseValue + (accuracyMultiplier * distanceToTarget);
	}
}
