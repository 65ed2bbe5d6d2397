/*
 * Plain data holders for the lottery: LotterData describes one wheel entry and LotterOkayData one
 * draw result, whose drawSort is the 1-based winning slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class LotterData
{
    public string drawDesc;
    public int drawSort;
    public string title;
    public bool titleImage;
    public string titleImageUrl;
}
public class LotterOkayData
{
    public string drawNum;
    public int drawSort;
    public int drawType;
    public int recordId;
    public string drawTypeDesc;

}
