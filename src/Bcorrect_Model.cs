/*
 * Shared hint data read by the tip popups; obj holds the raw JSON response they parse.
 */
using UnityEngine;

public class Bcorrect_Model : Singleton<Bcorrect_Model>
{

    public string _HintOne = "86%的用户答对100题";
    public int _Hint_Money = 30000;
    public string _Hint_Gold = "2";

    public bool _showPopUps = false;
    public string obj;
}
