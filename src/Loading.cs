using UnityEngine;

public class Loading : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        // Removes the loading object five seconds after it starts.
        Destroy(gameObject, 5);
	}
}
