/*
 * Turns the finished state of child TugOfWar slots into a rope animation and a row of teammate
 * labels. Each Update counts the finished slots and slides the rope rightward toward a target
 * proportional to that count. It shows one teammate per finished slot with that slot's text. Once
 * every slot is finished and the rope reaches its end, it spawns a short-lived clear object and
 * sets CheckFinished, which is copied each frame into the parent's StepTypeHybrid array.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class TugOfWarManager : MonoBehaviour
{
    private TugOfWar[] TugOfWars;

    [HideInInspector]
    public bool CheckFinished = false;
    /// <summary>
    /// Rope x range in anchored units; Start places the rope at the minimum.
    /// </summary>
    private float TugOfWarMin = -140;
    private float TugOfWarMax = -20;
    private float TugOfWarStep;



    public GameObject TugOfWarDisplayer;

    public GameObject Teammates;

    public GameObject GameClearGobj;

    private StepTypeHybrid StepTypeHybrid;

    private int MyCount;

    // Use this for initialization
    void Start()
    {
        TugOfWars = GetComponentsInChildren<TugOfWar>();
        StepTypeHybrid = transform.parent.GetComponent<StepTypeHybrid>();
        for (int i = 0, count = transform.parent.childCount; i < count; i++)
        {
            // Sibling index of this object, used as its slot in the parent's ChildModuleFinished
            // array.
            if (transform.parent.GetChild(i) == transform) { MyCount = i; }
        }
        // Distance per finished slot: with 4 slots, (-20 - -140) / 4 = 30, so 2 finished slots
        // give a target of x = -80.
        TugOfWarStep = (TugOfWarMax - TugOfWarMin) / TugOfWars.Length;
        Vector2 ropePos = TugOfWarDisplayer.GetComponent<RectTransform>().anchoredPosition;
        ropePos.x = TugOfWarMin;
        TugOfWarDisplayer.GetComponent<RectTransform>().anchoredPosition = ropePos;
    }

    // Update is called once per frame
    void Update()
    {
        CheckIsFinished();
        SetStepTypeHybrid();
    }

    private void CheckIsFinished()
    {
        int finishCount = 0;
        for (int i = 0; i < TugOfWars.Length; i++)
        {
            bool isFinished = TugOfWars[i].CheckFinished;
            if (isFinished) { finishCount++; }
        }

        // CheckFinished is only cleared here; it is set in MoveRope once the rope reaches its end
        // with every slot finished.
        if (finishCount < TugOfWars.Length)
        {
            CheckFinished = false;
        }

        MoveRope(finishCount);
    }

    private void MoveRope(int _count)
    {
        float _ropePos = TugOfWarMin + _count * TugOfWarStep;
        Vector2 ropeMovePos = TugOfWarDisplayer.GetComponent<RectTransform>().anchoredPosition;

        // The rope moves only rightward, 0.2 units per frame, so one 30-unit step takes 150
        // frames. It does not move back when the finished count drops.
        if (ropeMovePos.x < _ropePos)
        {
            ropeMovePos.x += 0.2f;
        }
        TugOfWarDisplayer.GetComponent<RectTransform>().anchoredPosition = ropeMovePos;
        
        // Texts of finished slots in slot order. The list length equals _count, so texts[i] below
        // is in range for each teammate that is shown.
        List<string> texts = new List<string>();
        for (int i = 0; i < TugOfWars.Length; i++)
        {
            bool isFinished = TugOfWars[i].CheckFinished;
            if (isFinished)
            {
                texts.Add(TugOfWars[i].InputedString);
            }
        }

        for (int i = 0; i < Teammates.transform.childCount; i++)
        {
            GameObject gobj = Teammates.transform.GetChild(i).gameObject;
            if (i >= _count)
            {
                gobj.SetActive(false);
            }
            else
            {
                gobj.SetActive(true);
                gobj.GetComponentInChildren<Text>().text = texts[i];
            }
        }

        // Only with every slot finished: a cleared slot leaves the rope at its end, but not the
        // game cleared.
        if (ropeMovePos.x >= TugOfWarMax && _count == TugOfWars.Length)
        {
            GameClear();
            CheckFinished = true;
        }
    }

    private void SetStepTypeHybrid()
    {
        if (StepTypeHybrid)
        {
            StepTypeHybrid.ChildModuleFinished[MyCount] = CheckFinished;
        }
    }

    private void GameClear()
    {
        // The !CheckFinished test spawns the clear object only on the first frame of clearing,
        // because MoveRope sets CheckFinished right after calling this.
        if (GameClearGobj && !CheckFinished)
        {
         GameObject clearGobj =   Instantiate(GameClearGobj, transform);
            Destroy(clearGobj, 2);
        }
    }
}
