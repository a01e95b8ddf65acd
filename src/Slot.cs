/*
 * Acts as a drop target that snaps any dropped element onto itself and checks it by comparing the
 * element's child text with this slot's own label text. A match locks the element, colours it
 * green and adds one to the static count that Manager reads. A mismatch colours it grey and leaves
 * it draggable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/* The purpose of the script is to track the correct drop zone and differentiate between correct and wrong answer. */
public class Slot : MonoBehaviour, IDropHandler
{
    public GameObject textGameObject;
    private Text text;
    /// <summary>
    /// Static, so every Slot adds to one shared count.
    /// </summary>
    public static int increment = 0;

    public DragDrop dd;
    public static int nextScene = 1;

    // This is the goal for each scene.
    public int goal = 2;

    private void Awake()
    {
        text = textGameObject.GetComponent<Text>();
    }

    public void OnDrop(PointerEventData eventData)
    {
        
        if (eventData.pointerDrag != null)
        {
            // The element snaps before the check, so wrong answers also land on the slot.
            eventData.pointerDrag.GetComponent<RectTransform>().anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
            if (eventData.pointerDrag.GetComponentInChildren<Text>().text == text.text)
            {
                dd = eventData.pointerDrag.GetComponent<DragDrop>();
                // Locking blocks any further drag, so the same element cannot be dropped and
                // counted again.
                dd.locked = true;
                eventData.pointerDrag.GetComponent<Image>().color = new Color32(0, 255, 0, 255);
                increment += 1;
                Debug.Log(increment);
            }
            else
            {
                eventData.pointerDrag.GetComponent<Image>().color = new Color32(144, 149, 144, 255);
                if(increment < 0)
                {
                    increment = 0;
                }
            }
        }
        
    }
}
