using System.Collections;
using UnityEngine;

public partial class Arrow
{
    /// <summary>
    /// Lets the detached arrow fall under gravity for one second, then hides it.
    /// </summary>
    private IEnumerator PhysicsController()
    {
        Vector3 velocity = Vector3.zero;
        for (float elapsed = 0f; elapsed < 1f; elapsed += Time.deltaTime)
        {
            velocity += Physics.gravity * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
            yield return null;
        }
        gameObject.SetActive(false);
    }
}
