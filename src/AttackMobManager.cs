/*
 * Runs a click-to-strike step: a weapon instance follows the mouse, swings on left click, and the
 * step is finished once every AttackMob below this object has been hit. OnEnable creates the
 * weapon from the Weapon prefab and caches its Collider2D and Animator; OnDisable destroys it, so
 * each enable starts with a fresh weapon. Each Update recounts the AttackMob flags and writes the
 * result into the parent StepTypeHybrid's ChildModuleFinished at this object's sibling index. It
 * then handles input and the weapon.
 */
using UnityEngine;

public class AttackMobManager : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        //-----將家裡的所有具有AttackMob腳本之物件指定到陣列中-----
        AttackMobs = GetComponentsInChildren<AttackMob>();

        //-----找到HybridStepType(在自己上一層)腳本-----
        HybridStepType = transform.parent.GetComponent<StepTypeHybrid>();

        //-----算自己的排序(如果是第4個流程-則為3)-----
        int TotalNum = transform.parent.childCount;
        // MyCount ends as this object's position among its siblings, e.g. the third child gives 2.
        for (int i = 0; i < TotalNum; i++)
        {
            //-----如果父類中的這個孩子是自己-----
            if (transform.parent.GetChild(i) == transform)
            {
                //-----編號相符-----
                MyCount = i;
            }
        }
    }

    void OnEnable()
    {
        //-----建立武器-----
        NowWeapon = Instantiate(Weapon).transform;
        NowWeaponCollider2D = NowWeapon.GetComponent<Collider2D>();
        NowWeaponAnimator = NowWeapon.GetComponent<Animator>();

    }


    void OnDisable()
    {
        //-----重置武器-----
        Destroy(NowWeapon.gameObject);
    }


    void Update()
    {

        //-----檢查 是否所有物件都完成-----
        CheckIsFinished();
        //-----回報給HybridStepType-----
        SetHybridStepType();

        //-----輸入 測試-----
        if (Input.GetMouseButtonDown(0))
        {
            //-----輸入攻擊行為-----
            InputAttack();
        }

        //-----持有攻擊行為-----
        if (NowWeaponAnimator.GetCurrentAnimatorStateInfo(0).IsName("Attack"))
        {
            // The weapon only collides while its animator is in the Attack state, so AttackMob
            // triggers fire only during a swing. During the swing it also stops following the
            // mouse and stays where the click happened.
            NowWeaponCollider2D.enabled = true;
        }
        else
        {
            NowWeaponCollider2D.enabled = false;
            //-----武器位置控制-----
            WeaponPosition();
        }

    }

    void WeaponPosition()
    {
        //-----武器位置-----
        Vector3 MousePosition = Input.mousePosition;
        // ScreenToWorldPoint treats z as the distance from the main camera, so the weapon sits 20
        // units in front of it under the cursor.
        MousePosition.z = 20.0f;
        MousePosition = Camera.main.ScreenToWorldPoint(MousePosition);

        //-----指派位置給武器-----
        NowWeapon.position = MousePosition;

    }


    void InputAttack()
    {
        //-----音效與動畫-----
        Utility.PlayOneShotAtGameObjectPosition(this.gameObject, AttackSound, 1.0f, 0.0f);
        NowWeaponAnimator.Play("Attack");
    }


    void CheckIsFinished()
    {
        //-----檢查 是否所有物件都完成-----
        int CountIndex = 0;

        //-----檢查 有多少物件回傳檢查結束-----
        for (int i = 0; i < AttackMobs.Length; i++)
        {
            bool Check = AttackMobs[i].CheckFinished;
            //-----檢查 玩家點過之物件與完成的數量一致-----
            if (Check)
            {
                //-----該數值呼應唯一ID-----
                CountIndex++;
            }
        }

        //-----確認CountIndex的數量與需要的數量一致-----
        if (CountIndex >= AttackMobs.Length)
        {
            // An empty AttackMobs array also ends here, since 0 >= 0.
            CheckFinished = true;
        }
        else
        {
            CheckFinished = false;
        }
    }

    //-----------------------------------------回報答對題數------------------------------------
    void SetHybridStepType()
    {
        //回報到ChildModuleFinished
        if (HybridStepType)
        {
            HybridStepType.ChildModuleFinished[MyCount] = CheckFinished;
        }
    }

    //=======================================================================

    private AttackMob[] AttackMobs;
    [HideInInspector]
    public bool CheckFinished = false;
    private StepTypeHybrid HybridStepType;
    private int MyCount = 0;

    [Header("武器預製物件")]
    public GameObject Weapon;
    public AudioClip AttackSound;
    //-----當前武器>-----
    private Transform NowWeapon;
    private Animator NowWeaponAnimator;
    private Collider2D NowWeaponCollider2D;
}
