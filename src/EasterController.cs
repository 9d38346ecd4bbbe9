/*
 * Shows the Easter title and turns off the normal title animation while the local date is inside a
 * fixed yearly window.
 */
using System;
using UnityEngine;

public class EasterController : MonoBehaviour
{

    public FinderAnim titleFinderAnim;
    public GameObject easterTitle;

    public GameObject easterPri;
    // Use this for initialization
    void Start()
    {
        bool isEaster = this.isEaster();
        titleFinderAnim.enabled = !isEaster;
        easterTitle.SetActive(isEaster);
    }

    // Update is called once per frame
    void Update()
    {

    }

    public bool isEaster()
    {
        DateTime nowTime = DateTime.Now;
        // Both bounds are midnight of the current year in local time and both are exclusive, so
        // the end day itself returns false.
        DateTime beginTime = new DateTime(nowTime.Year, 3, 27, 0, 0, 0);
        DateTime endTime = new DateTime(nowTime.Year, 4, 2, 0, 0, 0);
        return nowTime > beginTime & nowTime < endTime;
    }
}
