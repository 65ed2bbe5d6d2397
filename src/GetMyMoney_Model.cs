/*
 * Declares the data shapes used by the withdraw screen, plus GetMyMoney_Model, a Singleton that
 * holds the current lists and the chosen missionId and recordId. Demo_GetMoney reads the lists and
 * writes the selection. MyInterFace sends missionId with a withdraw request and reads errorDtos to
 * fill its tip panels.
 */
using System.Collections.Generic;


public class WithdrawInfoResDto
{
    public List<FormalList> formalList;
    public List<SpecialList> specialList;
}

/// <summary>
/// FormalList and SpecialList carry the same fields, but only formal entries use btnFlag, to enable
/// their buttons.
/// </summary>
public class FormalList
{
    public string reward;
    public string btnFlag;
    public string recordId;
    public string tips;
    public string receiveFailureTime;
    public int coin;
    public string missionId;


}

public class SpecialList
{
    public string reward;
    public string btnFlag;
    public string recordId;
    public string tips;
    public string receiveFailureTime;
    public int coin;
    public string missionId;


}


//注释体微信帮顶现金提现历史返回的
public class WithdrawDataDto
{
    public string cash;
    public int cash_delta;
    public int code;

    public int coin_delta;

    public int current_cash;
    public int current_coin;
    public object data;
    public string message;
    public string msg;
    public string pinMoneyCash;
    public int status;
    public string withdraw_channel;
    public int withdraw_id;
    public WithDrawErrorDto errorDto;
}

public class WithDrawErrorDto
{
    public int currentLogin;
    public string gradeTips;
    public string loginTips;
    public int targetUserGrade;
    public string tipType;
    public int todayQusCount;
    public int totalLogin;
    public int userGrade;

}

public class GetMyMoney_Model : Singleton<GetMyMoney_Model>
{
    public List<FormalList> _formalList;
    public List<SpecialList> _specialList;

    public string recordId;
    public string missionId;

    public WithDrawErrorDto errorDtos;

    /// <summary>
    /// Stores the references as given, so later changes to these lists appear on Demo_GetMoney's
    /// next Init.
    /// </summary>
    public void SetMoney_Model(List<FormalList> _formalLista, List<SpecialList> _specialLista)
    {
        _formalList = _formalLista;
        _specialList = _specialLista;
    }
}
