/*
 * Grants a daily comeback bonus at most once per calendar day, when the dialog starts. It loads
 * the saved day count and last claim date, then resets the streak after a missed day or after
 * seven days. Each tagged child cell is told whether its day is claimed or current. Finally it
 * adds gems equal to the new day number and saves the count and today's date.
 */
using UnityEngine;
using System;
public class ComeBackController : MonoBehaviour
{
    void Start()
    {
        dailyBonusCheck();
    }
    private void dailyBonusCheck()
    {
        int dayCount=0;
        // With no saved data the date stays at the OLE epoch, so the gap check below resets the
        // count to zero.
        System.DateTime dateC = System.DateTime.FromOADate(0);
        if (ES2.Exists(GamePublic.sceneObjectFile + "?tag=DailyBonus"))
        {
            dayCount=ES2.Load <int>(GamePublic.sceneObjectFile + "?tag=DailyBonus");
            dateC=  System.DateTime.FromOADate(ES2.Load <double>(GamePublic.sceneObjectFile + "?tag=DateBonus"));
        }
        
        System.DateTime dateNow = System.DateTime.Now;

        if ((dateC.Day == dateNow.Day) && (dateC.Month == dateNow.Month) && (dateC.Year == dateNow.Year))
        {
            return;
        }
        else
        {

            // A claim made two days ago gives a gap of 2 and resets the streak, while a claim made
            // yesterday gives 1 and keeps it.
            if ((dateNow.Date - dateC.Date).TotalDays > 1)
            {
                dayCount = 0;
            }
            if (dayCount >= 7)
            {
                dayCount = 0;
            }

            foreach (Transform child in gameObject.transform)
            {
                if (child.gameObject.tag == "CellComeBack")
                {
                    // The last character of the child's name is parsed as its day number, so cell
                    // names must end in a single digit.
                    int indexDay = int.Parse(child.gameObject.name.Substring(child.name.Length - 1));
                    Debug.Log("forrrr:" + dayCount + "   " + child.gameObject.tag+"=="+dayCount+"=="+indexDay);
                    CellCBManager cell = child.gameObject.GetComponent<CellCBManager>();
                    bool isBought = false;
                    // With a stored count of 2, cells 1 to 3 are marked bought and cell 4 is
                    // marked current.
                    if ((indexDay - 1) <= dayCount)
                    {
                        isBought = true;
                    }
                    bool isCurrentDay = false;
                    if ((indexDay - 1) == dayCount + 1)
                    {
                        isCurrentDay = true;
                    }
                    cell.setActiveWithDay(isBought, indexDay, isCurrentDay);
                }
            }
            // A stored count of 0 gives 1 gem and saves 1; a count of 6 gives 7 gems.
            GamePublic.addGems(dayCount + 1);
            dayCount=dayCount+1;
            ES2.Save<int>(dayCount, GamePublic.sceneObjectFile + "?tag=DailyBonus");
          
            ES2.Save<double>(dateNow.ToOADate(), GamePublic.sceneObjectFile + "?tag=DateBonus");
        }

    }
    public void closeDialog()
    {
        Destroy(gameObject);

    }
    void Update()
    {

    }




}
