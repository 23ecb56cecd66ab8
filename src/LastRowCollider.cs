/*
 * Falls from spawn at the shared fruit speed. On touching the LastRowDetector it ends the continue
 * state and requests a new reference fruit.
 */
using UnityEngine;

public class LastRowCollider : MonoBehaviour
{
    void Start()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector3(0, -FirstLevelController.Fruit_Speed, 0);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "LastRowDetector")
        {
            GameOverOps.isContinueClicked = false;
            FirstLevelController.ChangeRefFruit = true;
        }

    }
}
