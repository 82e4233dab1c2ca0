using TMPro;
using UnityEngine;

public class UIController : MonoBehaviour
{
    [SerializeField] private TMP_Text bodyCount;

    // Update is called once per frame
    void Update()
    {
        var counting = WinCondition.GetBodyCount(); // obteniendo el valor de 'bodyCount' en WinCondition
        // Rewritten every frame even when the count is unchanged.
        bodyCount.SetText(counting.ToString(), true);
    }
}
