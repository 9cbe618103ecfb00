/*
 * Builds a paged grid of level buttons from a template. MakeList clones the template, adds a clone
 * of the page background for each page started, and lays the clones out in tileX by tileY grids,
 * page after page, from the template's position. It then destroys both templates. Pages run along
 * x, or along y when useYDir is set, and freashPosition makes Update repeat the layout every
 * frame.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(RectTransform))]
public class LevelListMaker : MonoBehaviour
{
    public GameObject copyLevel;
    public GameObject pagebg;
    [HideInInspector]
    public Vector2 positionOffset
    {
        get {
            if (copyLevel != null)
            {
                return copyLevel.GetComponent<RectTransform>().anchoredPosition;
            }
            else
            {
                return positionOrigin;
            }
        }
        
    }
    Vector2 positionOrigin;
    public bool useYDir = false;
    public bool autoMaker = false;
    public bool freashPosition;
    public int tileX = 5;
    public int tileY = 2;
    public float tileXDistance = 10;
    public float tileYDistance = 10;
    public float pageDistance = 1280;
    public int makeNumber = 30; 
    List<GameObject> list = new List<GameObject>();

    void Awake()
    {
        if (autoMaker)
        {
            MakeList(makeNumber);
        }
    }
    public int GetPageCountPer()
    {
        return tileX * tileY;
    }
    public int GetLevelPage(int nowlevel)
    {
        // Integer division picks the zero-based page: with 10 per page, levels 1 to 10 give page 0
        // and level 11 gives page 1.
        return Mathf.CeilToInt((float)((nowlevel - 1) / GetPageCountPer()));
    }
    public List<GameObject> MakeList(int number)
    {
        positionOrigin = positionOffset;
        list.Clear();
        int count = 0;

        int page = 0;
        // The bound only caps the loop, which returns once count reaches number; a number of 0 or
        // less still yields one clone.
        for (int k = 0; k < 1000000; k++)
        {
            GameObject copy;
            copy = Instantiate(copyLevel);
            copy.transform.SetParent(copyLevel.transform.parent);
            copy.transform.localScale = copyLevel.transform.localScale;
            copy.name = copyLevel.name + "_" + count;
            list.Add(copy);
            count++;


            if (number <= count)
            {
                FreashPosition();

                Destroy(copyLevel);
                Destroy(pagebg);
                return list;

            }

            if (pagebg != null)
            {
                // With 10 per page this holds at k 0, 9, 19 and so on, giving one background per
                // page started. The return above runs first, so a full last page adds no empty
                // page after it.
                if ((k + 1) / (tileX * tileY) == page)
                {
                    GameObject pb = Instantiate(pagebg);
                    pb.transform.parent = pagebg.transform.parent;
                    pb.transform.localScale = pagebg.transform.localScale;
                    pb.name = pagebg.name + "_" + page;
                    if (useYDir)
                    {
                        pb.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, page * pageDistance);
                    }
                    else
                    {
                        pb.GetComponent<RectTransform>().anchoredPosition = new Vector2(page * pageDistance, 0);
                    }
                    pb.GetComponent<RectTransform>().SetSiblingIndex(0);
                    page++;
                }
            }

        }
        return list;
    }

    void FreashPosition()
    {
        int count = 0;
        // Fills each page row by row, left to right. With a 5 by 2 grid, distances of 10 and a
        // page distance of 1280, item 12 lands on page 1, row 0, column 2, at (1300, 0) plus the
        // offset.
        for (int page = 0; page < 1000000; page++)
        {
            for (int y = 0; y < tileY; y++)
            {
                for (int x = 0; x < tileX; x++)
                {
                    if (useYDir)
                    {
                        list[count].GetComponent<RectTransform>().anchoredPosition = new Vector2(tileXDistance * x, pageDistance * page + tileYDistance * y) + positionOffset;
                    }
                    else
                    {
                        list[count].GetComponent<RectTransform>().anchoredPosition = new Vector2(pageDistance * page + tileXDistance * x, tileYDistance * y) + positionOffset;
                    }
                    count++;
                    if (count >= list.Count)
                    {
                        return;
                    }

                  
                }
            }
        }
    }
    // Update is called once per frame
    void Update()
    {

        if (list.Count == 0)
        {
            return;
        }
        if (freashPosition)
        {
            FreashPosition();
        }



    }
}
