/*
 * Shows a pet in the list by playing its animation, and hands it to the pet info dialog when
 * clicked. SetInfo copies the pet's fields from DataController and picks the clip. SetAgain
 * re-reads only levelID from the same Pets object to refresh the clip. Start must have found the
 * InfoPet-tagged object before a click arrives.
 */
using UnityEngine;

public class PetInUse : MonoBehaviour
{
    public int PetID;
    public int levelID;
    public int typePet;
    public int PosInList;

    private string[] namePet = new string[]
    {
        "Pet1",
        "Pet2",
        "Pet3",
        "Pet4",
        "Pet5",
        "Pet6"
    };

    private string[] namePetUP = new string[]
    {
        "Pet1UP",
        "Pet2UP",
        "Pet3UP",
        "Pet4UP",
        "Pet5UP",
        "Pet6UP"
    };
    private GameObject InfoPet;
    private InfoPet Pets;
    public tk2dSpriteAnimator animPet;

    void Start()
    {
        InfoPet = GameObject.FindGameObjectWithTag("InfoPet");
    }
    
    public void SetInfo(int id)
    {
        Pets = DataController.GetPetsByID(id);

        PetID = Pets.petID;
        levelID = Pets.levelID;
        typePet = Pets.typePet;
        PosInList = Pets.posList;

        SetAnim();
    }

    private void SetAnim()
    {
        // Level 0 plays the base clip; any higher level plays the UP clip for the same typePet.
        if (levelID == 0)
        {
            animPet.Play(namePet[typePet]);
        }

        else
        {
            animPet.Play(namePetUP[typePet]);
        }
    }

    public void SetAgain()
    {
        levelID = Pets.levelID;
        SetAnim();
    }

    public void OnclickMyseft()
    {
        InfoPet.GetComponent<DialogPetController>().typeClick = 1;
        InfoPet.transform.localPosition = new Vector3(0, 0, -2);
        InfoPet.GetComponent<DialogPetController>().GetInfo(PetID);
        InfoPet.GetComponent<DialogPetController>().IconItem = this.gameObject;
        InfoPet.GetComponent<DialogPetController>().numberinList = PosInList;
    }
}
