/*
 * Shows one pet icon and, on click, opens the pet dialog tagged InfoPet for it. SetData reads the
 * pet from DataController and plays its animation. SetAgain re-reads only levelID from the stored
 * pet and replays it.
 */
using UnityEngine;

public class InfoPetController : MonoBehaviour
{
    public int PetID;
    public int levelID;
    public int typePet;
    public int PosInList;
    GameObject InfoPet;
    InfoPet Pets;
    /// <summary>
    /// Both arrays are indexed by typePet, so it must be 0..5.
    /// </summary>
    string[] namePet = new string[] { "Pet1","Pet2","Pet3","Pet4","Pet5","Pet6" };
    string[] namePetUP = new string[] { "Pet1UP", "Pet2UP", "Pet3UP", "Pet4UP", "Pet5UP", "Pet6UP" };
    public tk2dSpriteAnimator animPet;
    void Start()
    {
        InfoPet = GameObject.FindGameObjectWithTag("InfoPet");
    }

    public void OnclickMyseft()
    {
        AudioController.Instance.SoundButtonAll();
        InfoPet.GetComponent<DialogPetController>().typeClick = 0;
        InfoPet.transform.localPosition = new Vector3(0, 0, -2);
        InfoPet.GetComponent<DialogPetController>().GetInfo(PetID);
        InfoPet.GetComponent<DialogPetController>().IconItem = gameObject;
        InfoPet.GetComponent<DialogPetController>().numberinList = PosInList;
    }

    public void SetData(int id)
    {
        Pets = DataController.GetPetsByID(id);
        PetID = Pets.petID;
        levelID = Pets.levelID;
        typePet = Pets.typePet;
        PosInList = Pets.posList;
        SetImage();
    }
    public void SetImage()
    {
        // Level 0 plays the base clip and any other level the UP clip; for example, typePet 2 at
        // level 1 plays Pet3UP.
        if(levelID == 0)
        {
            animPet.Play(namePet[typePet]);
        }else
        {
            animPet.Play(namePetUP[typePet]);
        }
    }
    public void SetAgain()
    {
        levelID = Pets.levelID;
        SetImage();
    }
}
