/*
 * A card that, when clicked, marks itself finished, plays its DrawCard animation and turns off its
 * collider so it takes no second click. Start sizes that 2D box collider to the RectTransform so
 * OnMouseDown can fire.
 */
using UnityEngine;

public class DrawCard : MonoBehaviour
{
    [HideInInspector]
    public bool CheckFinished;

    void Start ()
    {
        BoxCollider2D box2d = gameObject.AddComponent<BoxCollider2D>();
        box2d.size = GetComponent<RectTransform>().sizeDelta;
    }
	
    private void OnMouseDown()
    {
        Debug.Log("Hit");
        CheckFinished = true;

        Animator ani = GetComponent<Animator>();
        ani.Play("DrawCard");

        GetComponent<BoxCollider2D>().enabled = false;
    }

    public void DisableCardBack()
    {
        transform.GetChild(0).gameObject.SetActive(false);
    }
}
