/*
 * Holds the current page index and the page count shared by subclasses.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PageSelect : MonoBehaviour
{
    public int nowPage;
    public int maxPage = 5;
}
