/*
 * A hit broadcasts KillPlayer to this object and its children, which deactivates the player
 * object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;
public class PlayerController : MonoBehaviour
{
    public void OnPlayerHit()
    {
        this.gameObject.BroadcastMessage("KillPlayer");
    }
    public void KillPlayer()
    {
        this.gameObject.SetActive(false);
    }
}
