/*
 * Singleton that holds the task list and the task chosen for the reward pop-up.
 */
using System.Collections.Generic;
using UnityEngine;

public class TaskModel : Singleton<TaskModel>
{
    public string ThisIsFB= "1";
    private List<TaskData> dataList;
    public TaskData taskData;
    public string Hinttxt;
    public List<DayWithdrawInfos> dayWithdrawInfos = new List<DayWithdrawInfos>();

    public void SetTaskListData(List<TaskData> list)
    {
        dataList = list;
    }

    public List<TaskData> GetTaskListData()
    {
        // When no list has been set, builds 20 entries in which entry i has btnStatus i as text,
        // current i and total i+2. Only entries 0 to 3 match a specific status case; the rest use
        // the default branch.
        if (dataList == null)
        {
            dataList = new List<TaskData>();
            for (int i = 0; i < 20; i++)
            {
                TaskData data = new TaskData()
                {
                    btnStatus = i.ToString(),
                    current = i,
                    desc = "当前网络波动较大，请稍后再试",
                    missionId = i.ToString(),
                    missionType = "formal",
                    opportunity = true,
                    reward = "获得+" + i + "+元",
                    total = i + 2,
                };
                dataList.Add(data);
            }
        }
        if (dataList != null && dataList.Count > 0)
        {
            return dataList;
        }
        else
        {
            Debug.Log("列表是空的，在这返回锤子呢");
            return null;
        }
    }
}
