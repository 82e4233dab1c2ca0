/*
 * An NPC death adds one to WinCondition's static body count. It then broadcasts KillNPC, which
 * deactivates this object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NpcMovementController : MonoBehaviour
{
    public void OnDeath(AudioClip miss)
    {
        WinCondition.IncrementBodyCount();
        this.gameObject.BroadcastMessage("KillNPC");
    }
    public void KillNPC()
    {
        this.gameObject.SetActive(false);
    }

    public void MakeMeLaugh()
    {
        OnDeath(null);
    }
}
