/*
 * Calls trigger on the inspector-assigned tracker once, when the component starts.
 */
using UnityEngine;
using Percent.Event;

public class TestEventCaller : MonoBehaviour {

    public PercentTracker tracker;

	// Use this for initialization
	void Start () {
        tracker.trigger();
	}

}
