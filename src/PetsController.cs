/*
 * Makes a pet follow the player and, when isAuto is 1, fly to nearby dropped items and collect
 * them. Update first chooses a mode. With a live item target, the pet moves straight to the item.
 * Otherwise it trails the player: it steps toward a point beside and above the player when more
 * than 1 unit away, and tweens into place behind the player when close. isMove and _tweenMove
 * together keep only one settle tween running, and ChangeIsMove lets a new one start. Collection
 * happens in the trigger callback, which updates GameManager counters and removes the item from
 * ListItemDrop.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class PetsController : MonoBehaviour
{
    /// <summary>
    /// Only the value 1 enables item seeking and collection; any other value just follows the
    /// player.
    /// </summary>
    public int isAuto;
    /// <summary>
    /// Stage band, found by integer division of the stage by 10; it selects the potion bonus.
    /// </summary>
    private int ct;
    private int crrS;
    public tk2dSpriteAnimator anim;
    public PlayerController Player;
    private float distance;
    private float distance1;
    public bool isMove;
    private bool isGetCoin, isRight;
    private Tween _tweenMove;
    private GameObject _target;

    /// <summary>
    /// Potion amounts per stage band. Example: stage 25 gives ct 2, so each Hp or Mana pickup adds
    /// 1500.
    /// </summary>
    int[] bonusMH = { 300, 600, 1500, 2000, 3000, 3000 };
    /// <summary>
    /// Indexed by typePet in ChangeAnim; the UP names are used for any non-zero levelID.
    /// </summary>
    string[] nameAnim = { "Pet1", "Pet2", "Pet3", "Pet4", "Pet5", "Pet6" };
    string[] nameAnimUP = { "Pet1UP", "Pet2UP", "Pet3UP", "Pet4UP", "Pet5UP", "Pet6UP" };
    void Start()
    {
        ct = GameManager.stage / 10;
    }

    // Update is called once per frame
    void Update()
    {
        // Facing is copied from the player every frame, so Move and the settle tween follow the
        // player's current direction.
        isRight = Player.isright;
        distance = Mathf.Abs(transform.position.x - Player.transform.position.x);
        if (isAuto == 1)
        {
            if (_target == null)
            {
                FindTarget();
                isGetCoin = false;
            }
            else
            {
                distance1 = Mathf.Abs(transform.position.x - _target.transform.position.x);
                isGetCoin = true;
                // Any follow tween is cancelled while chasing an item, so it cannot pull the pet
                // back toward the player.
                _tweenMove.Kill();
                isMove = false;
            }
        }

        if (!isGetCoin)
        {
            // Beyond 1 unit horizontally the pet steps toward the player every frame; within that
            // distance, a one-off tween settles it 1 unit behind the player.
            if (distance > 1f)
            {
                _tweenMove.Kill();
                Move();
                
            }
            else
            {
                // isMove stops a new tween from being created every frame; it stays true until
                // ChangeIsMove or an item target clears it.
                if (!isMove)
                {
                    if (isRight)
                    {
                        // After the 0.5-second linear slide, OnComplete calls Move once more.
                        _tweenMove = transform.DOMoveX(Player.transform.position.x - 1f, 0.5F).SetEase(Ease.Linear).OnComplete(Move);
                        transform.localScale = new Vector3(-1, 1, 1);
                    }
                    else
                    {
                        _tweenMove = transform.DOMoveX(Player.transform.position.x + 1f, 0.5F).SetEase(Ease.Linear).OnComplete(Move);
                        transform.localScale = new Vector3(1, 1, 1);
                    }
                    isMove = true;
                }
            }
        }
        else
        {
            // The x scale is -1 while the target is to the right and 1 otherwise, the same
            // convention the follow code uses.
            if (transform.position.x < _target.transform.position.x)
                transform.localScale = new Vector3(-1, 1, 1);
            else
                transform.localScale = new Vector3(1, 1, 1);
            // Moves straight at the item at 5 units per second on both axes, unlike the follow
            // decision, which only uses the x distance.
            transform.position = Vector3.MoveTowards(transform.position, _target.transform.position, 5f * Time.deltaTime);
        }
    }

    private void Move()
    {
        // The target point is 1 unit behind the player's facing and 1.5 units above. Example: a
        // player at (10, 0) facing right gives (9, 1.5), and facing left gives (11, 1.5). Speed is
        // 3 units per second.
        if (isRight)
        {
            transform.position = Vector3.MoveTowards(transform.position, Player.transform.position - new Vector3(1f,-1.5f,0f), 3f * Time.deltaTime);
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.position = Vector3.MoveTowards(transform.position, Player.transform.position + new Vector3(1f, 1.5f, 0f), 3f * Time.deltaTime);
            transform.localScale = new Vector3(1, 1, 1);
        }
        isMove = true;
    }

    private void FindTarget()
    {
        for (int i = 0; i < GameManager.ListItemDrop.Count; i++)
        {
            // Null entries are skipped; the last item within 20 horizontal units wins, not the
            // closest.
            if (GameManager.ListItemDrop[i] != null)
            {
                distance1 = Mathf.Abs(transform.position.x - GameManager.ListItemDrop[i].transform.position.x);
                if (distance1 < 20f)
                {
                    _target = GameManager.ListItemDrop[i];
                }
            }
        }
    }

    public void ChangeIsMove()
    {
        _tweenMove.Kill();
        isMove = false;
    }
    public void ChangeAnim(int typePet,int levelID)
    {
        // levelID 0 plays the base animation and any other value plays the UP variant.
        if (levelID == 0)
        {
            anim.Play(nameAnim[typePet]);
        }
        else
        {
            anim.Play(nameAnimUP[typePet]);
        }
    }

    private void OnTriggerEnter2D(Collider2D target)
    {
        // Collection only happens in auto mode; pets in other modes pass through items.
        if (isAuto == 1)
        {
            if (target.gameObject.CompareTag("Item"))
            {
                AudioController.Instance.SoundTakeItem();
                target.gameObject.GetComponent<ItemDrop>().AddItemToList();
                // Each branch removes the item from ListItemDrop before destroying it, so
                // FindTarget won't pick it again. Once the object is destroyed, _target compares
                // equal to null and Update searches again.
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject);
            }
            else if (target.gameObject.CompareTag("JewelCraft"))
            {
                AudioController.Instance.SoundTakeItem();
                // Jewel tags index GameManager arrays by the dropped object's JewelDrop type.
                GameManager.JewelCraft[target.gameObject.GetComponent<JewelDrop>().type] += 1;
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject); 
            }else if (target.gameObject.CompareTag("JewelUp"))
            {
                AudioController.Instance.SoundTakeItem();
                GameManager.numberJewelUP[target.gameObject.GetComponent<JewelDrop>().type] += 1;
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject);
            }
            else if(target.gameObject.CompareTag("JewelUpMax"))
            {
                AudioController.Instance.SoundTakeItem();
                GameManager.numberJewelUPMax[target.gameObject.GetComponent<JewelDrop>().type] += 1;
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject);
            }
            else if (target.gameObject.CompareTag("Hp"))
            {
                AudioController.Instance.SoundTakeItem();
                // Potion pickups add the stage-band amount from bonusMH.
                GameManager.totalbottleHealth+= bonusMH[ct];
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject);
            }
            else if (target.gameObject.CompareTag("Mana"))
            {
                AudioController.Instance.SoundTakeItem();
                GameManager.totalbottleMana += bonusMH[ct];
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject);
            }
            else if (target.gameObject.CompareTag("Slender"))
            {
                AudioController.Instance.SoundTakeItem();
                GameManager.numberSlender++;
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject);
            }
            else if (target.gameObject.CompareTag("Candy"))
            {
                // Candy and IJewel pickups play no sound, unlike the other tags.
                GameManager.numberCandy++;
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject);
            }
            else if (target.gameObject.CompareTag("IJewel"))
            {
                GameManager.numberJewelIncrease[target.gameObject.GetComponent<JewelDrop>().type]++;
                GameManager.ListItemDrop.Remove(target.gameObject);
                Destroy(target.gameObject);
            }
        }


    }
}
