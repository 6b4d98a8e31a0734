/*
 * While UserGameData.DataJustLoad is true, sets the child toggles from saved punch data on every
 * frame. The object's name picks the array: BasePunch reads QuitSmokPunch01, TeacherPunch reads
 * QuitSmokPunch02 and MustPunch reads QuitSmokPunch03; any other name leaves the toggles alone.
 * Child i is on exactly when entry i is non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class PunchToggleSetter : MonoBehaviour {

    private string MyName;
    private int childCount;

    // Use this for initialization
    void Start ()
    {
        // The name is read once at Start, so renaming the object later does not change which array
        // is used.
        MyName = gameObject.name;

        // Counted once at Start; each loop indexes both the children and the saved array up to
        // this count, so each array needs at least that many entries.
        childCount = transform.childCount;

    }
	
	// Update is called once per frame
	void Update ()
    {

        // SetIsOn repeats every frame while DataJustLoad stays true, overriding any toggle the
        // user changes in the meantime.
        if(UserGameData.DataJustLoad)
        {
            SetIsOn();
        }
		

	}

    public void SetIsOn()
    {

        if (MyName == "BasePunch")
        {
            for (int i = 0; i < childCount; i++)
            {
                if (UserGameData.UserSaveData.QuitSmokPunch01[i] == string.Empty || UserGameData.UserSaveData.QuitSmokPunch01[i] == null)
                {
                    transform.GetChild(i).GetComponent<Toggle>().isOn = false;
                }
                else
                {
                    transform.GetChild(i).GetComponent<Toggle>().isOn = true;
                }

            }
        }



        if (MyName == "TeacherPunch")
        {
            for (int i = 0; i < childCount; i++)
            {
                if (UserGameData.UserSaveData.QuitSmokPunch02[i] == string.Empty || UserGameData.UserSaveData.QuitSmokPunch02[i] == null)
                {
                    transform.GetChild(i).GetComponent<Toggle>().isOn = false;
                }
                else
                {
                    transform.GetChild(i).GetComponent<Toggle>().isOn = true;
                }

            }
        }

        if (MyName == "MustPunch")
        {
            for (int i = 0; i < childCount; i++)
            {
                if (UserGameData.UserSaveData.QuitSmokPunch03[i] == string.Empty || UserGameData.UserSaveData.QuitSmokPunch03[i] == null)
                {
                    transform.GetChild(i).GetComponent<Toggle>().isOn = false;
                }
                else
                {
                    transform.GetChild(i).GetComponent<Toggle>().isOn = true;
                }

            }
        }

    }
}
