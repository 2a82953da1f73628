/*
 * Moves the Scrollbar on this object to value 1, the end of its direction, and sets its handle to
 * a fixed size.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollToTop : MonoBehaviour {

	Scrollbar scrollbar;

	// Use this for initialization
	void Awake () {
		scrollbar = GetComponent<Scrollbar>();
	}

	public void repositionScrollbar()
    {
        scrollbar.value = 1;
        scrollbar.size = 0.08560523f;
    }
}
