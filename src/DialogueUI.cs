using UnityEngine;
using TMPro;

/* Add dialogue to the UI */
public class DialogueUI : MonoBehaviour
{
    /// <summary>
    /// Never read or written yet; Start is empty.
    /// </summary>
    [SerializeField] private TMP_Text textlabel;

    void Start()
    {
        
    }
}
