/*
 * Singleton store for lottery state: the wheel entries, the latest draw result, the record id set
 * by the task pages, and the countdown text TimesDJS.
 */
using UnityEngine;
using System.Collections.Generic;
public class Lottery_Model : Singleton<Lottery_Model>
{
    private List<LotterData> list;

    private LotterOkayData okdata;

    public string recordId;

    public string TimesDJS="0:00";
    public void SetlotterData(List<LotterData> _list)
    {
        list = _list;
    }

    public List<LotterData> GetLotterData()
    {
        return list;
    }

    public void SetLotterOkayData(LotterOkayData _data)
    {
        this.okdata = _data;
    }

    public LotterOkayData GetLotterOkayData()
    {
        return okdata;
    }
}
