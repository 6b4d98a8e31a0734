/*
 * A fog piece that, once clicked, slides sideways and fades out. OnMouseDown disables its 2D
 * collider, sets CheckFinished and records the click time. In each later frame, speed times the
 * time since the click is a Lerp fraction, clamped to 0..1, that drives both the move toward
 * FogGoal and the fade.
 */
using UnityEngine;

public class Fog : MonoBehaviour
{
    [HideInInspector]
    public bool CheckFinished;

    private Vector3 MyLocalPos;
    private float StartTime;

    private float FogGoal;

    [Header("煙霧移動速度")]
    public float speed;

    // Use this for initialization
    void Start()
    {
        CheckFinished = false;
        MyLocalPos = transform.localPosition;

        // The goal lies on the object's own side, between its x and ±300, so pieces drift outward;
        // an x of 0 counts as the right side.
        if(MyLocalPos.x >= 0)
        {
            FogGoal = Random.Range(MyLocalPos.x, 300f);
        }
        else
        {
            FogGoal = Random.Range(-300f, MyLocalPos.x);
        }



    }

    // Update is called once per frame
    void Update()
    {
        if (CheckFinished == true)
        {
            FogMove();
            FogDisappear();
        }
    }

    private void OnMouseDown()
    {
        GetComponent<Collider2D>().enabled = false;

        CheckFinished = true;

        StartTime = Time.time;
    }

    void FogMove()
    {
        float speedcount = speed * (Time.time - StartTime);

        float newposx = Mathf.Lerp(MyLocalPos.x, FogGoal, speedcount);

        transform.localPosition = new Vector3(newposx, MyLocalPos.y, 0);

    }

    void FogDisappear()
    {
        float speedcount = speed * (Time.time - StartTime);

        float newalpha = Mathf.Lerp(1, 0, speedcount);

        SpriteRenderer sr = GetComponentInChildren<SpriteRenderer>();
        // Example: with speed 0.5, one second after the click the fraction is 0.5, so the alpha is
        // 255*0.5 = 127.5, truncated to 127.
        byte alpha = (byte)(255 * newalpha);
        sr.color = new Color32(255, 255, 255, alpha);

    }



}
