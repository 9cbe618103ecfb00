/*
 * Carousel of cloned items. MakeList clones a template into its parent and destroys the template,
 * and Update then eases every clone each frame by its distance from nowPage. The current item
 * moves to the top slot at full scale, its direct neighbours go to the side slots at 0.6 scale,
 * and the rest shrink to zero at noPosition. With loop, the last item stands beside the first and
 * the first beside the last, so the ends wrap around.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

public class SelectType2 : PageSelect
{
    public float moveSpeed = 100;
    public bool loop;
    public GameObject copyLevel;

    public Vector3 topPosition;
    public Vector3 sidePosition;
    public Vector3 noPosition;

    public bool freashPosition;
    public float pageDistance = 1280;
    public int makeNumber = 30;
    public List<GameObject> list = new List<GameObject>();
    void Awake()
    {

    }

    /// <summary>
    /// nowPage must be a valid index into list.
    /// </summary>
    public GameObject GetNowPage()
    {
        return list[nowPage];
    }

    public List<GameObject> MakeList(int number)
    {
        list.Clear();
        int count = 0;

        // The bound only caps the loop, which returns once count reaches number, so a number of 0
        // or less still yields one clone.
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
                return list;
            }
        }
        return list;
    }

    void FreashPosition()
    {
        for (int k = 0; k < list.Count; k++)
        {
            // Offset of this item from the current page: 0 is the current item, -1 and 1 are its
            // neighbours, and the item's x target is i times pageDistance.
            int i = k - nowPage;
            if (i == 0)
            {
                // Vector3.Lerp clamps its factor to 1, so with moveSpeed 100 any frame longer than
                // 0.01 s jumps straight to the target. Scale eases at 10 times deltaTime.
                list[k].GetComponent<RectTransform>().anchoredPosition3D = Vector3.Lerp(
               list[k].GetComponent<RectTransform>().anchoredPosition3D
                , new Vector3(i * pageDistance, topPosition.y, topPosition.z), moveSpeed * Time.deltaTime);
                //缩放
                list[k].transform.localScale = Vector3.Lerp(list[k].transform.localScale, Vector3.one, 10 * Time.deltaTime);
            }
            else if (i == 1 || i == -1)
            {
                // This case can only occur with two items; the wrap-around item is left for the
                // loop block below.
                if ((loop && nowPage == 0 && k == list.Count - 1) ||
                    (loop && nowPage == list.Count - 1 && k == 0))
                {

                }
                else
                {
                    //缩放
                    list[k].transform.localScale = Vector3.Lerp(list[k].transform.localScale, Vector3.one * 0.6f, 10 * Time.deltaTime);

                    list[k].GetComponent<RectTransform>().anchoredPosition3D = Vector3.Lerp(
                    list[k].GetComponent<RectTransform>().anchoredPosition3D
                    , new Vector3(i * pageDistance, sidePosition.y, sidePosition.z), moveSpeed * Time.deltaTime);
                }


            }
            else
            {
                // The wrap-around item is skipped here so it is not shrunk away; the loop block
                // places it beside the current item.
                if ((loop && nowPage == 0 && k == list.Count - 1) ||
                    (loop && nowPage == list.Count - 1 && k == 0))
                {
                    continue;
                }
                //缩放
                list[k].transform.localScale = Vector3.Lerp(list[k].transform.localScale, Vector3.zero, 10 * Time.deltaTime);

                list[k].GetComponent<RectTransform>().anchoredPosition3D = Vector3.Lerp(
                list[k].GetComponent<RectTransform>().anchoredPosition3D
                , noPosition, moveSpeed * Time.deltaTime);
            }


        }

        // On the first page the last item goes to the side slot at x = -pageDistance, and on the
        // last page the first item goes to x = +pageDistance.
        if (loop)
        {
            if (nowPage == 0)
            {

                list[list.Count - 1].transform.localScale = Vector3.Lerp(list[list.Count - 1].transform.localScale, Vector3.one * 0.6f, 10 * Time.deltaTime);
                list[list.Count - 1].GetComponent<RectTransform>().anchoredPosition3D = Vector3.Lerp(
              list[list.Count - 1].GetComponent<RectTransform>().anchoredPosition3D
              , new Vector3(-1 * pageDistance, sidePosition.y, sidePosition.z), moveSpeed * Time.deltaTime);

            }
            if (nowPage == list.Count - 1)
            {
                list[0].transform.localScale = Vector3.Lerp(list[0].transform.localScale, Vector3.one * 0.6f, 10 * Time.deltaTime);

                list[0].GetComponent<RectTransform>().anchoredPosition3D = Vector3.Lerp(
                   list[0].GetComponent<RectTransform>().anchoredPosition3D
                   , new Vector3(1 * pageDistance, sidePosition.y, sidePosition.z), moveSpeed * Time.deltaTime);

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
        FreashPosition();
    }
}
