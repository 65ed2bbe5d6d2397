/*
 * Holds the lottery entries and user grade that MyInterFace.OnEnable reads to fill its lottery
 * panels and level text. Until SetUserData runs, the list is null and the grade is 0; OnEnable
 * checks for the null list.
 */
using System.Collections.Generic;
using UnityEngine;



public class luckDraws
{
    public string btnStatus;
    public int coin;
    public int current;
    public string desc;
    public string missionId;
    public string missionType;
    public bool opportunity;
    public string receiveFailureTime;
    public string recordId;
    public string reward;
    public string taskId;
    public int total;
}

public class MyInfoResDto
{
    public List<luckDraws> luckDraws;

    public int userGrade;
}
public class MyFace_Model : Singleton<MyFace_Model>
{
    private List<luckDraws> luckDraws;
    private int userGrade;
    public void SetUserData(List<luckDraws> _luckDraws, int _userGrade)
    {
        luckDraws = _luckDraws;  
        userGrade = _userGrade;
    }


    public List<luckDraws> GetluckDraws()
    {
        return luckDraws;
    }

    public int GetUserGrade()
    {
        return userGrade;
    }
}
