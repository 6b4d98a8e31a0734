/*
 * Runs a drum rhythm game on a UI panel: three seconds after enabling it plays TaikoMusic while a
 * coroutine spawns one beat per TempoInterval entry, and each frame TempoMove slides the beats
 * left and grades the front one by its distance from x = 0. A Space press or left click plays the
 * drum and the feedback for that grade and removes the front beat; beats passing x = -100 are
 * destroyed as misses. Grade counts are shown on child Text labels, and CheckFinished turns true
 * once every beat is spawned and cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TaikoManager : MonoBehaviour
{
    /// <summary>
    /// Read by StepTypeTaiko and, when the parent has a StepTypeHybrid, copied into its
    /// ChildModuleFinished slot every frame.
    /// </summary>
    [HideInInspector]
    public bool CheckFinished = false;

    public GameObject TaikoTempoGobj;
    List<GameObject> TaikoTempos;
    /// <summary>
    /// Stays false while beats are still to be spawned, so an empty list between spawns does not
    /// count as finished.
    /// </summary>
    private bool TaikoTemposAddOver;

    [Header("音樂")]
    public AudioClip TaikoMusic;

    [Header("音源")]
    public AudioSource TaikoAudioSource;

    [Header("節奏起始座標(UI座標系)")]
    public Vector2 StartPos;
    /// <summary>
    /// Local units moved left each frame, not scaled by time; Start replaces zero or negative
    /// values with 5.
    /// </summary>
    public float TempoSpeed;
    
    [Header("節奏起始時間")]
    public float TempoStartTime;

    [Header("打擊鼓聲")]
    public AudioClip DrumAudioClip;

    [Header("回饋表演動畫物件")]
    [Tooltip("某物件依打擊準確度回饋一個表演")]
    public GameObject ActorAnimaGobj;
    private Animator ActorAnimaGobjAnimator;

    [Header("回饋節奏物件")]
    [Tooltip("依打擊準確度回饋的帶動畫物件")]
    public GameObject PerfectAnimaGobj;
    public GameObject GoodAnimaGobj;
    public GameObject NormalAnimaGobj;
    public GameObject BadAnimaGobj;

    [Header("回饋音效音頻")]
    [Tooltip("依打擊準確度回饋的音效")]
    public AudioClip PerfectAudioClip;
    public AudioClip GoodAudioClip;
    public AudioClip NormalAudioClip;
    public AudioClip BadAudioClip;

    [Header("進度動畫物件")]
    [Tooltip("依遊戲進度產生的觀眾物件")]
    public GameObject[] Audiences;
    private int AudiencesInterval;

    [Header("設定節奏間隔時間")]
    public tempoInterval[] TempoInterval;
    [System.Serializable]
    public struct tempoInterval
    {
        [Header("與前一節奏間隔時間")]
        public float tempotime;
    }

    private string NowStayTemp;
    private int[] Transcript;
    /// <summary>
    /// Transcript[i] counts one grade and is shown by TranscriptTexts[i]: index 0 Perfect, 1 Good,
    /// 2 Normal, 3 Bad hits and missed beats, so at least four Text children are needed.
    /// </summary>
    private Text[] TranscriptTexts;

    private StepTypeHybrid StepTypeHybrid;
    /// <summary>
    /// Sibling index of this object under its parent, used to pick its StepTypeHybrid slot.
    /// </summary>
    private int MyCount;

    // Use this for initialization
    void Start()
    {
        StepTypeHybrid = transform.parent.GetComponent<StepTypeHybrid>();
        int ChildsCount = transform.parent.childCount;
        for (int i = 0; i < ChildsCount; i++)
        {
            if (transform.parent.GetChild(i) == transform)
            {
                MyCount = i;
            }
        }

        TaikoTempos = new List<GameObject>();
        if (TempoSpeed <= 0)
        {
            TempoSpeed = 5;
        }
        // Integer division: 10 intervals and 3 audiences give 3, so audiences appear at beats 0,
        // 3, 6 and 9 (index 3 is skipped by the length check). Fewer intervals than audiences
        // gives 1, one audience a beat, so the modulo below never divides by zero.
        AudiencesInterval = Mathf.Max(1, TempoInterval.Length / Audiences.Length);
        foreach (var item in Audiences)
        {
            item.SetActive(false);
        }

        // Collected in hierarchy order, which decides which label shows which count; Text
        // components on inactive children are skipped by default.
        TranscriptTexts = GetComponentsInChildren<Text>();
        Transcript = new int[TranscriptTexts.Length];

        if (ActorAnimaGobj)
        {
            ActorAnimaGobjAnimator = ActorAnimaGobj.GetComponent<Animator>();
        }
    }

    private void OnEnable()
    {
        // The three-second delay also means Start has already run when TaikoStart first uses
        // TaikoTempos.
        Invoke("TaikoStart", 3);
    }

    private void OnDisable()
    {
        // Cancels a pending TaikoStart only; CancelInvoke does not stop a running spawn coroutine.
        CancelInvoke();
    }

    private void TaikoStart()
    {
        TaikoAudioSource.clip = TaikoMusic;
        TaikoAudioSource.Play();
        TempoAdder();
    }

    // Update is called once per frame
    void Update()
    {
        SetStepTypeHybrid();

        if (CheckFinished == false)
        {
            TempoMove();
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0))
        {
            PlayOnTempoAnimation();
        }

        for (int i = 0; i < TranscriptTexts.Length; i++)
        {
            TranscriptTexts[i].text = Transcript[i].ToString();
        }
    }

    private void SetStepTypeHybrid()
    {
        if (StepTypeHybrid)
        {
            StepTypeHybrid.ChildModuleFinished[MyCount] = CheckFinished;
        }
    }

    private void TempoAdder()
    {
        StartCoroutine(TempoAddToList());
    }

    private IEnumerator TempoAddToList()
    {
        TaikoTemposAddOver = false;
        // Beat i spawns TempoStartTime plus the sum of tempotime[0..i] seconds after TaikoStart;
        // with a start time of 2 and intervals 1 and 0.5, beats appear at 3 and 3.5 s, which is 6
        // and 6.5 s after enabling.
        yield return new WaitForSeconds(TempoStartTime);
        for (int i = 0; i < TempoInterval.Length; i++)
        {
            float tempotime = TempoInterval[i].tempotime;

            yield return new WaitForSeconds(tempotime);
            GameObject TaikoTempo = Instantiate(TaikoTempoGobj);
            TaikoTempos.Add(TaikoTempo);
            // Parented first, then anchoredPosition is set, so the beat starts at StartPos in this
            // panel's UI coordinates.
            TaikoTempo.transform.SetParent(transform);
            TaikoTempo.GetComponent<RectTransform>().anchoredPosition = StartPos;

            int tompoCount=0;
            if(i%AudiencesInterval == 0)
            {
                tompoCount = i/AudiencesInterval;
                if (Audiences.Length > tompoCount)
                {
                    Audiences[tompoCount].SetActive(true);
                }
            }
        }
        TaikoTemposAddOver = true;
    }

    private void TempoMove()
    {
        for (int i = 0; i < TaikoTempos.Count; i++)
        {
            GameObject TaikoTempo = TaikoTempos[i];
            float posX = TaikoTempo.transform.localPosition.x - TempoSpeed;
            if (posX >= -100)
            {
                // Only x is kept; y and z are set to 0 each frame.
                TaikoTempo.transform.localPosition = new Vector3(posX, 0);
            }
            else
            {
                // Steps i back, so the beat that moves into index i still moves this frame.
                TaikoTempos.RemoveAt(i);
                i--;
                Destroy(TaikoTempo);
                Transcript[3]++;
            }
        }

        if (TaikoTempos.Count > 0)
        {
            // Only the oldest beat, index 0, is graded; every beat starts at StartPos and moves at
            // the same speed, so it is also the leftmost.
            Vector2 TempoPos = TaikoTempos[0].GetComponent<RectTransform>().anchoredPosition;
            float TempoPosDis = Mathf.Abs(TempoPos.x);
            // Example: a beat at x = -30 gives distance 30, which fails < 10 and < 25 but passes <
            // 50, so the grade is Normal.
            if (TempoPosDis < 10)
            {
                NowStayTemp = "Perfect";
            }
            else if (TempoPosDis < 25)
            {
                NowStayTemp = "Good";
            }
            else if (TempoPosDis < 50)
            {
                NowStayTemp = "Normal";
            }
            else if (TempoPosDis < 100)
            {
                NowStayTemp = "Bad";
            }
            else
            {
                NowStayTemp = "TooFar";
            }
        }
        else
        {
            // Null matches no grade, so a press now plays only the drum sound.
            NowStayTemp = null;
            if (TaikoTemposAddOver == true)
            {
                CheckFinished = true;
            }
        }
    }

    private void PlayOnTempoAnimation()
    {
        Utility.PlayOneShotAtGameObjectPosition(gameObject, DrumAudioClip, 1);
        float AniTime = 0.63f;
        GameObject SetAnimation = null;

        if (NowStayTemp == "Perfect")
        {
            SetAnimation = PerfectAnimaGobj;
            Utility.PlayOneShotAtGameObjectPosition(gameObject, PerfectAudioClip ,1);
            if (ActorAnimaGobjAnimator)
            {
                ActorAnimaGobjAnimator.Play("Perfect");
            }
            Transcript[0]++;
        }
        if (NowStayTemp == "Good")
        {
            SetAnimation = GoodAnimaGobj;
            Utility.PlayOneShotAtGameObjectPosition(gameObject, GoodAudioClip ,1);
            if (ActorAnimaGobjAnimator)
            {
                ActorAnimaGobjAnimator.Play("Good");
            }
            Transcript[1]++;
        }
        if (NowStayTemp == "Normal")
        {
            SetAnimation = NormalAnimaGobj;
            Utility.PlayOneShotAtGameObjectPosition(gameObject, NormalAudioClip ,1);
            if (ActorAnimaGobjAnimator)
            {
                ActorAnimaGobjAnimator.Play("Normal");
            }
            Transcript[2]++;
        }
        if (NowStayTemp == "Bad")
        {
            SetAnimation = BadAnimaGobj;
            Utility.PlayOneShotAtGameObjectPosition(gameObject, BadAudioClip ,1);
            if (ActorAnimaGobjAnimator)
            {
                ActorAnimaGobjAnimator.Play("Bad");
            }
            Transcript[3]++;
        }
        // A TooFar or null grade leaves the beat in place; any other grade consumes the front beat
        // so it cannot be scored twice.
        if (NowStayTemp == "TooFar")
        {

        }
        else if (TaikoTempos.Count > 0)
        {
            GameObject OnTempo = TaikoTempos[0];
            TaikoTempos.RemoveAt(0);
            Destroy(OnTempo);
        }

        if (SetAnimation)
        {
            GameObject NewAnimaObj = Instantiate(SetAnimation, transform);
            // Each feedback object lives 0.63 seconds under this panel before it is destroyed.
            Destroy(NewAnimaObj, AniTime);
        }
        Debug.Log(NowStayTemp);
    }
}
