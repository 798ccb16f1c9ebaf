/*
 * Moves and turns an object through its Rigidbody, which Init must fetch before Move or Turn is
 * called. Move shifts the object by an offset, and Turn faces it toward a world point.
 */
using UnityEngine;

public class Mover : MonoBehaviour
{
    Rigidbody rb;

    public void Init()
    {
        rb = GetComponent<Rigidbody>();
    }

    public void Move(Vector3 movement)
    {
        rb.MovePosition(transform.position + movement);
    }

    public void Turn(Vector3 lookAt)
    {
        rb.MoveRotation(Quaternion.LookRotation(lookAt - transform.position));
    }
}
