using UnityEngine;

/// <summary>
/// Repeats a short section of the track until the milestone reaches 5.
/// </summary>
public class MusicController : MonoBehaviour
{
    public AudioSource audioSource;

    // Start Time y End Time from music 
    private float loopStartTime = 116f; // second 1:56
    private float loopEndTime = 119.68f; // second 1:59.68

    void Update()
    {
        ManageMusicLoop();
    }

    private void ManageMusicLoop()
    {
        if (WinCondition.milestone >= 5) // Detener el loop si alcanza cierto valor en hitos
            return;

        // Checked per frame, so playback may slightly overrun loopEndTime before jumping back.
        if (audioSource.time >= loopEndTime)
        {
            audioSource.time = loopStartTime;  // Set back to star time
            Debug.Log("Reiniciando bucle de música.");
        }
    }
}
