/*
 * Drives the pre-battle panel for GameManager.stage. Start loads the Spine skeleton named by the
 * last entry of that stage's DataInstanceEnemy row, then scales the board up from 0.1 over 0.25
 * seconds. When that tween ends, InstanceImageBonus writes the stage title and lays out bonus
 * icons. If Tutorial is 0, it also spawns the tutorial hand aimed at the battle button. Close
 * reverses the scale tween and destroys the panel; Battle loads the LoadingGamePlay scene.
 */
using System;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using UnityEngine.SceneManagement;

public class BattleController : MonoBehaviour
{
    private void Start()
    {
        this.crrstg = GameManager.stage;
        // The enemy shown is the final element of the stage's enemy row; an empty row would throw
        // here.
        this.indexAnim = GameManager.DataInstanceEnemy[this.crrstg][GameManager.DataInstanceEnemy[this.crrstg].Length - 1];
        this.SKDAnim = (Resources.Load("SkeletonEnemy/" + this.indexAnim) as SkeletonDataAsset);
        this.skeleton.skeletonDataAsset = this.SKDAnim;
        // Reset followed by Initialize(true) rebuilds the skeleton from the newly assigned asset
        // instead of keeping the previous one.
        this.skeleton.skeletonDataAsset.Reset();
        this.skeleton.Initialize(true);
        this.board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        this.board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear).OnComplete(this.InstanceImageBonus);
    }
    private void tutorial1()
    {
        tu = (UnityEngine.Object.Instantiate(Resources.Load("Tutorial")) as GameObject);
        tu.transform.position = new Vector3(btnBattle.position.x, btnBattle.position.y, -5);
        // Pointing the hand at this object lets TutorialController call Onclickbattle when the
        // hand is tapped.
        tu.GetComponent<TutorialController>()._target = this.gameObject;
    }
    private void InstanceImageBonus()
    {
        // Stages 0 to 49 show "Stage map-slot"; for example, crrstg 23 gives map 23 / 10 + 1 = 3
        // and slot 24 % 10 = 4, so "Stage 3-4".
        if (this.crrstg < 50)
        {
            if ((this.crrstg + 1) % 10 != 0)
            {
                this.textMeshStage.text = "Stage " + (this.crrstg / 10 + 1).ToString() + "-" + ((this.crrstg + 1) % 10).ToString();
            }
            else
            {
                // When crrstg + 1 is a multiple of 10 the slot would compute as 0, so it is
                // written as 10; for example, crrstg 29 shows "Stage 3-10".
                this.textMeshStage.text = "Stage " + (this.crrstg / 10 + 1).ToString() + "-10";
            }
        }
        else
            switch (this.crrstg)
            {
                case 50:
                    this.textMeshStage.text = "Endless";
                    break;
                case 51:
                    // Stages 51 to 55 each read their own floorEndless entry, index crrstg - 51.
                    this.textMeshStage.text = "Forest\n\nFloor " + GameManager.floorEndless[0].ToString();
                    break;
                case 52:
                    this.textMeshStage.text = "Evil\n\nFloor " + GameManager.floorEndless[1].ToString();
                    break;
                case 53:
                    this.textMeshStage.text = "Freeze \n\nFloor " + GameManager.floorEndless[2].ToString();
                    break;
                case 54:
                    this.textMeshStage.text = "Volcano \n\nFloor " + GameManager.floorEndless[3].ToString();
                    break;
                case 55:
                    this.textMeshStage.text = "Mountain \n\nFloor " + GameManager.floorEndless[4].ToString();
                    break;
            }
        this.textMeshStage.Commit();
        // Only the first eight bonuses get an icon, spaced 0.7 apart starting at x -2.45, so the
        // eighth sits at 2.45; any further entries are skipped.
        for (int i = 0; i < GameManager.DataBonusStage[this.crrstg].Length; i++)
        {
            if (i < 8)
            {
                GameObject bonus = UnityEngine.Object.Instantiate<GameObject>(this.spriteBonus);
                bonus.transform.parent = this.board.transform;
                bonus.transform.localPosition = new Vector3(-2.45f + 0.7f * i, -0.8f, 0f);
                bonus.GetComponent<tk2dSprite>().SetSprite(GameManager.nameSpritebonus[GameManager.DataBonusStage[this.crrstg][i]]);
            }
        }
        if (GameManager.Tutorial == 0)
        {
            tutorial1();
        }
    }

    public void OnclickClose()
    {
        AudioController.Instance.SoundButtonAll();
        // The panel is destroyed only after the shrink tween completes, so it stays visible while
        // closing.
        this.board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(this.Delete);
    }

    private void Delete()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public void Onclickbattle()
    {
        AudioController.Instance.SoundButtonAll();
        SceneManager.LoadScene("LoadingGamePlay");
    }

    public GameObject board;

    private int crrstg;

    private int indexAnim;

    public SkeletonAnimation skeleton;

    private SkeletonDataAsset SKDAnim;

    public GameObject spriteBonus;

    public tk2dTextMesh textMeshStage;
    private GameObject tu;
    public Transform btnBattle;
}
