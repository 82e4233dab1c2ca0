/*
 * Only exposes a public AudioSource field and has no behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicController : MonoBehaviour
{
    public AudioSource audioSource;
}
