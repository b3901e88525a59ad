/// <summary>
/// A plain record of seven int fields for one pet. Create copies its arguments into them in
/// declaration order without checks, so swapped int arguments go unnoticed.
/// </summary>
public class InfoPet
{
    public int petID;
    public int levelID;
    public int typePet;
    public int typeCha;
    public int posList;
    public int isUse;
    public int isAuto;

    public static InfoPet Create(int petID, int levelID, int typePet, int typeCha, int posList, int isUse, int isAuto)
    {
        InfoPet pet = new InfoPet();
        pet.petID = petID;
        pet.levelID = levelID;
        pet.typePet = typePet;
        pet.typeCha = typeCha;
        pet.posList = posList;
        pet.isUse = isUse;
        pet.isAuto = isAuto;
        return pet;
    }
}
