/*
 * Lets a UI element be dragged with the pointer unless it is locked, and Slot sets that lock after
 * a correct drop. During a drag the element is faded and stops blocking raycasts, so the drop
 * target underneath it can receive the drop.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/* This script is for the drag and drop function and it serves both the crate and puzzle.
 * */
public class DragDrop : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler
{
    [SerializeField] private Canvas canvas;
    public GameObject textGameObject;
    private RectTransform rectTransform;
    private CanvasGroup canvasGroup;
    private Text text;
    public bool locked = false;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        canvasGroup = GetComponent<CanvasGroup>();
        text = textGameObject.GetComponent<Text>();    
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (locked == true)
        {
            // Clearing pointerDrag cancels this drag, so a locked element does not move.
            eventData.pointerDrag = null;
            return;
        }
        canvasGroup.alpha = .6f;
        canvasGroup.blocksRaycasts = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Dividing by the canvas scale factor turns the screen-pixel delta into canvas units, so
        // the element stays under the pointer on a scaled canvas.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        canvasGroup.alpha = 1f;
        canvasGroup.blocksRaycasts = true;
    }

    public void OnPointerDown(PointerEventData eventData)
    {

    }
}
