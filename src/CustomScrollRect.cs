/*
 * A ScrollRect whose drag handlers are overridden with empty bodies, so dragging the pointer never
 * scrolls the content; scroll-wheel input still reaches the base handler.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomScrollRect : ScrollRect
{

    public override void OnBeginDrag(PointerEventData eventData)
    {
    }

    public override void OnDrag(PointerEventData eventData)
    {

    }

    public override void OnEndDrag(PointerEventData eventData)
    {
    }

    private void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
