/*
 * Singleton holding user-level values shared across pages: phone, scholarship balance, sign-in
 * state, task-page header texts and the name of the page to return to. Its setter methods store
 * the given values and then send a MessageManager message so that listening views can refresh.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Model_Singleton : Singleton<Model_Singleton>
{
    public bool isOpenTheBarrage = true;

    public Text LottDownTimetxt;

    public string strys;
    public string strzx;
    public bool TheYsBool;
    public bool pinMoneyBtnStatus;
    public string TheMbName;

    public void GetOpenGame_Model(string _phone, string _scholarShip, bool _sign, int _signDay, string _signRate)
    {
        // A null phone is caught by the null check before Length is read. Any value that is not
        // exactly 11 characters long becomes eleven zeros.
        if (_phone == string.Empty || _phone == "" || _phone == null || _phone.Length != 11)
        {
            phone = "00000000000";
        }
        else
        {
            phone = _phone;
        }
        scholarShip = _scholarShip;
        signRate = _signRate;
        sign = _sign;
        signDay = _signDay;
        Singleton<MessageManager>.Ins.Sendmessage(Info_id.Scholarship_Money);
        // Main_LaterData carries "0" when signed in and "1" when not.
        string boo;
        if (sign)
        {
            boo = "0";
        }
        else
        {
            boo = "1";
        }
        Singleton<MessageManager>.Ins.Sendmessage(Info_id.Main_LaterData, boo);
    }

    public string phone;

    public string scholarShip;
    public bool sign;
    public int signDay;
    public string signRate;

    public void TelePhoen_Get(string str)
    {
        phone = str;
    }

    public string currentShip;

    public List<ScholarShipDataDtoList> dataList;

    public void Getscholarship_Model(string _currentShip, List<ScholarShipDataDtoList> _dataList)
    {
        this.currentShip = _currentShip;
        this.dataList = _dataList;
        Singleton<MessageManager>.Ins.Sendmessage(Info_id.Scholarship_List);
    }

    public string currentRate;
    public bool showRate;

    public void GetSingInsace(string _currentRate, bool _showRate)
    {
        currentRate = _currentRate;
        showRate = _showRate;
        Singleton<MessageManager>.Ins.Sendmessage(Info_id.SignIn_Slider);
    }

    public bool frame;

    public string rate;

    public void GetAddMoney(string _money, bool boo, string str)
    {
        // Both strings are parsed as floats and summed; for example "1.5" plus "0.25" stores
        // "1.75". Show_AllMoney is sent before frame and rate are updated, so listeners that run
        // during the message still see the earlier values of those two fields.
        float l = Convert.ToSingle(scholarShip);
        float k1 = Convert.ToSingle(_money);
        float result = l + k1;
        scholarShip = result.ToString();
        Singleton<MessageManager>.Ins.Sendmessage(Info_id.Show_AllMoney);
        frame = boo;
        rate = str;
    }
}
