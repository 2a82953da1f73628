/*
 * Returns a pooled object to its pool once it has been active longer than DisableTime seconds, by
 * moving it under the pool and deactivating it.
 */
using UnityEngine;
using EZObjectPools;


[AddComponentMenu("EZ Object Pools/Pooled Objects/Timed Disable")]
public class TimedDisable : PooledObject
{
	private float timer;
	public float DisableTime;
	
	void OnEnable()
	{
		// The timer restarts each time the pool reactivates the object.
		timer = 0f;
	}
	
	void Update()
	{
		timer += Time.deltaTime;
		if (timer > DisableTime)
		{
            transform.parent = ParentPool.transform;
            gameObject.SetActive(false);
		}
	}
}
