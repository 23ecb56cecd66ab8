using UnityEngine;

public class TouchCollider : MonoBehaviour {
    void Start()
    {
        Debug.Log("Touch Collider Created at " + transform.position);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        //If fruit comes into this area we write its id to use later
        FirstLevelController.isTouchColliderCreated = false;
        FirstLevelController.TouchedFruitID = other.gameObject.GetInstanceID();

        Destroy(gameObject);               
    }
}
