/*
 * Response shapes for the my-page calls: one wraps withdrawal info for the home page, the other
 * wraps withdrawal data.
 */
using UnityEngine;
using UnityEngine.UI;

///我的首页返回
public class GetMyMoney
{
    public string msg { get; set; }
  
    public int code { get; set; }
  
    public WithdrawInfoResDto data { get; set; }
}

/// <summary>
/// 我的提现返回
/// </summary>
public class GetTheMoney
{
    public string msg { get; set; }
   
    public int code { get; set; }
  
    public WithdrawDataDto data { get; set; }
}
