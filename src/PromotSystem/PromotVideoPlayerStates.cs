/*
 * Switches two groups of behaviours and objects in opposite directions. When a video is available,
 * the available group is enabled and made active and the unavailable group is turned off; when it
 * is not, the reverse happens. PromotVideoPlayer calls this for each linked state object.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PromotSystem
{
    public class PromotVideoPlayerStates : MonoBehaviour {
        public List<Behaviour> availableBehaviours = new List<Behaviour>();
        public List<Behaviour> unAvailableBehaviours = new List<Behaviour>();
        public List<GameObject> availableItems = new List<GameObject>();
        public List<GameObject> unAvailableItems = new List<GameObject>();

        public void SetTargetState(bool availableState)
        {
            PromotDetailFillItem.SetEnable(availableBehaviours,availableState);
            PromotDetailFillItem.SetEnable(unAvailableBehaviours, !availableState);
            PromotDetailFillItem.SetActive(availableItems, availableState);
            PromotDetailFillItem.SetActive(unAvailableItems, !availableState);
        }
    }
}
