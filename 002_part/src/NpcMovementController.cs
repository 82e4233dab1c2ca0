/*
 * Drives an NPC that wanders between randomly chosen children of the patrols object tagged
 * PatrolPoint. FixedUpdate eases the Rigidbody toward the current destination, and LateUpdate
 * faces it and picks a new point once within stoppingDistance. OnDeath plays an optional clip and
 * the Death animation; a second later KillNPC counts the body in WinCondition once and hides the
 * NPC. MakeMeLaugh reaches the same death path after a delay and also shows the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class NpcMovementController : MonoBehaviour
{
    [SerializeField]
    private GameObject patrols;
    [SerializeField]
    private GameObject dialog;
    [SerializeField]
    private float moveSpeed = 2f;
    [SerializeField]
    private float stoppingDistance = 0.1f;
    [SerializeField]
    private float rotationSpeed = 10f;

    private GameObject _destination;
    private List<GameObject> _patrolPoints = new List<GameObject>();
    private AudioSource audioSource;
    private bool alreadyCount = false;

    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        _patrolPoints = GetAllPatrolPoints();
        _destination = PickRandomPatrolPoint();
        transform.LookAt(_destination.transform);
        this.audioSource = GetComponent<AudioSource>();
    }

    /**
     * Random array index is generated and returned
     */
    private GameObject PickRandomPatrolPoint()
    {
        // Rerolls until the pick differs from the current destination; in Start the destination is
        // still null, so the first pick is accepted.
        int randomIndex = Random.Range(0, _patrolPoints.Count);

        if (_destination == _patrolPoints[randomIndex])
        {
            return PickRandomPatrolPoint();
        }

        return _patrolPoints[randomIndex];
    }

    /**
     * points are stored in array in order to get a random one
     */
    private List<GameObject> GetAllPatrolPoints()
    {
        List<GameObject> points = new List<GameObject>();

        foreach (Transform child in patrols.transform)
        {
            if (child.CompareTag("PatrolPoint"))
            {
                points.Add(child.gameObject);
            }
        }

        return points;
    }

    void FixedUpdate()
    {
        if (_destination != null)
        {
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so each step covers a fixed
            // fraction of the remaining distance: with 0.02 s and moveSpeed 2 that is 4 percent,
            // and the NPC slows as it nears the point.
            Vector3 smoothedPosition = Vector3.Lerp(transform.position, _destination.transform.position, Time.deltaTime * moveSpeed);
            rb.MovePosition(smoothedPosition);
        }
    }

    void LateUpdate()
    {
        if (_destination != null)
        {
            Vector3 direction = (_destination.transform.position - transform.position).normalized;

            if (direction != Vector3.zero)
            {
                Quaternion lookRotation = Quaternion.LookRotation(direction);
                rb.rotation = lookRotation;
            }

            if (Vector3.Distance(transform.position, _destination.transform.position) <= stoppingDistance)
            {
                _destination = PickRandomPatrolPoint();
            }
        }
    }

    public void OnDeath(AudioClip miss)
    {
        if (miss != null)
        {
            audioSource.clip = miss;
            audioSource.Play();
        }
        GetComponent<Animation>().Play("Death");
        Invoke("KillNPC", 1f);
    }

    public void KillNPC()
    {
        if (!alreadyCount)
        {
            // Keeps the same NPC from being counted twice, for example when it is shot after a
            // laugh has already started its death.
            alreadyCount = true;
            WinCondition.IncrementBodyCount();
        }
        gameObject.SetActive(false);
    }

    public void MakeMeLaugh() {
        Invoke("ReproduceLaugh", 1.5f);
    }

    private void ReproduceLaugh()
    {
        if (audioSource != null && audioSource.clip != null)
        {
            audioSource.Play();
            Debug.Log("audio source playing");
        }
        this.dialog.SetActive(true);
        // Passing null keeps the existing clip on the AudioSource instead of swapping in a miss
        // clip.
        this.OnDeath(null);
        Debug.Log("Me muero! pero de risa");
    }
}
