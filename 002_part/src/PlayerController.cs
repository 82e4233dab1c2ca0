/*
 * Moves the player Rigidbody from keyboard axes relative to the camera and, on Q, makes the
 * nearest NPC within two units laugh. Movement eases velocity toward the input direction and turns
 * the body to face it. Being hit only plays a sound and the death animation. KillPlayer
 * deactivates the object, which WinCondition reads as player one dead.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    [SerializeField]
    private Camera mainCamera;
    [SerializeField]
    private float moveSpeed = 5f;
    [SerializeField]
    private float decelerationRate = 5f;

    private Vector3 currentVelocity;
    private Collider[] npcCollidersInRange = new Collider[10];
    private int npcLayer;
    private float interactionRadius = 2f;

    private Rigidbody rb;

    void Start()
    {
        this.rb = GetComponent<Rigidbody>();
        this.npcLayer = LayerMask.NameToLayer("NPCLayer");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            TryMakeNearestNPCLaugh();
        }

        float inputX = Input.GetAxis("Horizontal");
        float inputZ = Input.GetAxis("Vertical");
        Vector3 movement = new Vector3(inputX, 0, inputZ).normalized;
        MovePlayer(movement);
    }

    private void MovePlayer(Vector3 movement)
    {
        movement = mainCamera.transform.TransformDirection(movement);
        // Flattening after the camera transform keeps movement on the ground plane; the vector is
        // not renormalized, so a tilted camera shortens forward speed.
        movement.y = 0;

        // Velocity moves toward the target by the fraction Time.deltaTime * decelerationRate each
        // frame, for example 0.016 * 5 = 8 percent at 60 fps, so starts and stops are gradual.
        currentVelocity = Vector3.Lerp(currentVelocity, movement * moveSpeed, Time.deltaTime * decelerationRate);

        rb.MovePosition(rb.position + currentVelocity * Time.deltaTime);

        if (movement != Vector3.zero)
        {
            Quaternion targetRotation = Quaternion.LookRotation(movement, Vector3.up);
            rb.MoveRotation(Quaternion.Lerp(rb.rotation, targetRotation, Time.deltaTime * 10f));
        }
    }

    public void OnPlayerHit()
    {
        GetComponent<AudioSource>().Play();
        GetComponent<Animation>().Play("DeathPlayer");
    }

    private void TryMakeNearestNPCLaugh()
    {
        var nearestNpc = FindNearestNPC();
        if (nearestNpc != null)
        {
            nearestNpc.MakeMeLaugh();
        }
    }

    public void KillPlayer()
    {
        gameObject.SetActive(false);
    }

    private NpcMovementController FindNearestNPC()
    {
        // The buffer holds ten colliders, so at most ten NPCs in range are considered; the mask
        // selects only the NPCLayer layer.
        int npcNum = Physics.OverlapSphereNonAlloc(transform.position, interactionRadius, npcCollidersInRange, 1 << npcLayer);

        NpcMovementController nearestNPC = null;
        float minSqrDistance = float.MaxValue;

        for (int i = 0; i < npcNum; i++)
        {
            // Getting references every time is better than caching in the awake per instance.
            var npcMovementController = npcCollidersInRange[i].GetComponent<NpcMovementController>();
            if (npcMovementController)
            {
                // Squared distances keep the nearest-first order without taking a square root.
                float sqrDistance = (npcMovementController.transform.position - transform.position).sqrMagnitude;
                if (sqrDistance < minSqrDistance)
                {
                    minSqrDistance = sqrDistance;
                    nearestNPC = npcMovementController;
                }
            }
        }
        
        return nearestNPC;
    }
}
