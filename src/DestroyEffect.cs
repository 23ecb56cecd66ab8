using UnityEngine;

public class DestroyEffect : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
		// Pressing Z, X or C removes this object on key-down.
		if (Input.GetKeyDown(KeyCode.Z) || Input.GetKeyDown(KeyCode.X) || Input.GetKeyDown(KeyCode.C)) {
            Destroy(transform.gameObject);
        }
    }
}
