/*
 * Bomb dropped by the plane: touching a cell makes the plane apply its blast, then the bomb parks
 * itself idle off the field.
 */
using UnityEngine;

public class BombController : MonoBehaviour {

    [SerializeField]
    private PlaneController plane;

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "cell")
        {
            plane.damage();
            // Parking far away with gravity off keeps it still until PlaneController.atack moves
            // it back and turns gravity on again.
            gameObject.transform.position = new Vector3(100.0f, 100.0f, 100.0f);
            rigidbody.useGravity = false;
        }
    }
}
