/*
 * Response shapes for lottery calls: one carries a list of lottery records, the other a single
 * result object.
 */
using System.Collections.Generic;

/// <summary>
/// 抽奖记录返回参数
/// </summary>
public class Lottery
{
    public string msg { get; set; }

    public int code { get; set; }

    public List<LotterData> data { get; set; }

}


public class LotteryOkay
{
    public string msg { get; set; }

    public int code { get; set; }

    public LotterOkayData data { get; set; }


}
