/*
 * Plays the click sound and loads the scene one index before the tutorial, which is the game scene
 * in MainMenu's order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialController : MonoBehaviour
{
    private AudioSource audioSrc;

    void Start()
    {
        audioSrc = GetComponent<AudioSource>();
    }

    public void StartGame()
    {
        PlaySound();
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex - 1);
    }

    private void PlaySound()
    {
        audioSrc.Play();
    }

}
