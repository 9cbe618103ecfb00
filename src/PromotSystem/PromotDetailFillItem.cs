/*
 * Both methods walk the list, skip null entries and write the flag only on items whose current
 * state differs. A null list does nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PromotSystem
{
    /// <summary>
    /// Switches groups of promo detail items on or off; null entries are skipped.
    /// </summary>
    public static class PromotDetailFillItem
    {
        public static void SetEnable(List<Behaviour> items, bool flag)
        {
            for (int i = 0; items != null && i < items.Count; i++)
            {
                if (items[i] != null && items[i].enabled != flag)
                {
                    items[i].enabled = flag;
                }
            }
        }

        public static void SetActive(List<GameObject> items, bool flag)
        {
            for (int i = 0; items != null && i < items.Count; i++)
            {
                // activeSelf is compared rather than activeInHierarchy, so a child under an
                // inactive parent is still set by its own flag.
                if (items[i] != null && items[i].activeSelf != flag)
                {
                    items[i].SetActive(flag);
                }
            }
        }
    }
}
