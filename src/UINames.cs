/*
 * View names held as static fields that are not readonly, so they can be reassigned.
 */
using UnityEngine;

/// <summary>
/// 界面名称定义类(名称要和资源中的Prefab名称一模一样)
/// </summary>
public static class UINames
{

    public static string UI_Task = "Full_UITask";

    public static string UI_My = "Full_MyMainUI";


}
