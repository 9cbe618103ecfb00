/*
 * Forwards pointer events on one rating star to its StarHandler. Entering and leaving the star
 * highlight or clear the stars up to this one, and a click on any star opens the rating page.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace WelbeVel.Rateme
{
    public class StarButton : MonoBehaviour, IPointerDownHandler, IPointerEnterHandler, IPointerExitHandler, IPointerUpHandler, IPointerClickHandler
    {

        /// <summary>
        /// Both fields are filled in by StarHandler.Start and are hidden from the inspector so they
        /// are not set by hand.
        /// </summary>
        [HideInInspector]
        public int ID;
        [HideInInspector]
        public StarHandler Handler;

        public void OnPointerClick(PointerEventData eventData)
        {
            Handler.StarClicked();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
        }

        public void OnPointerEnter(PointerEventData eventData)
        {
            Handler.HoverStar(ID);
        }

        public void OnPointerExit(PointerEventData eventData)
        {
            Handler.HoverExitStar(ID);
        }

        public void OnPointerUp(PointerEventData eventData)
        {
        }
    }
}
