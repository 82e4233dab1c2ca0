/*
 * Deactivates its own GameObject whenever RemoveArrow is called on it.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{
    public void RemoveArrow()
    {
        gameObject.SetActive(false);
    }
}
