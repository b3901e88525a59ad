/*
 * Lays out one map's ten stage markers and handles taps on the map's extra challenge. On Start,
 * InstanceStage clones the SelectStage/Stage prefab ten times as siblings of this object. It
 * places each clone at a position from the posLocalStage row chosen by idMap and gives it a global
 * stage index. OnclickMapAn compares GameManager.key_stage with the map's last stage. If the map
 * is still locked it shows a popup in the device language; otherwise it sets GameManager.stage and
 * spawns the Battle prefab under pointMid, which SelectStageController assigns right after
 * instantiating this background.
 */
using System;
using UnityEngine;

public class Background : MonoBehaviour
{
    private void Start()
    {
        this.InstanceStage();
    }

    private void InstanceStage()
    {

        for (int i = 0; i < 10; i++)
        {
            // The stg field holds only the most recently created marker; earlier markers are
            // reachable only through the hierarchy.
            this.stg = (UnityEngine.Object.Instantiate(Resources.Load("SelectStage/Stage")) as GameObject);
            // Parenting to this object's parent rather than to this object makes the markers
            // siblings of the background, so the positions below are in the parent's space.
            this.stg.transform.parent = base.transform.parent;
            this.stg.transform.localScale = new Vector3(1f, 1f, 1f);
            // idMap must be 0 to 4, one per row of posLocalStage, and every row has exactly ten
            // entries to match the loop bound.
            this.stg.transform.localPosition = this.posLocalStage[this.idMap][i];
            // Global index: map 2, slot 3 gives 2 * 10 + 3 = 23, so each map owns its own block of
            // ten indices.
            this.stg.GetComponent<StageController>().indexStage = this.idMap * 10 + i;
        }
    }

    private void OnclickMapAn()
    {
        AudioController.Instance.SoundButtonAll();
        // A map is open once key_stage reaches (idMap + 1) * 10; for idMap 1, any key_stage below
        // 20 shows the locked popup.
        if (GameManager.key_stage < (this.idMap + 1) * 10)
        {
            // Vietnamese devices get Vietnamese text and every other language gets English; in
            // both cases the Ok and dismiss callbacks are empty, so the popup only informs.
            if(Application.systemLanguage == SystemLanguage.Vietnamese)
            {
                MNPopup pop = new MNPopup("Chưa đủ sức mạnh!", "Hãy vượt qua màn 10 của cửa ải này để có thể chinh phục thử thách này!");
                pop.AddAction("Ok", delegate ()
                {
                });
                pop.AddDismissListener(delegate ()
                {
                });
                pop.Show();
          
            }
            else
            {
                // For idMap 1 this reads "Please clear stage 2-10 to unlock this stage!".
                MNPopup pop = new MNPopup("Stage Locked!", "Please clear stage " + (this.idMap+1) +"-10 to unlock this stage!");
                pop.AddAction("Ok", delegate ()
                {
                });
                pop.AddDismissListener(delegate ()
                {
                });
                pop.Show();

            }
        }
        else
        {
            // Maps 0 to 4 become stages 51 to 55, which BattleController turns into the titled
            // floor labels.
            GameManager.stage = 51 + this.idMap;
            // BattleController reads GameManager.stage in its own Start, so the stage has to be
            // set before this panel is created.
            GameObject battle = (UnityEngine.Object.Instantiate(Resources.Load("SelectStage/Battle")) as GameObject);
            battle.transform.parent = this.pointMid;
            battle.transform.localPosition = Vector3.zero;
        }
    }

    /// <summary>
    /// Public, so it can be set in the Inspector; it picks both the posLocalStage row and the block
    /// of stage indices.
    /// </summary>
    public int idMap;

    private GameObject stg;

    public Transform pointMid;

    /// <summary>
    /// Local positions of the ten stage markers, one row per map, indexed by idMap and then by
    /// slot.
    /// </summary>
    private Vector3[][] posLocalStage = new Vector3[][]
    {
        new Vector3[]
        {
            new Vector3(-5.8f, -0.25f, 0f),
            new Vector3(-4.75f, -0.45f, 0f),
            new Vector3(-3.45f, 0f, 0f),
            new Vector3(-2.4f, 0.7f, 0f),
            new Vector3(-1.4f, -0.3f, 0f),
            new Vector3(0.3f, -0.6f, 0f),
            new Vector3(1.4f, 0.6f, 0f),
            new Vector3(3.2f, 1f, 0f),
            new Vector3(3.6f, -0.3f, 0f),
            new Vector3(5.45f, 0.15f, 0f)
        },
        new Vector3[]
        {
            new Vector3(-5.9f, 0.1f, 0f),
            new Vector3(-4.5f, 0.4f, 0f),
            new Vector3(-3.9f, -0.7f, 0f),
            new Vector3(-2.2f, -0.55f, 0f),
            new Vector3(-0.9f, -0.3f, 0f),
            new Vector3(-0.2f, 0.8f, 0f),
            new Vector3(1.9f, -0.65f, 0f),
            new Vector3(3.1f, -0.25f, 0f),
            new Vector3(4.2f, 0.15f, 0f),
            new Vector3(5.45f, 0.1f, 0f)
        },
        new Vector3[]
        {
            new Vector3(-5.8f, -0.25f, 0f),
            new Vector3(-4.5f, -0.28f, 0f),
            new Vector3(-3.3f, 0.56f, 0f),
            new Vector3(-1.86f, 0.62f, 0f),
            new Vector3(-0.8f, 0.36f, 0f),
            new Vector3(0.25f, -0.7f, 0f),
            new Vector3(1.8f, -0.5f, 0f),
            new Vector3(2.8f, 0.55f, 0f),
            new Vector3(4f, -0.28f, 0f),
            new Vector3(5.77f, 0.24f, 0f)
        },
        new Vector3[]
        {
            new Vector3(-5.8f, -0.17f, 0f),
            new Vector3(-4.4f, 0.16f, 0f),
            new Vector3(-2.9f, -0.44f, 0f),
            new Vector3(-1.4f, -0.47f, 0f),
            new Vector3(-1.8f, 0.77f, 0f),
            new Vector3(-0.53f, 0.68f, 0f),
            new Vector3(2.44f, -0.63f, 0f),
            new Vector3(3.7f, -0.75f, 0f),
            new Vector3(3.84f, 0.43f, 0f),
            new Vector3(5.6f, 0.33f, 0f)
        },
        new Vector3[]
        {
            new Vector3(-5.95f, 0.14f, 0f),
            new Vector3(-4.37f, -0.35f, 0f),
            new Vector3(-4f, 0.88f, 0f),
            new Vector3(-2.42f, 1f, 0f),
            new Vector3(-1.8f, -0.33f, 0f),
            new Vector3(-0.26f, -0.66f, 0f),
            new Vector3(1.35f, -0.54f, 0f),
            new Vector3(2.54f, 0.35f, 0f),
            new Vector3(4.11f, 0.31f, 0f),
            new Vector3(5.6f, 0.33f, 0f)
        }
    };
}
