/*
 * Holds references to a win condition, a shot sound, a scope cursor texture and the miss text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;


public class ScopeScript : MonoBehaviour
{
    public WinCondition winCondition;


    public AudioSource shoot;
    public Texture2D cursorScope;

    public TextMeshProUGUI missTextMeshPro;
}
