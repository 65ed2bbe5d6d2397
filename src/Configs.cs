/*
 * Response shape for a task list: message, status code and task entries.
 */
using System.Collections.Generic;



public class Configs
{
    public string msg { get; set; }

    public int code { get; set; }

    public List<TaskData> data { get; set; }
}
