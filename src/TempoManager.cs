/*
 * Plays a timing game with this object's children as beats, one at a time: Start parks each child
 * at StartPos and hides it, and ChileMove launches the next unused child, slides it left with
 * Mathf.Lerp and grades its distance from x = 0. A Space press while a graded beat is in play
 * plays that grade's sound, animation and feedback object, then hides the beat; a beat reaching x
 * = -100 is hidden with no feedback. CheckFinished turns true once the last child has been
 * launched and hidden.
 */
using UnityEngine;

public class TempoManager : MonoBehaviour {

    [HideInInspector]
    public bool CheckFinished = false;

    private string NowStayTemp;

    [Header("節奏出現點")]
    public Vector3 StartPos;

    private Transform[] Childs;
    /// <summary>
    /// ChildsGo[i] marks child i as launched, so each child is played once.
    /// </summary>
    private bool[] ChildsGo;

    private Transform NowChild;
    private float StartTime;
    /// <summary>
    /// Lerp rate; t reaches 1 after 1/speed seconds, when the beat is placed at x = -200, past the
    /// miss line.
    /// </summary>
    public float speed;

    [Header("回饋表演動畫物件")]
    public GameObject ActorAnimaGobj;
    private Animator ActorAnimaGobjAnimator;

    [Header("回饋節奏物件")]
    public GameObject PerfectAnimaGobj;
    public GameObject GoodAnimaGobj;
    public GameObject NormalAnimaGobj;
    public GameObject BadAnimaGobj;

    [Header("回饋音效音頻")]
    public AudioClip PerfectAudioClip;
    public AudioClip GoodAudioClip;
    public AudioClip NormalAudioClip;
    public AudioClip BadAudioClip;

    // Use this for initialization
    void Start () {
        int childCount = transform.childCount;
        Childs = new Transform[childCount];
        ChildsGo = new bool[childCount];
        for (int i = 0; i < childCount; i++)
        {
            Childs[i] = transform.GetChild(i);
            transform.GetChild(i).localPosition = StartPos;
            transform.GetChild(i).gameObject.SetActive(false);
        }

        if (ActorAnimaGobj)
        {
            ActorAnimaGobjAnimator = ActorAnimaGobj.GetComponent<Animator>();
        }
        
    }
	
	// Update is called once per frame
	void Update () {
        if (CheckFinished == false )
        {
            ChileMove();
        }

        // GetKeyDown fires once a press, so holding the key down hits no later beat.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            TempoInput();
        }
        
    }

    private void TempoInput()
    {
        // A TooFar grade, distance 100 or more, is ignored, so early presses leave the beat in
        // play.
        if (NowChild && NowStayTemp != "TooFar")
        {
            PlayOnTempoAnimation();
            TempoHide();
        }
    }

    private void ChileMove()
    {
        if (NowChild)
        {
            // The start point is the beat's current x while t grows, so each frame covers a
            // fraction t of the remaining gap; with speed 2, t is 0.1 after 0.05 s. Lerp clamps t
            // at 1.
            float TimeSoFar = (Time.time - StartTime) * speed;
            float posX = Mathf.Lerp(NowChild.localPosition.x, -200f, TimeSoFar);
            // Only x is kept after the first frame; StartPos y and z are replaced by 0.
            NowChild.localPosition = new Vector3(posX, 0, 0);

            float dis = Mathf.Abs(posX);
            if(dis < 10)
            {
                NowStayTemp = "Perfect";
            }
            else if (dis < 25)
            {
                NowStayTemp = "Good";
            }
            else if (dis < 50)
            {
                NowStayTemp = "Normal";
            }
            else if (dis < 100)
            {
                NowStayTemp = "Bad";
            }
            else
            {
                NowStayTemp = "TooFar";
            }

            // Distance 100 here is already TooFar, so TempoHide gives this missed beat no
            // feedback.
            if (posX <= -100)
            {
                TempoHide();
            }
        }
        else
        {
            // Runs the frame after a beat is hidden, so beats follow each other with a one-frame
            // gap.
            for (int i = 0; i < Childs.Length; i++)
            {
                if (ChildsGo[i] == false)
                {
                    ChildsGo[i] = true;
                    NowChild = Childs[i];
                    StartTime = Time.time;
                    NowChild.gameObject.SetActive(true);
                    break;
                }
                // Once the last child has been launched, the first inactive child found ends the
                // game; with no children the loop never runs and CheckFinished stays false.
                if (ChildsGo[Childs.Length - 1] == true && Childs[i].gameObject.activeInHierarchy == false)
                {
                    CheckFinished = true;
                }
            }
        }
    }

    private void TempoHide()
    {
        // Setting TooFar before PlayOnTempoAnimation makes that call play nothing, so a hit beat
        // gets its feedback once, from TempoInput.
        NowStayTemp = "TooFar";
        PlayOnTempoAnimation();
        NowChild.gameObject.SetActive(false);
        NowChild = null;
    }

    private void PlayOnTempoAnimation()
    {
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
        }
        if (NowStayTemp == "Good")
        {
            SetAnimation = GoodAnimaGobj;
            Utility.PlayOneShotAtGameObjectPosition(gameObject, GoodAudioClip ,1);
            if (ActorAnimaGobjAnimator)
            {
                ActorAnimaGobjAnimator.Play("Good");
            }
        }
        if (NowStayTemp == "Normal")
        {
            SetAnimation = NormalAnimaGobj;
            Utility.PlayOneShotAtGameObjectPosition(gameObject, NormalAudioClip ,1);
            if (ActorAnimaGobjAnimator)
            {
                ActorAnimaGobjAnimator.Play("Normal");
            }
        }
        if (NowStayTemp == "Bad")
        {
            SetAnimation = BadAnimaGobj;
            Utility.PlayOneShotAtGameObjectPosition(gameObject, BadAudioClip ,1);
            if(ActorAnimaGobjAnimator)
            {
                ActorAnimaGobjAnimator.Play("Bad");
            }
        }

        if (SetAnimation)
        {
            GameObject NewAnimaObj = Instantiate(SetAnimation,transform);
            Destroy(NewAnimaObj, AniTime);
        }
    }
}
