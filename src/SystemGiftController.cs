/*
 * Offers a random gift and records its kind in GameManager.BonusGift. Start draws a number from 0
 * to 9: 0 to 6 (70%) shows coins scaled by progress, and 7 to 9 (30%) shows ten diamonds. OK plays
 * a rewarded video and removes the panel at once; NO shrinks the board and then destroys it.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class SystemGiftController : MonoBehaviour
{
    private void Start()
    {
        this.board.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        this.board.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear);
        // The integer Random.Range excludes its upper bound, so results run from 0 to 9.
        this.randomGift = UnityEngine.Random.Range(0, 10);
        if (this.randomGift <= 6)
        {
            this.CoinAndDiamond.SetSprite("coin");
            // The coin amount steps with key_stage: below 10 gives 2500, then 3500, 4500 and 6000,
            // and 8000 from 40 up; for example, key_stage 25 shows 4500.
            if (GameManager.key_stage < 10)
                this.textMesh.text = "x 2500";
            else
            if (GameManager.key_stage < 20)
                this.textMesh.text = "x 3500";
            else
                if (GameManager.key_stage < 30)
                this.textMesh.text = "x 4500";
            else
                    if (GameManager.key_stage < 40)
                this.textMesh.text = "x 6000";
            else
                this.textMesh.text = "x 8000";
            // BonusGift 0 stands for coins and 1 for diamonds.
            GameManager.BonusGift = 0;
        }
        else
        {
            this.CoinAndDiamond.SetSprite("diamond");
            this.textMesh.text = "x 10";
            GameManager.BonusGift = 1;
        }
        this.textMesh.Commit();
    }

    private void OnClickOK()
    {
        AudioController.Instance.SoundButtonAll();
        AdsVideoController.ShowRewardedVideo();
        UnityEngine.Object.Destroy(base.gameObject);
    }

    private void OnclickNO()
    {
        AudioController.Instance.SoundButtonAll();
        this.board.transform.DOScale(new Vector3(0.1f, 0.1f, 0.1f), 0.25f).SetEase(Ease.Linear).OnComplete(this.Delete);
    }

    private void Delete()
    {
        UnityEngine.Object.Destroy(base.gameObject);
    }

    public GameObject board;

    private int randomGift;

    public tk2dSprite CoinAndDiamond;

    public tk2dTextMesh textMesh;
}
