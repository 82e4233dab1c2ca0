/*
 * Detaches the arrow from its parent, then starts its physics coroutine.
 */
using UnityEngine;

public partial class Arrow : MonoBehaviour
{
    public void RemoveArrow()
    {
        transform.parent = null;
        StartCoroutine(PhysicsController());
    }
}
