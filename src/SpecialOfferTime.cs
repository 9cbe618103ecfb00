/*
 * Runs a repeating timed offer whose state is kept in PlayerPrefs, so it carries over between
 * launches. A flag picks the phase. At 0 the offer stays hidden and counts down to lastRemainTime;
 * at zero the flag becomes 1 and both deadlines are reset from the current time. At 1 the offer is
 * shown with a countdown to futureTime_30min; at zero the flag goes back to 0. With the defaults
 * the offer first appears an hour after first launch, stays for 30 minutes, then hides for an
 * hour.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class SpecialOfferTime : MonoBehaviour {
    private double _lastRemainTime = 0;
    private double futureTime_24Hour;
    public Text remainTime;
    public Text remainTime2;
    public Text remainShowTime;
    public GameObject special;
    public  float waitTime = 60 * 60f;   
    public  float showTime = 30 * 60f;
    private String lastRemainTime = "lastRemainTime";
    private String futureTime_30min = "futureTime_30min";
    private string SpecialOfferShowFlag = "SpecialOfferShowFlag";
    void Start() {
        special.GetComponent<UITween>().SetHide();
        hideSpecialOffer();
        // Runs only on the first launch, setting the flag and both deadlines; later launches reuse
        // the saved values.
        if (PlayerPrefs.GetInt("fristStart_SpecialOffer", 0) == 0) {
            PlayerPrefs.SetInt("fristStart_SpecialOffer", 1);
            PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
            // Times are seconds since DateTime.MinValue, so they run on across a change of year.
            // They are stored as strings and parsed back with double.Parse.
            PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + waitTime).ToString());
            PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
        }
        _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));

    }
    void Update() {
        if (CanUpdateTime()) {
            hideSpecialOffer();
            var time = (float)(_lastRemainTime - ((DateTime.Now - DateTime.MinValue).TotalSeconds));
            if (remainShowTime != null) {
                SetTime((remainShowTime), time);
            }
            // If the deadline passed while the app was closed, the first frame starts a show
            // period from now. The next wait deadline is now plus showTime plus waitTime, so once
            // the 30-minute show ends the wait again lasts waitTime.
            if (time <= 0) {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 1);
                PlayerPrefs.SetString(lastRemainTime, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime + waitTime).ToString());
                _lastRemainTime = double.Parse(PlayerPrefs.GetString(lastRemainTime));
                PlayerPrefs.SetString(futureTime_30min, ((DateTime.Now - DateTime.MinValue).TotalSeconds + showTime).ToString());
            }

        }
        else {
            showSpecialOffer();
            var temp = (float)(double.Parse(PlayerPrefs.GetString(futureTime_30min)) - ((DateTime.Now - DateTime.MinValue).TotalSeconds));
            SetTime(remainTime, temp);
            SetTime(remainTime2, temp);
            if (temp <= 0) {
                PlayerPrefs.SetInt(SpecialOfferShowFlag, 0);
                hideSpecialOffer();
            }

        }

    }


    public void OnShow() {
        UITween.ShowTween(special.GetComponent<UITween>().tweenName);
    }
    public void OnClose() {
        UITween.HideTween(special.GetComponent<UITween>().tweenName);
    }
    public bool CanUpdateTime() {
        if (PlayerPrefs.GetInt(SpecialOfferShowFlag) == 1) {
            return false;
        }
        else {
            return true;
        }
    }

    public void showSpecialOffer() {
        if (this.transform.localScale != Vector3.one) {
            this.transform.localScale = Vector3.one;
        }
    }

    public void hideSpecialOffer() {
        // Scale zero hides the offer but leaves this object active, so Update keeps running.
        // OnClose fires only when the scale changes, not on every hidden frame.
        if (this.transform.localScale != Vector3.zero) {
            this.transform.localScale = Vector3.zero;
            OnClose();
        }
    }
    // 设置剩余时间文本
    public void SetTime(Text text, float time) {
        // Under an hour the text reads mm:ss, so 125.7 seconds gives 02:05. Longer times read
        // hh:mm:ss, so 5400 gives 01:30:00.
        if (time < 60 * 60) {
            var min = (int)(time / 60);
            var sec = (int)(time - min * 60);
            text.text = min.ToString("00") + ":" + sec.ToString("00");
        }
        else {
            TimeSpan tm = TimeSpan.FromSeconds(time);
            text.text = string.Format("{0:D2}:{1:D2}:{2:D2}", tm.Hours, tm.Minutes, tm.Seconds);
        }

    }

}
