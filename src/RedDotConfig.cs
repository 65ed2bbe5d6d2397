/*
 * Response shape for red dot status: code, message and red dot data.
 */
using UnityEngine;



public class RedDotConfig
{
    public int code;
    public string msg;
    public RedDotData data;
}
