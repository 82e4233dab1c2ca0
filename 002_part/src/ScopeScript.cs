using TMPro;
using UnityEngine;

public class ScopeScript : MonoBehaviour
{
    public WinCondition winCondition;
    public AudioSource shoot;
    public Texture2D cursorScope;
    public TextMeshProUGUI missTextMeshPro;

    void Start()
    {
        // Centre hotspot so the click lands where the crosshair middle is drawn.
        Vector2 hotspot = new Vector2(cursorScope.width / 2, cursorScope.height / 2);
        Cursor.SetCursor(cursorScope, hotspot, CursorMode.ForceSoftware);

        if (missTextMeshPro != null)
        {
            missTextMeshPro.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Detectar clic del mouse
        if (Input.GetMouseButtonDown(0))
        {
            CheckRaycastHit();
        }
    }

    void CheckRaycastHit()
    {
        // Crear un rayo desde la cámara principal hacia la posición del cursor del mouse
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        // Every layer except InvisibleWall, so shots pass through invisible barriers.
        int layerMask = ~(1 << LayerMask.NameToLayer("InvisibleWall"));
        // Si el rayo impacta con un objeto, procesar el objeto impactado
        if (Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask))
        {
            HandleHitObject(hit.collider.gameObject);
        }
    }

    void HandleHitObject(GameObject hitObject)
    {
        // NPC check comes first, so an object carrying both is treated as an NPC.
        if (IsNPC(hitObject))
        {
            HandleNPC(hitObject);
        }
        else if (IsPlayerOne(hitObject))
        {
            // Player one is matched by name, so another object with the same name also counts as a
            // hit.
            HandlePlayerOne(hitObject);
        }
        else
        {
            ShowMissText();
            // The shot sound plays only on a miss; hits use the NPC or player audio.
            shoot.Play();
        }
    }

    bool IsNPC(GameObject obj)
    {
        return obj.GetComponent<NpcMovementController>() != null;
    }

    void HandleNPC(GameObject npcObject)
    {
        // Obtener el clip de audio de miss
        AudioClip missAudioClip = Resources.Load<AudioClip>("miss_current");

        // Desactivar el objeto con todas sus animaciones en el NPC y disparar el sonido 'miss'
        npcObject.GetComponent<NpcMovementController>().OnDeath(missAudioClip);

        Debug.Log("NPC golpeado!");
    }

    bool IsPlayerOne(GameObject obj)
    {
        // Name is copied from the playerOne reference in WinCondition.Start.
        return obj.name == winCondition.gameObjectNamePlayerOne;
    }

    void HandlePlayerOne(GameObject playerObject)
    {
        // Desactivar el objeto con todas sus animaciones en playerOne
        PlayerController playerController = playerObject.GetComponent<PlayerController>();

        // Only the hit sound and animation play here; the player object is deactivated elsewhere,
        // which ends the game.
        if (playerController != null)
        {
            playerController.OnPlayerHit(); // Llama a un método en el controlador del jugador
            Debug.Log("Jugador uno golpeado!");
        }
    }

    void ShowMissText()
    {
        // Cancelling the pending hide restarts the one-second timer on rapid misses.
        CancelInvoke("HideMissText"); // Garatizar que un solo palabra se active a la vez

        // Mostrar el texto "Miss" en la posición del cursor
        missTextMeshPro.transform.position = Input.mousePosition;
        missTextMeshPro.gameObject.SetActive(true);

        // Ocultar el texto después de un tiempo
        Invoke("HideMissText", 1f);
    }

    void HideMissText()
    {
        // Ocultar el texto de TextMeshPro
        missTextMeshPro.gameObject.SetActive(false);
    }
}
