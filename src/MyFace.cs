/*
 * Response shape for the player's info: status code, message and info data.
 */
using UnityEngine;


public class MyFace
{
    public int code;
    public string msg;
    public MyInfoResDto data;
}
