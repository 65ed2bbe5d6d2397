/*
 * Persists chat data as a JSON file. ChatNewsCallBack parses a server reply and either writes it
 * as the first file or merges its list into the stored one. WriteJsonData and ReadJson pick the
 * path by platform: persistent data on Android, streaming assets elsewhere. A PlayerPrefs flag,
 * set by every write, tells the callback whether a file already exists.
 */
using LitJson;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

//存储file类型数据 或者 播放器数据到本地
public class MSaveAndLoadDataTools : MonoBehaviour
{
    static MSaveAndLoadDataTools _instance;

    // One shared component, on an object of its own.
    public static MSaveAndLoadDataTools GetInstance()
    {
        if (_instance == null)
        {
           _instance = new GameObject("MSaveAndLoadDataTools").AddComponent<MSaveAndLoadDataTools>();
        }

        return _instance;
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    //请求回调事件
    private void ChatNewsCallBack(string obj)
    {
        // Null or empty replies are ignored without any message.
        if (obj != null && obj != string.Empty)
        {
            var tmp = JsonMapper.ToObject<RootObject>(obj);


            if (tmp.code == 0)
            {
                #region 处理并存储Id和Json
                // The newest id is stored before the file is touched, on both the first save and
                // later ones.
                PlayerPrefs.SetString("lastReqId", tmp.data.lastId);

                // GetInt returns 0 when the key has never been set, so a fresh install takes the
                // first-save branch.
                if(PlayerPrefs.GetInt("HaveChatData") == 0)
                {
                    //第一次存储数据
                    WriteJsonData("/chat01.json", obj, true);
                }
                else
                {
                    // Merges the reply into the stored file: stored entries are kept, lastId is
                    // taken from the reply, its list items are appended after them, and the whole
                    // document is written back, since WriteJsonData replaces the file's content.
                    var haveJson = JsonMapper.ToObject<RootObject>(ReadJson("/chat01.json"));
                    haveJson.data.lastId = tmp.data.lastId;

                    for (int i = 0; i < tmp.data.list.Count; i++)
                    {
                        haveJson.data.list.Add(tmp.data.list[i]);
                    }

                    WriteJsonData("/chat01.json", JsonMapper.ToJson(haveJson), true);
                }
                

                #endregion

            }
            else
            {
                // Any nonzero code shows the reply's message and stores nothing.
                GTips._instance.ShowInfo(tmp.msg);
            }
        }
    } 


    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 写入文件数据
    /// </summary>
    /// <param name="fileName">要写入的文件名</param>
    /// <param name="rootJson">要写入的json数据</param>
    /// <param name="isAppend">是否是叠加方式写入数据</param>
    public void WriteJsonData(string fileName, string rootJson, bool isAppend = true)
    {
        string PAHT = string.Empty;
        string folder_Path = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            // fileName is appended directly, so it must start with a slash, as "/chat01.json"
            // does.
            folder_Path = Application.persistentDataPath + "/Chat";
            PAHT = folder_Path + fileName;

            //如果路径存在
            if (System.IO.Directory.Exists(folder_Path))
            {
                // An existing file is overwritten with the JSON exactly as given; only the
                // new-file branches below unescape it.
                if (System.IO.File.Exists(PAHT))//如果文件存在
                {
                    //设置写入文件格式问题UTF-8
                    System.IO.File.WriteAllText(PAHT, rootJson, Encoding.UTF8);
                }
                else
                {
                    //否则在目录下创建对应文件
                    System.IO.FileStream f = System.IO.File.Create(PAHT);
                    // The stream returned by Create is closed at once so that WriteAllText can
                    // open the file.
                    f.Close();

                    string me = "";

                    Regex regex = new Regex(@"(?i)\\[uU]([0-9a-f]{4})");
                    me = regex.Replace(rootJson, m => ((char)System.Convert.ToInt32(m.Groups[1].Value, 16)).ToString());

                    //设置写入文件格式问题UTF-8
                    System.IO.File.WriteAllText(PAHT, me, Encoding.UTF8);
                }
            }
            else
            {
                //创建目录 夹 文件夹
                System.IO.Directory.CreateDirectory(folder_Path);
                //再创建文件
                System.IO.FileStream f = System.IO.File.Create(PAHT);
                f.Close();

                string me = "";

                Regex regex = new Regex(@"(?i)\\[uU]([0-9a-f]{4})");
                me = regex.Replace(rootJson, m => ((char)System.Convert.ToInt32(m.Groups[1].Value, 16)).ToString());

                //设置写入文件格式问题UTF-8
                System.IO.File.WriteAllText(PAHT, me, Encoding.UTF8);
            }
        }
        else
        {
            // On other platforms CreateText creates or truncates the file under streaming assets;
            // its Chat folder must already exist, and WriteLine adds a trailing newline.
            PAHT = Application.streamingAssetsPath + "/Chat" + fileName;
            //新建一个流写入文件
            StreamWriter sw = new FileInfo(PAHT).CreateText();
            //写入内容
            sw.WriteLine(rootJson);
            //关闭
            sw.Close();
            //清空
            sw.Dispose();
        }
        //自动设置第一次写入完成
        PlayerPrefs.SetInt("HaveChatData",1); 
    }

    /// <summary>
    /// 读取文件(Json)数据
    /// </summary>
    /// <param name="fileName">要读取的文件名</param>
    /// <returns></returns>
    public string ReadJson(string fileName)
    {
        string PAHT = string.Empty;
        string JsonData = string.Empty;
        string folder_Path = string.Empty;

        if (Application.platform == RuntimePlatform.Android)
        {
            folder_Path = Application.persistentDataPath + "/Chat";
            PAHT = folder_Path + fileName;

            //如果路径存在
            if (System.IO.Directory.Exists(folder_Path))
            {
                //判断文件是否存在
                if (System.IO.File.Exists(PAHT))
                {
                    //数据读取
                    JsonData = System.IO.File.ReadAllText(PAHT);
                }
                else
                {
                    //错误读取
                    JsonData = "error"; // 没有第一次存储数据
                }
            }
            else
            {
                // On Android a missing folder or file makes the method return the literal text
                // "error" instead of JSON.
                JsonData = "error"; // 没有第一次存储数据
            }
        }
        else
        {
            // Off Android the reader opens the file directly, so a missing file raises an
            // exception rather than returning "error".
            PAHT = Application.streamingAssetsPath + "/Chat" + fileName;
            //读取一个文件
            StreamReader sr = new StreamReader(PAHT);
            //读取全部数据
            JsonData = sr.ReadToEnd();

            //关闭读取
            sr.Close();
            //清空缓存区
            sr.Dispose();
        }


        return JsonData;
    }
}
