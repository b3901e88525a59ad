/*
 * A stage button on the stage-select map. Its sprite, star, collider and "world-stage" label are
 * set from its zero-based indexStage compared with GameManager.key_stage, the current stage. Every
 * tenth index (9, 19, ...) is a boss stage. A click records the stage in GameManager.stage and
 * opens the Battle prefab under the object tagged "Info".
 */
using UnityEngine;

 public class StageController : MonoBehaviour {

    public  int indexStage;

    public  tk2dTextMesh textMeshStage;

    public  tk2dSprite Sprite;

    public  GameObject pointMid;

    public GameObject _star;

    void Start (){ 
        pointMid = GameObject.FindGameObjectWithTag("Info");

        // (indexStage+1)%10 is 0 only for boss stages, so this branch handles ordinary ones.
        if((indexStage+1) %10 != 0)
        {
            if(indexStage <= GameManager.key_stage)
            {
                // The current stage gets an arrow 1.5 units above it and a selection marker;
                // stages before it show as cleared with a star.
                if (indexStage == GameManager.key_stage)
                {
                    Sprite.SetSprite("stageIcon1");

                    Instantiate(Resources.Load("SelectStage/ArrowStage"), transform.position + new Vector3(0,1.5f,0), Quaternion.identity);
                    Instantiate(Resources.Load("SelectStage/Select"), transform.position, Quaternion.identity);
                    
                    _star.SetActive(false);
                }
                else if (indexStage < GameManager.key_stage)
                {
                    Sprite.SetSprite("stageIcon2");
                    _star.SetActive(true);
                }
            }
            else 
            {
                // Stages beyond key_stage are locked: they stop taking clicks and are drawn at 40%
                // alpha.
                GetComponent<BoxCollider>().enabled = false;
                Sprite.color = new Color (1f, 1f, 1f, 0.4f);
                _star.SetActive(false);
            }
        }
        else
        {
            Sprite.SetSprite("stageIconBoss");
            
            // A boss stage is locked only when it is past key_stage; it never shows a star or the
            // current-stage arrow.
            if (indexStage > GameManager.key_stage)
            {
                GetComponent<BoxCollider>().enabled = false;
                Sprite.color = new Color (1f, 1f, 1f, 0.4f);
            }
            
            _star.SetActive(false);
        }

        if((indexStage+1) %10 != 0)
        {
            // Index 13 gives 13/10+1 = 2 and (14)%10 = 4, so the label is "2-4".
            textMeshStage.text = (indexStage/10 + 1).ToString() + "-" + ((indexStage + 1)%10).ToString();
        }
        else{
            // Bosses need their own label because (indexStage+1)%10 is 0; index 19 becomes "2-10",
            // not "2-0".
            textMeshStage.text = (indexStage/10 +1).ToString() + "-10";
        }

        // The tk2d text mesh shows the new text only after Commit.
        textMeshStage.Commit();
    }

     void OnclickMySeft(){

        AudioController.Instance.SoundButtonAll();
        GameManager.stage = indexStage;
        GameObject battle = Instantiate(Resources.Load("SelectStage/Battle")) as GameObject;
        battle.transform.parent = pointMid.transform;
        battle.transform.localPosition = Vector3.zero;
     }
 }
