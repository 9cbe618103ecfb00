/*
 * Runs a bus boarding mission: Start drops a few random passengers, ParkOK takes the stop's
 * BusRoadInfo path and sends the rest walking one every two seconds, and once all are inactive the
 * mission closes the door UI, posts BusPeopleGoInOver and destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;
public class BusParkMission : MonoBehaviour {

    public List<DancePeople> list;
    public BusRoadInfo info;
    int nowindex;
    bool detect;
	// Use this for initialization
	void Start () {
        // Integer Random.Range excludes its upper bound, so 3 or 4 passengers are removed.
        int removeCount=Random.Range(3,5);
        for (int i = 0; i < removeCount; i++) {
            int index = Random.Range(0, list.Count);
            Destroy(list[index].gameObject);
            list.RemoveAt(index);
        }
        Invoke("Init", 0.1f);
	}

    void Init() {
        NotificationCenter.DefaultCenter.PostNotification(this,"GoodAdd");
    }
    void ParkOK(GameObject obj) {
        detect = true;
        info = obj.GetComponent<BusRoadInfo>();
        list[nowindex].WalkToTarget(info.list);
        UITween.ShowTween("OpenBusDoor");
        Invoke("NextPeople", 2);
        // Scaling to zero hides the object while Update keeps checking the passengers.
        transform.localScale = Vector3.zero;
    }
    void NextPeople() {
        nowindex++;
        if (nowindex < list.Count) {
            list[nowindex].WalkToTarget( info.list);
            Invoke("NextPeople", 2);
        }
    }
	// Update is called once per frame
	void Update () {
        if (!detect) {
            return;
        }
	    // Any passenger still active ends the check for this frame.
	    foreach(var a in list){
            if (a.gameObject.activeSelf) {
                return;
            }
        }
        Destroy(gameObject);
        UITween.HideTween("OpenBusDoor");
        NotificationCenter.DefaultCenter.PostNotification(this, "BusPeopleGoInOver");
       
	}
}
