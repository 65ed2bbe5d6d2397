/*
 * Plays the game's background music and sound effects through AudioSource components on one
 * persistent GameObject, reached through the lazily created singleton GetInstance. The static
 * constructor builds that object on first use of the class: seven sources, each with one clip from
 * Resources, with source 0 looping the background track. PlaySound picks a source by index and
 * checks the music or effect switch before playing. SetVolue pushes one volume to every source,
 * and PlayNetMp3Music streams an MP3 into source 6 through a coroutine run by CoroutineManager.
 */
using System.Collections;
using UnityEngine;

internal class MAudioManagerMonoBehaviour : MonoBehaviour {
}

//自定义类 负责播放开始 结束 背景音乐 及音效
[SerializeField]
public class MAudioManager {
    protected static MAudioManager _instance;
    private GameObject AllAudio;
    private AudioSource[] bgAudio;
    private AudioClip bgAS;
    private AudioClip touchAS;
    private AudioClip rightAS;
    private AudioClip wrongAS;
    private AudioClip redOpenAS;
    private AudioClip goldGetgAS;
    private AudioClip netAS;
    //音乐开关
    private bool bgMusicStatus = true;
    //音效开关
    private bool effectMusicStatus = true;
    //音量
    private float volue = 1f;
    
    /// <summary>
    /// Runs once before the first access to a static member, so even the first outside GetInstance
    /// call finds the sources already built.
    /// </summary>
    static MAudioManager()
    {
        GetInstance().InitAudio();
    }
    //获取实例 
    public static MAudioManager GetInstance() {
        if (_instance == null) {
            _instance = new MAudioManager();
        }
        return _instance;
    }

    /// <summary>
    /// The setter only stores the switch, which PlaySound reads; turning music off does not stop a
    /// track already playing.
    /// </summary>
    public bool BgMusicStatus
    {
        get { return bgMusicStatus; }
        set
        {
            bgMusicStatus = value;
        }
    }

    public bool EffectMusicStatus
    {
        get { return effectMusicStatus; }
        set
        {
            effectMusicStatus = value;
        }
    }

    public float GetVolue()
    {
        return volue;
    }

    /// <summary>
    /// Applies the value to every source, not only the background one, and keeps it in volue for
    /// sources built later; with no sources yet it is only stored.
    /// </summary>
    public void SetVolue(float value)
    {      
        volue = value;
        if (bgAudio != null)
        {
            for (int i = 0; i < bgAudio.Length; i++)
            {
                bgAudio[i].volume = value;
            }
        }
    }
    //初始化需要的音乐对象
    void InitAudio()
    {
        // Builds only when no sources exist, so a second call changes nothing; the seven
        // AddComponent calls fix the array length at 7, so PlaySound accepts n from 0 to 6.
        if (bgAudio == null)
        {
            AllAudio = new GameObject("BgAudio");
            AllAudio.AddComponent<AudioSource>();
            AllAudio.AddComponent<AudioSource>();
            AllAudio.AddComponent<AudioSource>();
            AllAudio.AddComponent<AudioSource>();
            AllAudio.AddComponent<AudioSource>();
            AllAudio.AddComponent<AudioSource>();
            AllAudio.AddComponent<AudioSource>();
            bgAudio = AllAudio.GetComponents<AudioSource>();

            bgAS = Resources.Load("AduioFile/newBgMusic", typeof(AudioClip)) as AudioClip;
            touchAS = Resources.Load("AduioFile/newClickButton", typeof(AudioClip)) as AudioClip;
            rightAS = Resources.Load("AduioFile/newWin", typeof(AudioClip)) as AudioClip;
            wrongAS = Resources.Load("AduioFile/newLose", typeof(AudioClip)) as AudioClip;
            redOpenAS = Resources.Load("AduioFile/newRedCome", typeof(AudioClip)) as AudioClip;
            goldGetgAS = Resources.Load("AduioFile/newGoldCome", typeof(AudioClip)) as AudioClip;
            Object.DontDestroyOnLoad(AllAudio);
            bgAudio[0].clip = bgAS;//0 背景音乐
            bgAudio[1].clip = touchAS;//1 点击音
            bgAudio[2].clip = rightAS;//2 对
            bgAudio[3].clip = wrongAS;//3 错
            bgAudio[4].clip = redOpenAS;   //4 红包打开        
            bgAudio[5].clip = goldGetgAS;  //5 金币获得
            bgAudio[6].clip = null;      //6 网络音乐音效
            bgAudio[0].volume = volue;
            bgAudio[0].Play();
            bgAudio[0].loop = true;
        }
    }
    /// <summary>
    /// 只播放默认背景音乐
    /// </summary>
	public void PlayBgSound()
    {
        // Builds a two-source set with other clips only when none exists yet; sources built here
        // make PlaySound accept only n of 0 or 1.
        if (bgAudio == null)
        {
            AllAudio = new GameObject("BgAudio");
            AllAudio.AddComponent<AudioSource>();
            AllAudio.AddComponent<AudioSource>();
            bgAudio = AllAudio.GetComponents<AudioSource>();
            bgAS = Resources.Load("AduioFile/IslandsTheme", typeof(AudioClip)) as AudioClip;
            touchAS = Resources.Load("AduioFile/ClickButton", typeof(AudioClip)) as AudioClip;            
            Object.DontDestroyOnLoad(AllAudio);
            bgAudio[0].clip = bgAS;//0 背景音乐
            bgAudio[0].Play();
            bgAudio[0].loop = true;
            bgAudio[0].volume = volue;
            bgAudio[1].clip = touchAS;//1 点击音
            bgAudio[1].volume = volue;
        }
    }
    /// <summary>
    /// 播放音乐方法 0默认背景音乐，1默认点击音效
    /// </summary>
    public void PlaySound(int n = 1)
    {
        if (bgAudio != null)
        {
            if (bgAudio.Length > 0)
            {
                // Index 0 is gated by the music switch and every other index by the effect switch;
                // e.g. PlaySound() plays the click at index 1 only while effectMusicStatus is
                // true.
                if (n ==0)
                {
                   //背景音乐单独处理
                   if(bgMusicStatus)
                   bgAudio[n].Play();
                }
                else 
                {
                    if(effectMusicStatus)
                    bgAudio[n].Play();                    
                }

            }

        }
    }
    //播放网络音乐
    public void PlayNetMp3Music(string url)
    {
        CoroutineManager.DoCoroutine(LoadMusic(url));
    }
    IEnumerator LoadMusic(string path)
    {
        // Yielding the WWW resumes the coroutine once the download ends; on error nothing plays
        // and source 6 keeps its previous clip.
        WWW www = new WWW(path);
           yield return www;
        if(www.error==null)
        {
            // Builds a 3D, streamed MPEG clip and plays it without checking either switch.
            netAS = www.GetAudioClip(true, true, AudioType.MPEG);
            Debug.Log("<color=red>998  WWW名字</color>" + netAS.name);
            bgAudio[6].clip = netAS;
            bgAudio[6].Play();
        }
    }
    IEnumerator LoadNewMusic(string path)
    {
        UnityEngine.Networking.UnityWebRequest www = new UnityEngine.Networking.UnityWebRequest(path);
        // Waits for the request to complete; a failure is only logged.
        yield return www.SendWebRequest();

       if (www.isHttpError||www.isNetworkError)
        {
            Debug.Log("报错信息"+ www.error);
        }
        else
        {
           byte[] results = www.downloadHandler.data;
        }   

    }
}
