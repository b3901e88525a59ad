/*
 * Shows a short notice chosen by type, in Vietnamese or English depending on the device language,
 * then fades it out and destroys the object. Start sets the text for types 0 to 4; any other type
 * keeps the existing text. It then commits the mesh and starts displaytextMesh, which reschedules
 * itself every 0.1 seconds.
 */
using UnityEngine;

public class NotificeController : MonoBehaviour
{
    public tk2dTextMesh textMeshNotifice;
    public int type;
    void Start()
    {
        if (type == 0)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                textMeshNotifice.text = "Bạn phải bỏ đồ vào trước khi ép ngọc";
            else
                textMeshNotifice.text = "Error!";
        }
        else
            if (type == 1)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                textMeshNotifice.text = "Bạn cần mở thêm ô trống để ép ngọc";
            else
                textMeshNotifice.text = "You have not enough box";
        }
            else
                if (type == 2)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                textMeshNotifice.text = "Đã hết chỗ để ép ngọc";
            else
                textMeshNotifice.text = "You have not enough box";
        }
                else
                    if (type == 3)
        {

            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                textMeshNotifice.text = "Chúc mừng bạn đã ép ngọc thành công!";
            else
                textMeshNotifice.text = "Craft successfully!";
        }
        else
            if(type == 4)
        {
            if (Application.systemLanguage == SystemLanguage.Vietnamese)
                textMeshNotifice.text = "Bạn chưa phải là VIP!";
            else
                textMeshNotifice.text = "You are not VIP!";
        }
        // Commit is required for tk2dTextMesh to rebuild with the new text.
        textMeshNotifice.Commit();
        displaytextMesh();
    }

    private float alpha = 1f;
    void displaytextMesh()
    {
        // Alpha starts at 1 and drops 0.05 per tick, so it falls below zero after about twenty
        // ticks, roughly two seconds, and the object is destroyed then.
        alpha -= 0.05f;
        Invoke("displaytextMesh", 0.1f);
        textMeshNotifice.color = new Color(1, 1, 1, alpha);
        // The sliced backing sprite fades in step with the text while staying black.
        GetComponent<tk2dSlicedSprite>().color = new Color(0, 0, 0, alpha);
        if (alpha < 0)
            Destroy(gameObject);
    }
}
