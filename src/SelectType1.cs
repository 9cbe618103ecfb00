/*
 * Swipe paging for a RectTransform along x or y. While dragging, the content follows the pointer
 * and nowPage tracks the page nearest its offset. Ending a drag may step one page on a quick
 * flick. When not dragging, Update eases the content to nowPage's slot. Page 0 sits at the
 * starting position, and each later page lies a further pageDistance in the negative direction.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectType1 : PageSelect, IPointerUpHandler, IPointerDownHandler, IDragHandler, IEndDragHandler
{
    public float moveScale = 3;
    public float moveSpeed = 5;
    public float movePageByDragSpeed = 50;
    public bool draging = false;
    public RectTransform rectTransfrom;

    public bool moveX = true;
    public bool moveY = false;
    public bool fixLimit;
    public float pageDistance = 1280;
    Vector2 vec = Vector2.zero;

    public void SetMoveToPosition(Vector2 pos)
    {
        rectTransfrom.anchoredPosition = new Vector2(pos.x, rectTransfrom.anchoredPosition.y);
    }
    // Use this for initialization
    void Awake()
    {
        // Scales pointer deltas to an 800-pixel-wide reference so a drag moves the content the
        // same distance on any screen width; for example, a 1600 px wide screen gives 0.5.
        screenScale = 800.0f / Screen.width;
        // Rest position of page 0; every page target and limit is measured from it.
        oldAnchoredPosition = rectTransfrom.anchoredPosition;

    }
    public void OnPointerUp(PointerEventData eventData)
    {

    }

    Vector2 oldPosition;
    Vector2 oldAnchoredPosition;
    int oldPage;
    public void OnPointerDown(PointerEventData eventData)
    {
        // Lets OnEndDrag tell whether the drag itself already changed the page.
        oldPage = nowPage;

    }

    public void OnEndDrag(PointerEventData eventData)
    {
        draging = false;
        // A drag that moved the content far enough to change the page keeps that page. Only
        // otherwise can the last frame's delta flick one page, with rightward or upward flicks
        // going back a page.
        if (nowPage != oldPage)
        {
            return;
        }
        if (moveX)
        {
            if (vec.x > movePageByDragSpeed)
            {
                nowPage--;
            }
            if (vec.x < -movePageByDragSpeed)
            {
                nowPage++;
            }
        }

        if (moveY)
        {
            if (vec.y > movePageByDragSpeed)
            {
                nowPage--;
            }
            if (vec.y < -movePageByDragSpeed)
            {
                nowPage++;
            }
        }


        if (nowPage < 0)
        {
            nowPage = 0;
        }
        if (nowPage > maxPage - 1)
        {
            nowPage = maxPage - 1;
        }
    }
    float screenScale;
    public void OnDrag(PointerEventData eventData)
    {
        // This local hides the field vec. The page nearest the offset: at -1900 with pageDistance
        // 1280, -1900/1280 rounds to -1, giving page 1, which is then clamped to 0..maxPage-1.
        Vector2 vec = rectTransfrom.anchoredPosition - oldAnchoredPosition;
        if (moveX)
        {
            nowPage = -Mathf.RoundToInt(vec.x / pageDistance);
        }
        if (moveY)
        {
            nowPage = -Mathf.RoundToInt(vec.y / pageDistance);
        }



        if (nowPage < 0)
        {
            nowPage = 0;
        }
        if (nowPage > maxPage - 1)
        {
            nowPage = maxPage - 1;

        }
        // Movement is the pointer delta times moveScale and screenScale, limited to the enabled
        // axes.
        vec = eventData.delta * moveScale * screenScale;
        if (!moveX)
        {
            vec.x = 0;
        }
        if (!moveY)
        {
            vec.y = 0;
        }
        rectTransfrom.anchoredPosition = rectTransfrom.anchoredPosition + vec;

        // Keeps the content between the first page's position and the last page's position.
        if (fixLimit)
        {
            if (moveX)
            {
                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x < -(maxPage - 1) * pageDistance)
                {
                    vec = rectTransfrom.anchoredPosition;
                    vec.x = -((maxPage - 1) * pageDistance) + oldAnchoredPosition.x;
                    rectTransfrom.anchoredPosition = vec;
                }
                if (rectTransfrom.anchoredPosition.x - oldAnchoredPosition.x > 0)
                {
                    vec = rectTransfrom.anchoredPosition;
                    vec.x = 0 + oldAnchoredPosition.x;
                    rectTransfrom.anchoredPosition = vec;
                }
            }
            if (moveY)
            {
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y < -(maxPage - 1) * pageDistance)
                {
                    vec = rectTransfrom.anchoredPosition;
                    vec.y = -((maxPage - 1) * pageDistance) + oldAnchoredPosition.y;
                    rectTransfrom.anchoredPosition = vec;
                }
                if (rectTransfrom.anchoredPosition.y - oldAnchoredPosition.y > 0)
                {
                    vec = rectTransfrom.anchoredPosition;
                    vec.y = 0 + oldAnchoredPosition.y;
                    rectTransfrom.anchoredPosition = vec;
                }
            }
        }

        draging = eventData.dragging;
        // Stores the raw, unscaled delta for the flick test in OnEndDrag.
        this.vec = eventData.delta;
    }
    void Update()
    {
        if (!draging)
        {
            if (moveX)
            {
                // Covers a fixed fraction of the remaining distance each frame: moveSpeed 5 at 60
                // fps gives about 0.08, so the motion slows as the content nears its slot. The
                // target also resets the other axis to its starting value.
                rectTransfrom.anchoredPosition = Vector2.Lerp(
               rectTransfrom.anchoredPosition,
                new Vector2(-((float)nowPage) * pageDistance + oldAnchoredPosition.x, oldAnchoredPosition.y), moveSpeed * Time.deltaTime);

            }
            if (moveY)
            {
                rectTransfrom.anchoredPosition = Vector2.Lerp(
               rectTransfrom.anchoredPosition,
                new Vector2(oldAnchoredPosition.x, -((float)nowPage) * pageDistance + oldAnchoredPosition.y), moveSpeed * Time.deltaTime);

            }
        }
        else
        {

        }
    }
}
