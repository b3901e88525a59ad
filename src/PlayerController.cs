/*
 * Runs a two-character player, a boy and a girl who share one body, in a side-scrolling combat
 * scene. Start copies each character's stats out of GameManager. Input handlers (OnMoveJoy,
 * OnclickAttack, OnclickJump, OnclickSkill) only set flags, and Update reads those flags each
 * frame to choose velocity and Spine animations. Spine events reach ActiveSkill, which spawns
 * bullets or hits enemies in GameManager.Enemy, and AnimationComplete and CheckFinish clear the
 * action flags. The active character's values sit in shared fields (health, mana, atkPhy, ...)
 * mirrored into per-character fields; OnclickChangePlayer swaps them when the first character
 * dies, and a second death calls _UIGamePlay.Lose.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{

    /// <summary>
    /// Set by OnclickAttack and cleared by CheckFinish. While it is true, Update plays attack
    /// animations and ignores movement input unless isSkill33 is also set.
    /// </summary>
    bool isAttack = false;
    bool isAttacking = false;
    bool isDeathAll = false;
    bool isDeath = false;
    /// <summary>
    /// chuyen is set by the "chuyen" Spine event in ActiveSkill, together with numberAttack. It
    /// lets Update move the boy's combo on to attackTwo and attackThree.
    /// </summary>
    bool chuyen = false;
    /// <summary>
    /// isJump is set by OnclickJump and cleared on landing or in CheckFinish. isJump2 is set by
    /// Update whenever the body falls faster than 0.5 units per second.
    /// </summary>
    bool isJump = false;
    bool isJump2 = false;
    bool isJumping = false;
    /// <summary>
    /// isNga is set with a 3 in 100 chance on a hit, via Random.Range(0,100) &gt; 96. EndFallDown
    /// clears it after 2 s, and so does AfterChange. While it is set, movement, attack, jump and
    /// skills are blocked and hits deal no damage.
    /// </summary>
    bool isNga = false;
    bool isMove = false;
    /// <summary>
    /// isSkill covers a button skill's skillShow animation, isSkill22 the girl's airborne attack
    /// and isSkill33 the boy's airborne attack. CheckFinish clears all three.
    /// </summary>
    bool isSkill;
    bool isSkill22;
    bool isSkill33;
    /// <summary>
    /// isHurt is set by the status effects (Sock, Ice, Skull, CheckTroi) and blocks movement and
    /// input. isHurtH only limits the hurt sound to once per second.
    /// </summary>
    bool isHurt = false;
    bool isHurtH = false;
    /// <summary>
    /// While true, get_HitEnemy ignores all hits. It is raised at the start of a character swap and
    /// lowered by AfterChange 2 s after the new character lands.
    /// </summary>
    bool isShield = false;
    /// <summary>
    /// Set when expTransform reaches 200 and cleared by EndGhost 10 s later. While it is true,
    /// Update enables SkeletonGhost and OnclickChangePlayer refuses to swap.
    /// </summary>
    bool isGhost = false;
    /// <summary>
    /// Allows ForceUP to push only once per airborne period; OnCollisionEnter2D resets it on
    /// landing.
    /// </summary>
    bool isUP = false;
    /// <summary>
    /// Counts jump presses since the last landing. Update acts only on 1 (first jump) and 2 (second
    /// jump), so any further presses do nothing.
    /// </summary>
    int countJump = 0;
    /// <summary>
    /// Boy's combo step, 0 to 2. It is advanced by the "chuyen" event and reset by CheckFinish.
    /// </summary>
    int numberAttack = 0;
    int damagePlayer = 0;
    int countskill = 0;
    /// <summary>
    /// Button index read from the button's IndexController in OnclickSkill. It is read again when
    /// the skillShow "attack" event fires, so it must not change in between.
    /// </summary>
    int indexSkill;
    /// <summary>
    /// 0 while the first character lives and 1 after the first death. Reaching 2 ends the run.
    /// </summary>
    int countDead = 0;
    /// <summary>
    /// Scratch value written by AttackSword and AttackSword2 for each enemy checked.
    /// </summary>
    float distance;
    /// <summary>
    /// Height above the platform below. Update uses it to shrink the shadow.
    /// </summary>
    float distanceFly = 0;
    /// <summary>
    /// Per-character values. health and mana hold the active character's copy, and every change is
    /// written to both so that a swap restores the right numbers.
    /// </summary>
    float healthBoy;
    float healthGirl;
    float healthMaxBoy;
    float healthMaxGirl;
    float manaBoy;
    float manaGirl;
    /// <summary>
    /// Active character's mana, compared against the skill costs and the jump-attack cost.
    /// </summary>
    float mana;
    float manaMaxBoy;
    float manaMaxGirl;
    float critBoy;
    float critGirl;
    /// <summary>
    /// Active character's health. get_HitEnemy ends the character when it reaches 0 or less.
    /// </summary>
    float health;
    /// <summary>
    /// Active character's progress toward the transformed state (threshold 200). The per-character
    /// copies below are restored into it on a swap.
    /// </summary>
    float expTransform;
    float expTransformGirl = 0;
    float expTransformBoy = 0;
    /// <summary>
    /// Denominators for the health and mana bar fractions. They are switched to the other
    /// character's maxima on a swap.
    /// </summary>
    float currentHealthMaxPlayer;
    float currentManaMaxPlayer;
    /// <summary>
    /// Boy's stats copied from GameManager by SetDataBoyGirl; the attack values include the
    /// support-item multiplier.
    /// </summary>
    int damageBoy;
    int atkPhyBoy;
    int atkMagicBoy;
    int defPhyBoy;
    int defMagicBoy;
    int dodgeBoy;

    /// <summary>
    /// Girl's stats, filled the same way as the boy's.
    /// </summary>
    int damageGirl;
    int atkPhyGirl;
    int atkMagicGirl;
    int defPhyGirl;
    int defMagicGirl;
    int dodgeGirl;

    /// <summary>
    /// Active character's combat stats, overwritten from one of the two sets above on a swap.
    /// </summary>
    int defPhy;
    int defMagic;
    int atkPhy;
    int atkMagic;
    int dodge;
    /// <summary>
    /// Support-item multipliers. Each is 1, or 2 when SetDataBoyGirl consumed the matching item
    /// this run.
    /// </summary>
    int hesoH;
    int hesoMana;
    int hesoD;
    /// <summary>
    /// Stage divided by 10, used as an index into bonusMH. For example, stage 23 gives ct 2, so a
    /// bottle pickup adds 1500.
    /// </summary>
    int ct;
    int crrS;
	/// <summary>
	/// Jump-attack mana cost, 10% of the starting maximum mana truncated to int. For example, a
	/// maximum of 1234 costs 123. It is computed once in SetDataBoyGirl.
	/// </summary>
	int manaUseSkillJumpB;
	int manaUseSkillJumpG;
    /// <summary>
    /// Mana cost per skill button 0 to 3. It is checked in OnclickSkill and used to dim
    /// unaffordable icons.
    /// </summary>
    int[] manaSkillGirl = new int[] {180,800, 1500, 3000 };
	int[] manaSkillBoy = new int[] {150,500, 800,800 };
	/// <summary>
	/// Cooldown in seconds per skill button. It is copied into numbercoolDownG/B when the skill is
	/// cast.
	/// </summary>
	float[] maxcoolDownG = new float[] { 2, 10, 15 ,20 };
	float[] maxcoolDownB= new float[] { 5, 10, 15,20 };
	/// <summary>
	/// Per-slot experience factor for SetUplevelSkill: a slot levels up when its exp reaches factor
	/// × current level. For example, a boy's slot 1 at level 3 needs 20 × 3 = 60.
	/// </summary>
	int[] maxLevelSkillBoy = new int[] { 10, 20, 25, 30 ,35,40};
    int[] maxLevelSkillGirl = new int[] { 45, 15, 45, 25, 30,35};
    /// <summary>
    /// Remaining cooldown per button. SetClipCoolDown counts both arrays down every frame, so the
    /// inactive character's cooldowns keep running.
    /// </summary>
    float[] numbercoolDownG = new float[4];
    float[] numbercoolDownB= new float[4];
	/// <summary>
	/// Amount added to the health or mana bottle pool per pickup, indexed by ct.
	/// </summary>
	int[] bonusMH = new int[] { 300, 600, 1500, 2000, 3000,3000 };
    /// <summary>
    /// tk2d sprite names for each skill button, set by SetSpriteIconSkill.
    /// </summary>
    string[] skillBoy = new string[] { "ui_skillScene_imgUI_skillIcon01", "ui_skillScene_imgUI_skillIcon03", "ui_skillScene_imgUI_skillIcon04", "ui_skillScene_imgUI_skillIcon05" };
    string[] skillGirl = new string[] { "ui_skillScene_imgUI_skillIcon11", "ui_skillScene_imgUI_skillIcon13", "ui_skillScene_imgUI_skillIcon14", "ui_skillScene_imgUI_skillIcon15" };
    public tk2dSprite[] spriteIConSkill;
    public tk2dTextMesh textMeshHealth;
    public tk2dTextMesh textMeshhealthMax;
    public tk2dTextMesh textMeshMana;
    public tk2dTextMesh textMeshManaMax;
    public tk2dTextMesh levelBoy;
    public tk2dTextMesh levelGirl;
    /// <summary>
    /// One cooldown overlay per skill button. Its length drives loops that index spriteIConSkill
    /// and the four-entry cost and cooldown arrays with the same index.
    /// </summary>
    public tk2dClippedSprite[] clipCoolDown;

    /// <summary>
    /// HUD bars drawn as tk2d clipped sprites. ClipRect.x runs from -1 (empty) to 0 (full), and
    /// partial updates shift it by amount ÷ maximum.
    /// </summary>
    public tk2dClippedSprite clipExp;
    public tk2dClippedSprite clipHealth;
    public tk2dClippedSprite clipMana;
    public tk2dClippedSprite clipTransform;

    /// <summary>
    /// Entry 0 is loaded for the boy and entry 1 for the girl in CompleteJumpOut.
    /// </summary>
    public SkeletonDataAsset[] skedata;
    /// <summary>
    /// Facing direction, set by OnMoveJoy. It decides which side bullets spawn on and which enemies
    /// AttackSword can reach.
    /// </summary>
    public bool isright = true;
    /// <summary>
    /// Gates both the jump block and the boy's later combo steps in Update. OnclickJump sets it
    /// true and OnclickAttack sets it false.
    /// </summary>
    bool isComplete = true;
    public SkeletonAnimation skeletonAnimationHead;
    /// <summary>
    /// Which character is active. It selects the stat set, the animations, the sounds and the skill
    /// set.
    /// </summary>
    bool isBoy = true;
    RaycastHit2D hit2D;
    /// <summary>
    /// Result of Update's downward box cast. It is compared against secondObject to decide whether
    /// the shadow stays visible.
    /// </summary>
    RaycastHit2D hitFollowPlatform;
    /// <summary>
    /// Offsets from posPlayer for the boy's skill 1. One strike spawns per entry, 0.1 s apart.
    /// </summary>
    Vector3[] posSkill1Boy = new Vector3[] { new Vector3(0, 0.5f), new Vector3(-2, 0.5f, 0), new Vector3(1.3f, 2, 0), new Vector3(-1.5f, 0, 0),
        new Vector3(-1.5f, 2.2f, 0), new Vector3(0, 2.3f, 0), new Vector3(1.5f, 0, 0) };
    /// <summary>
    /// Horizontal offsets for the boy's skill 2, added when facing right and subtracted when facing
    /// left.
    /// </summary>
    float[] posXSkill2Boy = new float[] { 1.4f, 2.4f, 3.4f, 4.4f, 5.4f,2.4f,4.4f,1.4f,2.4f };
    /// <summary>
    /// Offsets for the boy's skill 4. Even entries fire with isright 0 and odd entries with isright
    /// 1.
    /// </summary>
    Vector3[] posSkill4Boy = new Vector3[] { new Vector3(1.5f, 1.4f), new Vector3(-1.5f, 1.5f, 0), new Vector3(-1.8f, 3.2f, 0), new Vector3(1.8f, 3.2f, 0),
        new Vector3(-2.5f, 4.8f, 0), new Vector3(2.5f, 4.8f, 0), new Vector3(-3.5f, 6, 0), new Vector3(3.5f, 6, 0) };
    public UIGamePlayController _UIGamePlay;
    public PetsController Pets;
    public EquipmentController equip;
    Transform attack;
    public Rigidbody2D rigi;
    public GameObject bulletGirl,bulletSkill1Girl, bulletSkill2Girl, bulletSkill3Girl, bulletSkill4Girl;
    public GameObject bulletSkill1Boy, bulletSkill2Boy, bulletSkill3Boy, bulletSkill4Boy;
    public GameObject BGMO, Shadow;
    public GameObject BGGirl, BGBoy, BGMoGirl, BGMoBoy, BGHealthAndMana;
    public GameObject EffChange, bloodNormal;
    /// <summary>
    /// secondObject is the last ground object touched in OnCollisionEnter2D, and is the player
    /// itself until then. firstObject is the platform found below by Update's box cast.
    /// </summary>
    GameObject secondObject, firstObject;
    public GameObject EffByAttack;
    public GameObject EffJump;
    public GameObject Joytick;
    public GameObject Thumb;
    public GameObject JoytickAN;
    public GameObject iconHp, iconDmg, iconMana;
    public GameObject tmC;
    GameObject bullet;
    /// <summary>
    /// Counts the girl's basic shots. When slot 0 is unlocked, every fifth shot adds two extra
    /// bullets and plays the alternate sound.
    /// </summary>
    int countS = 0;
    /// <summary>
    /// Position captured when a skill's "attack" event fires or a swap starts. Skill coroutines
    /// place every strike relative to it, so moving during the skill does not shift them.
    /// </summary>
    Vector3 posPlayer;
    public Transform posDojump;

    //Hieu Ung Player
    GameObject eff;
    /// <summary>
    /// Movement intent set by the joystick handlers: -1 idle, 0 left, 1 right.
    /// </summary>
    int Run = -1;
    bool isPoison;
    /// <summary>
    /// While a stun lasts, this stops OnMoveJoy from flipping the skeleton.
    /// </summary>
    bool isNotRotate;
    /// <summary>
    /// Poison ticks done so far; Poisonrun stops after 6.
    /// </summary>
    int countPoison = 0;
    GameObject _effTroi;
    /// <summary>
    /// Stops CheckTroi from stacking a second effect while one is active.
    /// </summary>
    bool isTroi;
    /// <summary>
    /// Result of the latest randomCrit roll. It is copied into each bullet or melee hit made right
    /// after the roll.
    /// </summary>
    bool havecrit;
    void Start()
    {
        // Order matters: stats must exist before the mana-based icon dimming, OnPlayer must bind
        // the skeleton before anything animates, and CheckPetSockIcePoison fills the pet fields
        // that CheckPet reads.
        crrS = GameManager.stage;
        SetDataBoyGirl();
        OnPlayer();
        SetSpriteIconSkill();
        secondObject = this.gameObject;
        CheckPetSockIcePoison();
        CheckPet();
        SetClip();
        SetTextLevelBoyGirl();
        SetSpriteSkillWithMana();
        ct = crrS / 10;
        // Experience for clearing the stage, added in SetLevelBoyGirl. Stage 40 gives 10 + 40 × 26
        // = 1050, and stage 60 gives 10 + 60 × 15 = 910.
        if (crrS < 51)
        {
            EXP = 10 + (crrS * 26);
        }
        else
        {
            EXP = 10 + (crrS * 15);
        }
    }
    void SetDataBoyGirl()
    {
        hesoD = 1;
        hesoH = 1;
        hesoMana = 1;
        // Each support item in stock is consumed once for this run and doubles the matching stat
        // for both characters. Health, attack and mana are covered; defence, dodge and crit are
        // never scaled.
        if (GameManager.itemSupport[0] >= 1)
        {
            iconHp.SetActive(true);
            GameManager.itemSupport[0]--;
            hesoH = 2;
        }
        if (GameManager.itemSupport[1] >= 1)
        {
            iconDmg.SetActive(true);
            GameManager.itemSupport[1]--;
            hesoD = 2;
        }
        if (GameManager.itemSupport[2] >= 1)
        {
            iconMana.SetActive(true);
            GameManager.itemSupport[2]--;
            hesoMana = 2;
        }
        healthBoy =( GameManager.HpBoy) * hesoH;
        manaBoy  = (GameManager.ManaBoy) * hesoMana;
        atkMagicBoy = (GameManager.AtkMGBoy) * hesoD;
        atkPhyBoy =  (GameManager.AtkPhyBoy) * hesoD;
        defMagicBoy  = (GameManager.DefMGBoy);
        defPhyBoy = (GameManager.DefPhyBoy);
        dodgeBoy = ( GameManager.DodgeBoy);
        critBoy = (GameManager.CritBoy);
        // Maxima start at the boosted values, so both bars begin full.
        healthMaxBoy = healthBoy;
        manaMaxBoy = manaBoy;
		manaUseSkillJumpB=(int)((manaMaxBoy*10)/100);
        healthGirl = (GameManager.HpGirl) * hesoH;
        manaGirl = (GameManager.ManaGirl) * hesoMana;
        atkMagicGirl = (GameManager.AtkMGGirl) * hesoD;
        atkPhyGirl = (GameManager.AtkPhyGirl) * hesoD;
        defMagicGirl = (GameManager.DefMGGirl);
        defPhyGirl = (GameManager.DefPhyGirl);
        dodgeGirl = (GameManager.DodgeGirl);
        critGirl = (GameManager.CritGirl);
        healthMaxGirl = healthGirl;
        manaMaxGirl = manaGirl;
		manaUseSkillJumpG=(int)((manaMaxGirl*10)/100);
        // The boy starts as the active character, so the shared fields are loaded from his set.
        health = healthBoy;
        currentHealthMaxPlayer = health;
        mana = manaBoy;
        currentManaMaxPlayer = mana;
        defPhy = defPhyBoy;
        defMagic = defMagicBoy;
        atkMagic = atkMagicBoy;
        atkPhy = atkPhyBoy;
        dodge = dodgeBoy;
    }
    public void SetLevelBoyGirl()
    {
        // Below level 100, this adds the stage reward and levels both characters at once if the
        // threshold maxExp[lvBoy - 1] is passed. At most one level is gained per call.
        if (GameManager.lvBoy < 100)
        {
            GameManager.Exp += EXP;
            // Example: Exp 900, threshold 1000 and reward 300 give 1200 ≥ 1000. Exp becomes 200
            // and the bar is redrawn as 200 over the next level's threshold.
            if (GameManager.Exp >= GameManager.maxExp[GameManager.lvBoy - 1])
            {
                GameManager.Exp -= GameManager.maxExp[GameManager.lvBoy - 1];
                GameManager.lvBoy++;
                GameManager.lvGirl++;
                levelUP();
                clipExp.ClipRect = new Rect(-1 + ((float)GameManager.Exp / GameManager.maxExp[GameManager.lvBoy - 1]), 0, 1, 1);
                SetTextLevelBoyGirl();
            }
            else
                clipExp.ClipRect = new Rect(clipExp.ClipRect.x + ((float)EXP / GameManager.maxExp[GameManager.lvBoy - 1]), 0, 1, 1);
        }
        else
        {
            // At the level cap the bar is shown full and no experience is added.
            clipExp.ClipRect = new Rect(0, 0, 1, 1);
        }
    }
    void SetTextLevelBoyGirl()
    {
        levelBoy.text = GameManager.lvBoy.ToString();
        levelBoy.Commit();
        levelGirl.text = GameManager.lvGirl.ToString();
        levelGirl.Commit();
    }
    void SettextHpAndMana()
    {
        // Called every frame from Update, so the HUD numbers follow every change without explicit
        // refreshes.
        textMeshHealth.text = health.ToString();
        textMeshHealth.Commit();
        textMeshhealthMax.text = "/" + currentHealthMaxPlayer.ToString();
        textMeshhealthMax.Commit();
        textMeshMana.text = mana.ToString();
        textMeshMana.Commit();
        textMeshManaMax.text = "/" + currentManaMaxPlayer.ToString();
        textMeshManaMax.Commit();
    }
	void Update()
	{
        // The HUD text and cooldown overlays refresh before any movement logic, even after the run
        // is lost.
        SettextHpAndMana();
        SetClipCoolDown();
        // Casts a 0.7-wide box from just above the feet up to 8 units down on the Platform layer
        // to find the surface under the player for the shadow.
        hitFollowPlatform = Physics2D.BoxCast(transform.position + new Vector3(0, 0.1f, 0), new Vector2(0.7f, 0.1f), 0, Vector2.down, 8, 1 << LayerMask.NameToLayer("Platform"));
        if (hitFollowPlatform.collider != null)
        {
            firstObject = hitFollowPlatform.collider.gameObject;
            // The shadow hides when the platform below differs from the one last landed on.
            // OnCollisionEnter2D shows it again on the next landing.
            if (firstObject.GetInstanceID() != secondObject.GetInstanceID())
            {
                Shadow.SetActive(false);
            }
            if (Shadow.activeSelf)
            {
                Shadow.transform.position = new Vector3(transform.position.x, hitFollowPlatform.collider.transform.position.y, 0);
                distanceFly = Mathf.Abs(transform.position.y - hitFollowPlatform.collider.transform.position.y);
                // The shadow shrinks with height as 1 - d/4. At 2 units up it is half size, and at
                // 4 units it reaches zero.
                Shadow.transform.localScale = new Vector3(1 - (distanceFly / 4), 1 - (distanceFly / 4), 0);
            }
        }
        if (!isDeathAll)
        {
            // While falling, isJump2 keeps the running and waiting animations from replacing
            // "land".
            if (rigi.velocity.y < -0.5f)
            {
                isJump2 = true;
                if (!isAttack && !isHurt && !isDeath && !isNga)
                {
                    SetAnim("land", true);
                }
            }
            // Keeps the player horizontally between -4.5 and 10 in world units.
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -4.5f, 10f), transform.position.y, 0);
            if (Run == 1 && !isSkill22 && !isSkill && !isHurt && !isDeath && !isNga)
            {
                skeletonAnimationHead.skeleton.flipX = false;
                // During the boy's airborne attack (isSkill33), steering stays allowed and the
                // running animation is not started.
                if (!isAttack||isSkill33)
                {
                    rigi.velocity = new Vector2(4, rigi.velocity.y);

                    if (!isJump2 && !isJump&&!isSkill33)
                    {
                        SetAnim("running", true);
                    }
                }
            }
            else if (Run == 0 && !isSkill22 && !isSkill && !isHurt && !isDeath && !isNga)
            {
                skeletonAnimationHead.skeleton.flipX = true;
                if (!isAttack||isSkill33)
                {
                    rigi.velocity = new Vector2(-4, rigi.velocity.y);
                    if (!isJump2 && !isJump&&!isSkill33)
                    {
                        SetAnim("running", true);
                    }
                }
            }
            else if (Run == -1 && !isAttack && !isJump && !isJump2 && !isSkill && !isSkill22 && !isHurt && !isDeath && !isNga)
            {
                SetAnim("waiting", true);
                rigi.velocity = new Vector2(0, rigi.velocity.y);
            }
            // Attack dispatch runs only outside skills, hurt, death and knockdown states. Facing
            // is refreshed first so the swing matches isright.
            if (isAttack && !isSkill && !isAttacking && !isHurt && !isDeath && !isNga)
            {
                if (isright)
                {
                    skeletonAnimationHead.skeleton.flipX = false;
                }
                else
                {
                    skeletonAnimationHead.skeleton.flipX = true;
                }
                if (isBoy)
                {
                    // Boy combo: the first press plays attackOne, or the jump attack when
                    // airborne. Later presses set isComplete false, and after a "chuyen" event has
                    // raised numberAttack that plays attackTwo and then attackThree.
                    if (numberAttack == 0 && !chuyen)
                    {
                        if (!isJump)
                        {
                            SetAnim("attackOne", false);
                        }
                        else if (isJump)
                        {
							// The airborne attack costs 10% of the starting maximum mana. A 2 s
							// EndJumpAttack timer guarantees it ends, and AnimationComplete can
							// end it sooner.
							if (mana >= manaUseSkillJumpB&&!isSkill33)
							{
                                AudioController.Instance.SoundBoyAtk2();
                                mana -= manaUseSkillJumpB;
                                manaBoy -= manaUseSkillJumpB;
								SetSpriteSkillWithMana();
								// The mana bar shifts left by cost ÷ maximum. For example, 123 /
								// 1234 is about 0.1 of its width.
								clipMana.ClipRect = new Rect(clipMana.ClipRect.x - (manaUseSkillJumpB/currentManaMaxPlayer), 0, 1, 1);
								isSkill33 = true;
								Invoke("EndJumpAttack",2);
								SetAnim("jumpDownAttack", false);
							}
							else if(mana <manaUseSkillJumpB&&!isSkill33)
							{
								SetAnim("attackOne", false);
							}
                        }
                        isComplete = true;
                    }
                    else if (numberAttack == 1 && chuyen && !isComplete)
                    {
                        SetAnim("attackTwo", false);
                        isComplete = true;
                    }
                    else if (numberAttack == 2 && chuyen && !isComplete)
                    {
                        SetAnim("attackThree", false);
                        // The third combo hit also pushes the boy forward once through Move.
                        Move();
                        isComplete = true;
                    }
                    else if (!isComplete)
                    {
                        SetAnim("attackOne", false);
                    }
                }
                else
                {
                    if (!isJump)
                    {
                        SetAnim("attackOne", false);
                    }
                    else if (isJump)
                    {
						// Girl's airborne attack: it costs 10% of starting maximum mana, freezes
						// her in the air with gravity 0, and replays jumpDownAttack from
						// AnimationComplete until countskill reaches 4.
						if (mana >= manaUseSkillJumpG&&!isSkill22)
						{
                            AudioController.Instance.SoundGirlAtk2();
                            mana -= manaUseSkillJumpG;
                            manaGirl -= manaUseSkillJumpG;
							SetSpriteSkillWithMana();
							clipMana.ClipRect = new Rect(clipMana.ClipRect.x - (manaUseSkillJumpG/currentManaMaxPlayer), 0, 1, 1);
							isSkill22 = true;
							rigi.velocity = Vector2.zero;
							rigi.gravityScale = 0;
							// Starting the animation and the bullet volley only when it is not
							// already playing prevents a second volley within the same attack.
							if (skeletonAnimationHead.AnimationName != "jumpDownAttack" )
							{
								skeletonAnimationHead.state.SetAnimation(0, "jumpDownAttack", false);
								fallbullet();
							}
						}
						else if(mana <manaUseSkillJumpG&&!isSkill22)
						{
							SetAnim("attackOne", false);
						}
                    }
                }
            }
            // OnclickJump sets isComplete true and this block sets it false, so each press applies
            // jump force only once.
            if (isJump && !isSkill && !isAttack && isComplete && !isHurt && !isDeath && !isNga)
            {
                if (countJump == 1)
                {
                    if (isBoy)
                    {
                        AudioController.Instance.SoundBoyJump1();
                    }
                    else
                    {
                        AudioController.Instance.SoundGirlJump1();
                    }
                    SetAnim("jumpOne", false);
                    Instantiate(EffJump, transform.position, Quaternion.identity);
                    rigi.AddForce(Vector2.up * 400);
                }
                else if (countJump == 2)
                {
                    if (isBoy)
                    {
                        AudioController.Instance.SoundBoyJump2();
                    }
                    else
                    {
                        AudioController.Instance.SoundGirlJump2();
                    }
                    // Zeroing vertical speed before the second push makes the double-jump height
                    // independent of how fast the player was moving.
                    rigi.velocity = new Vector2(rigi.velocity.x, 0);
                    SetAnim("jumpTwo", false);
                    Instantiate(EffJump, transform.position, Quaternion.identity);
                    rigi.AddForce(Vector2.up * 500);
                }
                isComplete = false;
            }
            // Plays skillShow while a button skill is active. Its "attack" event in ActiveSkill
            // launches the actual skill.
            if (isSkill && !isAttack && !isJump && !isHurt && !isDeath && !isNga)
            {
                SetAnim("skillShow", false);
            }
            // The afterimage component is on only while transformed and alive.
            if (isGhost && !isDeath)
            {
                GetComponent<SkeletonGhost>().enabled = true;
            }
            else
            {
                GetComponent<SkeletonGhost>().enabled = false;
            }
        }

    }
    /// <summary>
    /// Pushes the boy up and forward by (±90, 100) once per combo. isMove blocks repeats until
    /// CheckFinish clears it.
    /// </summary>
    void Move()
    {
        if (!isMove)
        {
            if (isright)
                rigi.AddForce(new Vector2(0.9f, 1) * 100);
            else rigi.AddForce(new Vector2(-0.9f, 1) * 100);
            isMove = true;
        }
    }
    void SetSpriteSkillWithMana()
	{
        // Icons the active character can afford are shown opaque; the rest are drawn at half
        // alpha.
        for (int i=0;i< clipCoolDown.Length; i++)
        {
            if (isBoy)
            {
                if (mana >= manaSkillBoy[i])
                {
                    spriteIConSkill[i].color = new Color(1, 1, 1, 1);
                }
                else
                {
                    spriteIConSkill[i].color = new Color(1, 1, 1, 0.5f);
                }
            }
            else
            {
                if (mana >= manaSkillGirl[i])
                {
                    spriteIConSkill[i].color = new Color(1, 1, 1, 1);
                }
                else
                {
                    spriteIConSkill[i].color = new Color(1, 1, 1, 0.5f);
                }
            }
        }
        // VIP players also get an automatic mana-bottle check whenever the icons are refreshed.
        if (GameManager.isVIP) CheckRecoverMana();
    }
    /// <summary>
    /// Restarts the animation only when its name differs. Update can therefore call this every
    /// frame without restarting looping animations.
    /// </summary>
    void SetAnim(string nameAnim, bool loop)
    {
        if (skeletonAnimationHead.AnimationName != nameAnim)
        {
            skeletonAnimationHead.state.SetAnimation(0, nameAnim, loop);
        }
    }
    public void OnMoveJoy(Vector2 _vec)
    {
        // A negative x faces left. Zero or positive x faces right, so a purely vertical drag
        // counts as right.
        if (_vec.x < 0)
        {
            // Direction does not change during a normal attack or a skill. The joystick graphics
            // below still update.
            if (!isAttack||isSkill33)
            {
                if (!isSkill && !isSkill22)
                {
                    Run = 0;
                    isright = false;
                    if (!isNga && !isNotRotate)
                    {
                        skeletonAnimationHead.skeleton.flipX = true;
                    }
                }
            }
        }
        else if (_vec.x >= 0)
        {
            if (!isAttack||isSkill33)
            {
                if (!isSkill && !isSkill22)
                {
                    Run = 1;
                    isright = true;
                    if (!isNga && !isNotRotate)
                    {
                        skeletonAnimationHead.skeleton.flipX = false;
                    }

                }

            }

        }
        Joytick.SetActive(true);
        Thumb.SetActive(true);
        // Atan2(x, y) measures the angle from straight up, which sets the rotation of the joystick
        // graphic; the thumb counter-rotates.
        float angle = Mathf.Atan2(_vec.x, _vec.y) * Mathf.Rad2Deg;
        Joytick.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, angle));
        JoytickAN.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        Thumb.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -angle));
        Pets.ChangeIsMove();
    }
    void fallbullet()
    {
        StartCoroutine(ShowBullet());
    }
    /// <summary>
    /// Adds progress to the active total and to the active character's own copy. For example,
    /// get_HitEnemy adds 2 per hit, so 100 hits fill the bar.
    /// </summary>
    public void countGhost(int amount)
    {
        expTransform += amount;
        if (!isBoy)
        {
            expTransformGirl += amount;
        }
        else
        {
            expTransformBoy += amount;
        }
        if (expTransform < 200)
        {
            // Below 200 the bar grows by amount ÷ 200. At or above 200 it is shown full.
            clipTransform.ClipRect = new Rect(clipTransform.ClipRect.x + ((float)amount / 200), 0, 1, 1);
        }
        else
        {
            clipTransform.ClipRect = new Rect(0, 0, 1, 1);
        }
        // The !isGhost check means progress beyond 200 during the transformation does not start it
        // again.
        if (expTransform >= 200 && !isGhost)
        {
            isGhost = true;
            Instantiate(EffChange, transform.position, Quaternion.identity);
            // Spawns a pet through the UI controller using the attack values at the moment of
            // transforming.
            _UIGamePlay.InstancePet(atkPhy, atkMagic);
            skeletonAnimationHead.timeScale = 1.8f;
            if (!isBoy)
            {
                equip.ChangeLastClothesGirl();
            }
            else
            {
                equip.ChangeLastClothesBoy();
            }
            StartCoroutine(EndGhost());
        }
    }
    /// <summary>
    /// Ends the transformation after 10 s. It resets the progress of whichever character is active
    /// at that moment, slows the animation back to 1.5 and restores the normal clothes.
    /// </summary>
    IEnumerator EndGhost()
    {
        yield return new WaitForSeconds(10);
        Instantiate(EffChange, transform.position, Quaternion.identity);
        expTransform = 0;
        if (!isBoy)
        {
            expTransformGirl = 0;
        }
        else
        {
            expTransformBoy = 0;
        }
        clipTransform.ClipRect = new Rect(-1, 0, 1, 1);
        skeletonAnimationHead.timeScale = 1.5f;
            if (!isBoy)
            {
                equip.ChangeClothesGirl();
            }
            else
            {
                equip.ChangeClothesBoy();

            }
        isGhost = false;
    }

    /// <summary>
    /// Girl's air volley: 7 pairs of bullets, 0.2 s apart, spreading 0.25 units further out to each
    /// side every step at 2.1 units above her. The isright values 0 and 1 send the two bullets of a
    /// pair in opposite directions.
    /// </summary>
    IEnumerator ShowBullet()
    {
        for (int i = 0; i < 7; i++)
        {
            GameObject bullet1 = Instantiate(bulletGirl);
            bullet1.transform.position = transform.position + new Vector3(0f + 0.25f * i, 2.1f, 0);
            bullet1.GetComponent<BulletController>().isright = 0;
            bullet1.GetComponent<BulletController>().type = 4;
            bullet1.GetComponent<BulletController>().atkMagic = atkMagic;
            bullet1.GetComponent<BulletController>().atkPhy = atkPhy;
            bullet1.GetComponent<BulletController>().EffPet = EffPetG;
            GameObject bullet2 = Instantiate(bulletGirl);
            bullet2.transform.position = transform.position + new Vector3(0 - 0.25f * i, 2.1f, 0);
            bullet2.GetComponent<BulletController>().isright = 1;
            bullet2.GetComponent<BulletController>().type = 4;
            bullet2.GetComponent<BulletController>().atkMagic = atkMagic;
            bullet2.GetComponent<BulletController>().atkPhy = atkPhy;
            bullet2.GetComponent<BulletController>().EffPet = EffPetG;
            yield return new WaitForSeconds(0.2f);
        }
        // countJump is reset only after the whole volley, about 1.4 s.
        countJump = 0;
    }
    public void OnStopPlayer()
    {
        // Run -1 lets Update switch to the waiting loop and stop horizontal motion.
        Run = -1;
        Joytick.SetActive(false);
        Thumb.SetActive(false);
    }
    public void OnclickAttack()
    {
        if (!isNga)
        {
            isAttack = true;
            // Setting isComplete false is what allows Update to play the next combo step.
            isComplete = false;
        }
    }
    public void OnclickJump()
    {
        if (!isSkill && !isHurt && !isNga)
        {
            // Each accepted press raises countJump. Setting isComplete true lets Update's jump
            // block run exactly once for that press.
            countJump++;
            isComplete = true;
            isJump = true;
        }
    }
    public void OnclickSkill(tk2dUIItem uiitem)
    {
        // A skill starts only from a free state. Cooldown is not checked here because
        // SetClipCoolDown disables the button's collider while it cools.
        if (!isAttack && !isSkill && !isJump && !isHurt && !isNga)
        {
            indexSkill = uiitem.gameObject.GetComponent<IndexController>().index;
            if (isBoy)
            {
                // The cost is taken from both the shared and the boy's own mana. The cooldown
                // starts and the bar shrinks by cost ÷ maximum.
                if (mana >= manaSkillBoy[indexSkill])
                {
                    AudioController.Instance.SoundBoyShowSkill();
                    isSkill = true;
                    mana -= manaSkillBoy[indexSkill];
                    manaBoy -= manaSkillBoy[indexSkill];
                    numbercoolDownB[indexSkill] = maxcoolDownB[indexSkill];
                    clipMana.ClipRect = new Rect(clipMana.ClipRect.x - (manaSkillBoy[indexSkill] / currentManaMaxPlayer), 0, 1, 1);
                    // Each use counts toward a skill slot: button 0 maps to slot 1 and buttons 1–3
                    // to slots 3–5. For example, button 2 costs the boy 800 mana, cools for 15 s
                    // and increments expLevelSkillBoy[4].
                    switch (indexSkill)
                    {
                        case 0:
                            GameManager.expLevelSkillBoy[1]++;
                            break;
                        case 1:
                            GameManager.expLevelSkillBoy[3]++;
                            break;
                        case 2:
                            GameManager.expLevelSkillBoy[4]++;
                            break;
                        case 3:
                            GameManager.expLevelSkillBoy[5]++;
                            break;
                    }
                    SetUplevelSkill();
                }
            }
            else if (mana >= manaSkillGirl[indexSkill])
            {
                AudioController.Instance.SoundGirlShowSkill();
                isSkill = true;
                mana -= manaSkillGirl[indexSkill];
                manaGirl -= manaSkillGirl[indexSkill];
                numbercoolDownG[indexSkill] = maxcoolDownG[indexSkill];
                clipMana.ClipRect = new Rect(clipMana.ClipRect.x - (manaSkillGirl[indexSkill] / currentManaMaxPlayer), 0, 1, 1);
                switch (indexSkill)
                {
                    case 0:
                        GameManager.expLevelSkillGirl[1]++;
                        break;
                    case 1:
                        GameManager.expLevelSkillGirl[3]++;
                        break;
                    case 2:
                        GameManager.expLevelSkillGirl[4]++;
                        break;
                    case 3:
                        GameManager.expLevelSkillGirl[5]++;
                        break;
                }
                SetUplevelSkill();
            }
            SetSpriteSkillWithMana();
        }
    }
    public void SetUplevelSkill()
    {
        // Checks all six slots of both characters: an unlocked slot below level 20 whose exp
        // reaches factor × level gains one level and restarts at 0. For example, girl slot 0 at
        // level 2 needs 45 × 2 = 90.
        for (int i = 0; i < 6; i++)
        {
            if (GameManager.levelSkillBoy[i] > 0 && GameManager.expLevelSkillBoy[i] >= maxLevelSkillBoy[i] * GameManager.levelSkillBoy[i] && GameManager.levelSkillBoy[i] < 20)
            {
                GameManager.levelSkillBoy[i]++;
                GameManager.expLevelSkillBoy[i] = 0;
            }
            if (GameManager.levelSkillGirl[i] > 0 && GameManager.expLevelSkillGirl[i] >= maxLevelSkillGirl[i] * GameManager.levelSkillGirl[i] && GameManager.levelSkillGirl[i] < 20)
            {
                GameManager.levelSkillGirl[i]++;
                GameManager.expLevelSkillGirl[i] = 0;
            }
        }
    }
    void OnclickBuffHealth()
    {
        // totalbottleHealth is a pool of health points, not a bottle count, and BuffHealth draws
        // from it.
        if (GameManager.totalbottleHealth > 0 && !isDeath && !isDeathAll)
        {
            BuffHealth();
        }
    }
    void OnclickBuffMana()
    {
        if (GameManager.totalbottleMana > 0)
        {
            BuffMana();
            SetSpriteSkillWithMana();
        }
    }
    /// <summary>
    /// Completion handler for track 0. jumpDownAttack is repeated, jumpTwo falls into the land
    /// loop, jumpOne does nothing, and any other animation resets the action flags through
    /// CheckFinish.
    /// </summary>
    void AnimationComplete(Spine.AnimationState state, int trackIndex, int loopCount)
    {
        if (state.ToString() != "jumpOne" && state.ToString() != "jumpTwo" && state.ToString() != "jumpDownAttack")
        {
            CheckFinish();
        }
        else if (state.ToString() == "jumpDownAttack")
        {
            // The girl's attack replays while countskill, raised here, is below 4. Then gravity
            // returns and the state resets.
            if (!isBoy)
            {
                if (countskill < 4)
                {
                    countskill++;
                    skeletonAnimationHead.state.SetAnimation(0, "jumpDownAttack", false);
                }
                else
                {
                    rigi.gravityScale = 2;
                    countJump = 0;
                    CheckFinish();
                }
            }
            else if (countskill < 3)
            {
                skeletonAnimationHead.state.SetAnimation(0, "jumpDownAttack", false);
            }
            else
            {
                EndJumpAttack();
                CancelInvoke("EndJumpAttack");
            }
        }
        else if (state.ToString() == "jumpTwo")
        {
            SetAnim("land", true);
        }
    }
    void OnCollisionEnter2D(Collision2D target)
    {
        // Every tagged ground contact records the object for the shadow check and shows the shadow
        // again.
        if (target.gameObject.CompareTag("Platform") || target.gameObject.CompareTag("Ground") || target.gameObject.CompareTag("Left") || target.gameObject.CompareTag("Right"))
        {
            secondObject = target.gameObject;
            Shadow.SetActive(true);
            // This counts as a landing only if a short 0.3-unit cast finds a platform under the
            // feet and the player is no more than 0.2 below the object's origin. Side contacts
            // therefore do not reset the jump.
            if (Physics2D.BoxCast(transform.position + new Vector3(0, 0.1f, 0), new Vector2(0.8f, 0.1f), 0, Vector2.down, 0.3f, 1 << LayerMask.NameToLayer("Platform")).collider != null && transform.position.y > target.transform.position.y - 0.2f)
            {
                if (!isSkill33)
                {
                    // Parenting to the platform makes the player ride along if it moves.
                    // OnclickChangePlayer removes the parent again.
                    transform.parent = target.transform;
                    isJump = false;
                    isJump2 = false;
                    isComplete = true;
                    countJump = 0;
                    rigi.gravityScale = 2;
                }
                else
                {
                    // During the boy's airborne attack, touching ground bounces him up and counts
                    // toward ending the attack.
                    rigi.AddForce(Vector2.up * 250);
                    countskill++;
                }
                isUP = false;
            }
        }
    }
    void OnTriggerEnter2D(Collider2D target)
    {
        // Gold shows the amount as floating text and adds it to the coin total.
        if (target.gameObject.CompareTag("Gold"))
        {
            AudioController.Instance.SoundCoin();
            int coin = target.gameObject.GetComponent<CoinDrop>().numberCoin;
            Instantiate(tmC, transform.position + new Vector3(Random.Range(-0.5f, 0.5f), Random.Range(0.4f, 0.8f), 0), Quaternion.identity).GetComponent<TextmeshBlood>().Blood = coin;
            GameManager.totalCoin += coin;
            Destroy(target.gameObject);
        }
        else if (target.gameObject.CompareTag("Item"))
        {
            AudioController.Instance.SoundTakeItem();
            // Collected items are added to the inventory only after the tutorial stage. The pickup
            // is removed from ListItemDrop either way.
            if (GameManager.Tutorial > 1)
            {
                target.gameObject.GetComponent<ItemDrop>().AddItemToList();
            }
            GameManager.ListItemDrop.Remove(target.gameObject);
            Destroy(target.gameObject);
        }
        else if (target.gameObject.CompareTag("JewelCraft"))
        {
            AudioController.Instance.SoundTakeItem();
            GameManager.JewelCraft[target.gameObject.GetComponent<JewelDrop>().type]++;
            GameManager.ListItemDrop.Remove(target.gameObject);
            Destroy(target.gameObject);
        }
        else if (target.gameObject.CompareTag("JewelUp"))
        {
            AudioController.Instance.SoundTakeItem();
            GameManager.numberJewelUP[target.gameObject.GetComponent<JewelDrop>().type]++;
            GameManager.ListItemDrop.Remove(target.gameObject);
            Destroy(target.gameObject);
        }
        else if (target.gameObject.CompareTag("JewelUpMax"))
        {
            AudioController.Instance.SoundTakeItem();
            GameManager.numberJewelUPMax[target.gameObject.GetComponent<JewelDrop>().type]++;
            GameManager.ListItemDrop.Remove(target.gameObject);
            Destroy(target.gameObject);
        }
        else if (target.gameObject.CompareTag("Hp"))
        {
            AudioController.Instance.SoundTakeItem();
            // Health and mana pickups add a stage-scaled amount to the bottle pool rather than
            // healing directly.
            GameManager.totalbottleHealth += bonusMH[ct];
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
            GameManager.numberCandy++;
            GameManager.ListItemDrop.Remove(target.gameObject);
            Destroy(target.gameObject);
        }
        else if (target.gameObject.CompareTag("Next"))
        {
            // The exit marker moves to the next area and clears the list of pending drops.
            Destroy(target.gameObject);
            _UIGamePlay.NextWay();
            GameManager.ListItemDrop.Clear();
        }
        else if (target.gameObject.CompareTag("IJewel"))
        {
            GameManager.numberJewelIncrease[target.gameObject.GetComponent<JewelDrop>().type]++;
            GameManager.ListItemDrop.Remove(target.gameObject);
            Destroy(target.gameObject);
        }
    }
    void OnPlayer()
    {
        // Binds the Spine callbacks. The Start handler resets bones to the setup pose at each
        // animation start, so poses from the previous animation do not carry over.
        skeletonAnimationHead = GetComponentInChildren<SkeletonAnimation>();
        skeletonAnimationHead.state.Start += delegate (Spine.AnimationState a, int b)
        {
            skeletonAnimationHead.skeleton.SetToSetupPose();
        };
        skeletonAnimationHead.state.Complete += AnimationComplete;
        skeletonAnimationHead.state.Event += ActiveSkill;
    }
    /// <summary>
    /// Unsubscribes the Complete and Event handlers. CompleteJumpOut calls it just before OnPlayer
    /// binds them again after reinitialising the skeleton.
    /// </summary>
    void DisPlayer()
    {
        skeletonAnimationHead.state.Start -= delegate (Spine.AnimationState a, int b)
        {
            skeletonAnimationHead.skeleton.SetToSetupPose();
        };
        skeletonAnimationHead.state.Complete -= AnimationComplete;
        skeletonAnimationHead.state.Event -= ActiveSkill;
    }
    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // "chuyen" moves the boy's combo on one step and stops the body so the next swing starts
        // in place.
        if (e.ToString() == "chuyen")
        {
            numberAttack++;
            chuyen = true;
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        }
        else if (e.ToString() == "chuyen1")
        {
            // At "chuyen1", the action flags are reset if isComplete is false when the event
            // arrives.
            if (!isComplete)
            {
                CheckFinish();
            }
        }
        else if (e.ToString() == "attack")
        {
            if (!isBoy)
            {
                if (state.ToString() == "skillShow")
                {
                    posPlayer = transform.position;
                    switch (indexSkill)
                    {
                        case 0:
                            randomCrit();
                            AudioController.Instance.SoundGirlSkill1();
                            bullet = Instantiate(bulletSkill1Girl);
                            bullet.GetComponent<BulletController>().isright = 0;
                            bullet.GetComponent<BulletController>().isCrit = havecrit;
                            bullet.GetComponent<BulletController>().atkMagic = atkMagic;
                            bullet.GetComponent<BulletController>().atkPhy = atkPhy;
                            if (GameManager.levelSkillGirl[1] > 0)
                            {
                                // With slot 1 unlocked, skill 1 magic is atkMagic + 160 + 40 ×
                                // level. For example, level 3 adds 280.
                                bullet.GetComponent<BulletController>().atkMagic = atkMagic +160+(GameManager.levelSkillGirl[1])*40;
                            }
                            else
                            {
                                bullet.GetComponent<BulletController>().atkPhy = atkPhy;
                            }
                            bullet.GetComponent<BulletController>().EffPet = EffPetG;
                            if (isright)
                            {
                                bullet.transform.position = transform.position + new Vector3(1, 0.5f, 0);
                                bullet.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 300);
                            }
                            else
                            {
                                bullet.transform.position = transform.position + new Vector3(-1, 0.5f, 0);
                                bullet.transform.localScale = new Vector3(-1, 1, 1);
                                bullet.GetComponent<Rigidbody2D>().AddForce(-Vector2.right * 300);
                            }
                            break;
                        case 1:
                            StartCoroutine(ShowSkill2Girl(isright));
                            break;
                        case 2:
                            StartCoroutine(ShowSkill3Girl());
                            break;
                        case 3:
                            StartCoroutine(ShowSkill4Girl());
                            break;
                    }
                }
                else
                {
                    randomCrit();

                    CheckSoundAtkGirl();
                    int atkMagicPlus;
                    if (GameManager.levelSkillGirl[0] > 0)
                    {
                        // Bonus-bullet magic is half of atkMagic plus 100 + 10 × level. For
                        // example, 400 magic at level 2 gives 200 + 100 + 20 = 320.
                        atkMagicPlus = atkMagic /2+ 100+(GameManager.levelSkillGirl[0]*10);
                    }
                    else
                    {
                      atkMagicPlus = atkMagic /2;
                    }
                    bullet = Instantiate(bulletGirl);
                    bullet.GetComponent<BulletController>().isCrit = havecrit;
                    bullet.GetComponent<BulletController>().atkMagic = atkMagic;
                    bullet.GetComponent<BulletController>().atkPhy = atkPhy;
                    bullet.GetComponent<BulletController>().EffPet = EffPetG;
                    // countS is raised on every basic shot. Shots 5, 10, 15 and so on spawn the
                    // two extra bullets below.
                    countS++;
                    if (isright)
                    {
                        bullet.transform.position = transform.position + new Vector3(1, 0.5f, 0);
                        bullet.GetComponent<BulletController>().isright = 0;
                        // The two extras use bullet types 2 and 3. Each triggering shot adds one
                        // exp to girl slot 0.
                        if (GameManager.levelSkillGirl[0] > 0 && (countS % 5) == 0)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                GameObject bulletplus = Instantiate(bulletGirl);
                                bulletplus.transform.position = transform.position + new Vector3(1, 0.5f, 0);
                                bulletplus.GetComponent<BulletController>().type = i + 2;
                                bulletplus.GetComponent<BulletController>().isright = 0;
                                bulletplus.GetComponent<BulletController>().atkMagic = atkMagicPlus;
                                bulletplus.GetComponent<BulletController>().atkPhy = atkPhy;
                                bulletplus.GetComponent<BulletController>().EffPet = EffPetG;
                            }
                            GameManager.expLevelSkillGirl[0]+=1;
                        }
                    }
                    else
                    {
                        CheckSoundAtkGirl();
                        bullet.transform.position = transform.position + new Vector3(-1, 0.5f, 0);
                        bullet.transform.localScale = new Vector3(-1, 1, 1);
                        bullet.GetComponent<BulletController>().isright = 1;
                        if (GameManager.levelSkillGirl[0] > 0 && (countS % 5) == 0)
                        {
                            for (int i = 0; i < 2; i++)
                            {
                                GameObject bulletplus1 = Instantiate(bulletGirl);
                                bulletplus1.transform.position = transform.position + new Vector3(-1, 0.5f, 0);
                                bulletplus1.GetComponent<BulletController>().type = i + 2;
                                bulletplus1.GetComponent<BulletController>().isright = 1;
                                bulletplus1.GetComponent<BulletController>().atkMagic = atkMagicPlus;
                                bulletplus1.GetComponent<BulletController>().atkPhy = atkPhy;
                                bulletplus1.GetComponent<BulletController>().EffPet = EffPetG;
                            }
                            GameManager.expLevelSkillGirl[0] += 1;
                        }
                    }
                    // Checks for skill level-ups after each basic shot, since slot 0 exp may have
                    // grown.
                    SetUplevelSkill();
                }
            }
            else
            {
                if (state.ToString() == "skillShow")
                {
                    posPlayer = transform.position;
                    switch (indexSkill)
                    {
                        case 0:
                            StartCoroutine(ShowSkill1Boy());

                            break;
                        case 1:
                            StartCoroutine(ShowSkill2Boy(isright));
                            break;
                        case 2:
                            StartCoroutine(ShowSkill3Boy());
                            break;
                        case 3:
                            StartCoroutine(ShowSkill4Boy());
                            break;
                    }
                }
                else
                {
                    // Combo hits use the directional 1.8 reach; attackThree also shakes the
                    // camera.
                    if (state.ToString() == "attackThree")
                    {
                        AudioController.Instance.SoundBoyAtk3();
                        _UIGamePlay.ShakeCamera();
                        AttackSword(1.8f);
                    }
                    else if (state.ToString() == "attackTwo")
                    {
                        AudioController.Instance.SoundBoyAtk2();
                        AttackSword(1.8f);
                    }
                    else if (state.ToString() == "attackOne")
                    {
                        AudioController.Instance.SoundBoyAtk1();
                        AttackSword(1.8f);
                    }
                    else
                    {
                        // Any other animation carrying an "attack" event, such as the airborne
                        // attack, uses AttackSword2 with a 1.6 radius in all directions.
                        AttackSword2(1.6f);
                    }
                }
            }
        }
    }
    void CheckSoundAtkGirl()
    {
        // With slot 0 unlocked, the alternate sound plays when countS is a multiple of 5.
        if (GameManager.levelSkillGirl[0] > 0)
        {
            if ((countS % 5) == 0)
            {
                AudioController.Instance.SoundGirlAtk2();
            }
            else
            {
                AudioController.Instance.SoundGirlAtk1();
            }
        }
        else
        {
            AudioController.Instance.SoundGirlAtk1();
        }
    }
    IEnumerator ShowSkill2Girl(bool isr)
    {
        // Shows the BGMO overlay for 3.2 s, matching four strikes 0.8 s apart. Cancelling first
        // stops an earlier skill's pending close from hiding it too early.
        BGMO.SetActive(true);
        CancelInvoke("OpenAndCloseBG");
        Invoke("OpenAndCloseBG", 3.2f);
        for (int i = 0; i < 4; i++)
        {
            randomCrit();
            AudioController.Instance.SoundBoySkill2();
            GameObject b = Instantiate(bulletSkill2Girl);
            b.GetComponent<CompleteAnim>().isCrit = havecrit;
            b.GetComponent<CompleteAnim>().isBoy = 1;
            // With slot 3 unlocked, each strike's magic is atkMagic + 500 + 100 × level. For
            // example, level 2 adds 700.
            if (GameManager.levelSkillGirl[3] > 0)
            {
                b.GetComponent<CompleteAnim>().atkMagic = atkMagic+500+(GameManager.levelSkillGirl[3] * 100);
            }
            else
            {
                b.GetComponent<CompleteAnim>().atkMagic = atkMagic;
            }
            b.GetComponent<CompleteAnim>().atkPhy = atkPhy;
            if (isr)
            {
                // Strikes step 2 units apart from the position captured at cast time, toward the
                // facing direction.
                b.transform.position = posPlayer + new Vector3(2 * i,0,0);
            }
            else
            {
                b.transform.position = posPlayer + new Vector3(0 - 2 * i,0,0);
                b.transform.localScale=new Vector3(-1,1,1);
            }
            yield return new WaitForSeconds(0.8f);
        }
    }
    void OpenAndCloseBG()
    {
        BGMO.SetActive(false);
    }
    IEnumerator ShowSkill3Girl()
    {
        BGMO.SetActive(true);
        CancelInvoke("OpenAndCloseBG");
        Invoke("OpenAndCloseBG", 2.5f);
        int crratkMG;
        // The slot 4 bonus (550 + 150 × level) is fixed once for the whole skill.
        if (GameManager.levelSkillGirl[4] > 0)
        {
            crratkMG = atkMagic+550+(GameManager.levelSkillGirl[4]*150);
        }
        else
        {
            crratkMG = atkMagic;
        }
        // Four pairs of strikes spread outward 0.6 units per step in both directions, 0.6 s apart.
        // Crit is rolled separately for each bullet.
        for (int i = 0; i < 4; i++)
        {
            randomCrit();
            AudioController.Instance.SoundBoySkill3();
            GameObject b1 = Instantiate(bulletSkill3Girl);
            b1.transform.position = posPlayer + new Vector3(0f + 0.6f * i, 0, 0);
            b1.GetComponent<BulletController>().isright = 0;
            b1.GetComponent<BulletController>().isCrit = havecrit;
            b1.GetComponent<BulletController>().atkMagic = crratkMG;
            b1.GetComponent<BulletController>().atkPhy = atkPhy;
            randomCrit();
            AudioController.Instance.SoundBoySkill3();
            GameObject b2 = Instantiate(bulletSkill3Girl);
            b2.transform.position = posPlayer + new Vector3(0 - 0.6f * i, 0, 0);
            b2.GetComponent<BulletController>().isright = 1;
            b2.GetComponent<BulletController>().isCrit = havecrit;
            b2.GetComponent<BulletController>().atkMagic = crratkMG;
            b2.GetComponent<BulletController>().atkPhy = atkPhy;
            yield return new WaitForSeconds(0.6f);
        }
    }
    IEnumerator ShowSkill4Girl()
    {
        BGMO.SetActive(true);
        CancelInvoke("OpenAndCloseBG");
        Invoke("OpenAndCloseBG", 1.1f);
        // 15 strikes, 0.2 s apart, each near a random live enemy. With no enemies, a random point
        // with x from -4 to 8 and y from -1 to 3 is used.
        for (int i = 0; i < 15; i++)
        {
            randomCrit();
            AudioController.Instance.SoundBoySkill4();
            GameObject b = Instantiate(bulletSkill4Girl);
            b.GetComponent<CompleteAnim>().isCrit = havecrit;
            b.GetComponent<CompleteAnim>().isBoy = 1;
            if (GameManager.levelSkillGirl[5] > 0)
            {
                // With slot 5 unlocked, magic is atkMagic + 1000 + 200 × level.
                b.GetComponent<CompleteAnim>().atkMagic = atkMagic + 1000+(200*GameManager.levelSkillGirl[5]);
            }
            else
            {
                b.GetComponent<CompleteAnim>().atkMagic = atkMagic;
            }
            b.GetComponent<CompleteAnim>().atkPhy = atkPhy;
            b.GetComponent<CompleteAnim>().EffPet = EffPetG;
            if (GameManager.Enemy.Count > 0)
            {
                int a = Random.Range(0, GameManager.Enemy.Count);
                b.transform.position = GameManager.Enemy[a].transform.position + new Vector3(Random.Range(-0.4f, 1f), Random.Range(-0.4f, 1f), 0);
            }
            else
            {
                b.transform.position = new Vector3(Random.Range(-4f, 8f), Random.Range(-1f, 3f), 0);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    IEnumerator ShowSkill1Boy()
    {
        // Seven strikes at the posSkill1Boy offsets, 0.1 s apart. With slot 1 unlocked, physical
        // attack gains 100 + 20 × level.
        BGMO.SetActive(true);
        CancelInvoke("OpenAndCloseBG");
        Invoke("OpenAndCloseBG", 1);
        for (int i = 0; i < posSkill1Boy.Length; i++)
        {
            randomCrit();
            AudioController.Instance.SoundBoySkill1();
            GameObject b = Instantiate(bulletSkill1Boy);
            b.GetComponent<CompleteAnim>().isCrit = havecrit;
            b.GetComponent<CompleteAnim>().isBoy = 0;
            b.GetComponent<CompleteAnim>().atkMagic = atkMagic;
            if (GameManager.levelSkillBoy[1] > 0)
            {
                b.GetComponent<CompleteAnim>().atkPhy = atkPhy+100+(GameManager.levelSkillBoy[1]*20);
            }
            else
            {
                b.GetComponent<CompleteAnim>().atkPhy = atkPhy;
            }
            b.transform.position = posPlayer + posSkill1Boy[i];
            yield return new WaitForSeconds(0.1f);
        }
    }
    IEnumerator ShowSkill2Boy(bool isr)
    {
        BGMO.SetActive(true);
        CancelInvoke("OpenAndCloseBG");
        Invoke("OpenAndCloseBG", 2f);
        // Nine strikes along the ground at the player's height, 0.2 s apart. With slot 3 unlocked,
        // physical attack gains 500 + 50 × level.
        for (int i = 0; i < posXSkill2Boy.Length; i++)
        {
            randomCrit();
            AudioController.Instance.SoundBoySkill2();
            GameObject b = Instantiate(bulletSkill2Boy);
            b.GetComponent<CompleteAnim>().isBoy = 0;
            b.GetComponent<CompleteAnim>().isCrit = havecrit;
            b.GetComponent<CompleteAnim>().atkMagic = atkMagic;
            if (GameManager.levelSkillBoy[3] > 0)
            {
                b.GetComponent<CompleteAnim>().atkPhy = atkPhy + 500+(GameManager.levelSkillBoy[3] * 50);
            }
            else
            {
                b.GetComponent<CompleteAnim>().atkPhy = atkPhy;
            }
            b.GetComponent<CompleteAnim>().EffPet = EffPetB;
            if (isr)
            {
                b.transform.position = new Vector3(posPlayer.x + posXSkill2Boy[i], posPlayer.y);
            }
            else
            {
                b.transform.position = new Vector3(posPlayer.x - posXSkill2Boy[i], posPlayer.y);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
    IEnumerator ShowSkill3Boy()
    {
        BGMO.SetActive(true);
        CancelInvoke("OpenAndCloseBG");
        Invoke("OpenAndCloseBG", 1.8f);
        int crratkPhy;
        // The slot 4 bonus (1000 + 100 × level) is fixed once for the whole skill.
        if (GameManager.levelSkillBoy[4] > 0)
        {
            crratkPhy = atkPhy + 1000 + (GameManager.levelSkillBoy[4] *100);
        }
        else
        {
            crratkPhy = atkPhy;
        }
        // Eight rounds, each a strike at x + i and then, 0.2 s later, one at x - (i + 1). That
        // makes 16 strikes at the fixed height y = 3.5.
        for (int i = 0; i < 8; i++)
        {
            randomCrit();
            AudioController.Instance.SoundBoySkill3();
            GameObject b1 = Instantiate(bulletSkill3Boy);
            b1.transform.position = new Vector3(posPlayer.x + i, 3.5f);
            b1.GetComponent<CompleteAnim>().isBoy = 0;
            b1.GetComponent<CompleteAnim>().isCrit = havecrit;
            b1.GetComponent<CompleteAnim>().atkMagic = atkMagic;
            b1.GetComponent<CompleteAnim>().atkPhy = crratkPhy;
            b1.GetComponent<CompleteAnim>().EffPet = EffPetB;
            yield return new WaitForSeconds(0.2f);
            randomCrit();
            AudioController.Instance.SoundBoySkill3();
            GameObject b2 = Instantiate(bulletSkill3Boy);
            b2.transform.position = new Vector3(posPlayer.x - (i + 1), 3.5f);
            b2.GetComponent<CompleteAnim>().isBoy = 0;
            b2.GetComponent<CompleteAnim>().isCrit = havecrit;
            b2.GetComponent<CompleteAnim>().atkMagic = atkMagic;
            b2.GetComponent<CompleteAnim>().atkPhy = crratkPhy;
            b2.GetComponent<CompleteAnim>().EffPet = EffPetB;
        }
    }
    IEnumerator ShowSkill4Boy()
    {
        BGMO.SetActive(true);
        CancelInvoke("OpenAndCloseBG");
        Invoke("OpenAndCloseBG", 1.5f);
        // Eight projectiles at the posSkill4Boy offsets, 0.15 s apart, alternating direction. With
        // slot 5 unlocked, physical attack gains 1500 + 150 × level.
        for (int i = 0; i < posSkill4Boy.Length; i++)
        {
            randomCrit();
            AudioController.Instance.SoundBoySkill4();
            GameObject b = Instantiate(bulletSkill4Boy);
            b.GetComponent<BulletController>().isCrit = havecrit;
            b.GetComponent<BulletController>().atkMagic = atkMagic;
            if (GameManager.levelSkillBoy[5] > 0)
            {
                b.GetComponent<BulletController>().atkPhy = atkPhy + 1500+(GameManager.levelSkillBoy[5]*150);
            }
            else
            {
                b.GetComponent<BulletController>().atkPhy = atkPhy;
            }
            b.GetComponent<BulletController>().EffPet = EffPetB;
            b.transform.position = posPlayer + posSkill4Boy[i];
            if (i % 2 == 0)
            {
                b.GetComponent<BulletController>().isright = 0;
            }
            else
            {
                b.GetComponent<BulletController>().isright = 1;
            }
            yield return new WaitForSeconds(0.15f);
        }
    }
    public void get_HitEnemy(int damage, int typeEne)
    {
        // Hits are ignored while dead or shielded during a swap.
        if (!isDeathAll && !isDeath && !isShield)
        {
            // Dodge is rolled per mille: a dodge of 50 means 0..999 < 50, a 5% chance.
            // Transformation progress grows by 2 even on a miss.
            int phantram = Random.Range(0, 1000);

            countGhost(2);
            if (phantram < dodge)
            {
                damage = 0;
                Instantiate(Resources.Load("Miss"),
                    transform.position + new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(1.5f, 2.5f), 0), Quaternion.identity);
            }
            else
            {
                // Type 25 deals 10% of current health. Type 24, used by Poisonrun, passes its
                // damage through with no defence and no minimum.
                if (typeEne == 25||typeEne==24)
                {
                    if (typeEne == 25)
                    {
                        damage = (int)(health / 10);
                    }
                }
                else
                {
                    // Types 0 and 2 are reduced by physical defence (full for the girl, 60% for
                    // the boy); others by magic defence (40% for the girl, full for the boy). For
                    // example, the boy taking 300 with defPhy 200 takes 300 - 120 = 180.
                    if (typeEne == 0 || typeEne == 2)
                    {
                        if (!isBoy)
                        {
                            damage -= defPhy;
                        }
                        else
                        {
							damage -= (defPhy*6/10);
                        }
                    }
                    else
                    {
                        if (!isBoy)
                        {
							damage -= defMagic*4/10;
                        }
                        else
                        {
                            damage -= defMagic;
                        }

                    }
                    // Results below 10 become a stage-based minimum: 20 below stage 10, 50 below
                    // stage 30, otherwise 100. For example, stage 15 and a result of 5 give 50.
                    if (damage < 10)
                    {
                        if (crrS < 10)
                        {
                            damage = 20;
                        }
                        else if (crrS < 30)
                        {
                            damage = 50;
                        }
                        else
                        {
                            damage = 100;
                        }
                    }
                }
                // A knocked-down player takes no damage.
                if (!isNga)
                {
                    health -= damage;
                if (!isBoy)
                    {
                        if (!isHurtH)
                        {
                            AudioController.Instance.SoundGirlHurt();
                            isHurtH = true;
                            StartCoroutine(EndHurt());
                        }

                        healthGirl -= damage;
                    }
                    else
                    {
                        if (!isHurtH)
                        {
                            AudioController.Instance.SoundBoyHurt();
                            isHurtH = true;
                            StartCoroutine(EndHurt());
                        }
                        healthBoy -= damage;
                    }


                    // 3% chance to be knocked down, except during skills or from poison ticks.
                    // EndFallDown clears it after 2 s.
                    if (!isSkill22 && !isSkill33 && !isSkill && typeEne!=24 && Random.Range(0, 100) > 96 && !isNga)
                    {
                        isNga = true;
                        SetAnim("fallDown", false);
                        Invoke("EndFallDown", 2);
                    }

                    // The bar shifts left by damage ÷ current maximum.
                    clipHealth.ClipRect = new Rect(clipHealth.ClipRect.x - (damage / currentHealthMaxPlayer), 0, 1, 1);
                    Instantiate(EffByAttack, transform.position + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(0.4f, 0.8f), 0),
                        Quaternion.Euler(0, 0, Random.Range(0, 180)));
                    if (damage > 0)
                    {
                        Instantiate(bloodNormal, transform.position + new Vector3(Random.Range(-0.2f, 0.2f), Random.Range(1.5f, 2.5f), 0), Quaternion.identity).GetComponent<TextmeshBlood>().Blood = damage;
                    }
                }
            }
        }
        // VIP players drink from the health pool automatically below percentRecover percent of
        // maximum. This check runs even when the hit itself was ignored.
        if (GameManager.isVIP)
        {
            if (health < (currentHealthMaxPlayer * GameManager.percentRecover) / 100&& GameManager.totalbottleHealth>0)
            {
                BuffHealth();
            }
        }
        if (health <= 0)
        {
            // On the first death the flags that would block OnclickChangePlayer are cleared first,
            // so the swap to the other character goes through.
            if (countDead == 0)
            {
                isDeath = true;
                isGhost = false;
                isHurt = false;
                isJump = false;
                isSkill = false;
                isPoison = false;
                health = 0;
                if (isBoy)
                {
                    BGMoBoy.SetActive(true);
                }
                else
                {
                    BGMoGirl.SetActive(true);
                }
                OnclickChangePlayer();
            }
            // Counts deaths. The second one plays fallDown and reports the loss to the UI.
            countDead++;
            if (countDead == 2)
            {
                isDeathAll = true;
                health = 0;
                SetAnim("fallDown", false);
                _UIGamePlay.Lose();
            }
            CancelInvoke("EndFallDown");
        }
    }
    void CheckRecoverMana()
    {
        // VIP auto-refill below percentRecover percent of maximum mana, if the mana pool is not
        // empty.
        if(mana < (currentManaMaxPlayer * GameManager.percentRecover) / 100&& GameManager.totalbottleMana>0)
        {
            BuffMana();
        }
    }
    void EndFallDown()
    {
        isNga = false;
    }
    /// <summary>
    /// Ends the boy's airborne attack: normal gravity, stop horizontal drift, then reset all action
    /// flags.
    /// </summary>
    void EndJumpAttack()
    {
		countJump=0;
		rigi.gravityScale=2;
		SetAnim("land",true);
		rigi.velocity=new Vector2(0,rigi.velocity.y);
		CheckFinish();
    }
    public void ForceUP()
    {
        // One upward push of 250, allowed only from a free state and once until the next landing.
        if (!isUP && !isNga&&!isSkill&&!isJump && !isSkill22&&!isSkill33)
        {
            rigi.AddForce(Vector2.up * 250);
            isUP = true;
        }
    }
    /// <summary>
    /// Ends the hurt-sound throttle 1 s after it starts.
    /// </summary>
    IEnumerator EndHurt()
    {
        yield return new WaitForSeconds(1);
        isHurtH = false;
    }
    /// <summary>
    /// Central reset of every action flag and counter. Animation completion, the "chuyen1" event,
    /// the girl's airborne ending and EndJumpAttack call it.
    /// </summary>
    void CheckFinish()
    {
        isAttack = false;
        isAttacking = false;
        numberAttack = 0;
        isComplete = true;
        chuyen = false;
        isJump = false;
        isSkill = false;
        isSkill22 = false;
        isMove = false;
		isSkill33=false;
        countskill = 0;
    }
    void OnclickChangePlayer()
    {
        // A swap needs a free state. The death path in get_HitEnemy clears these flags beforehand.
        if (!isSkill && !isJump  && !isHurt  && !isGhost && !isPoison)
        {
            // Leaves any moving platform so the jump tween works in world space.
            transform.parent = null;
            posPlayer = transform.position;
            // The swap itself happens only while countDead is 0, so after the first death no
            // further swap occurs.
            if (countDead == 0)
            {
                // The shield and the disabled portrait colliders prevent hits and repeat clicks
                // until the new character has landed and settled.
                isShield = true;
                BGHealthAndMana.SetActive(false);
                BGBoy.GetComponent<BoxCollider>().enabled = false;
                BGGirl.GetComponent<BoxCollider>().enabled = false;
                if (!isBoy)
                {
                    isBoy = true;
                    health = healthBoy;
                    mana = manaBoy;
                    defPhy = defPhyBoy;
                    defMagic = defMagicBoy;
                    atkMagic = atkMagicBoy;
                    atkPhy = atkPhyBoy;
                    dodge = dodgeBoy;
                    expTransform = expTransformBoy;
                    currentHealthMaxPlayer = healthMaxBoy;
                    currentManaMaxPlayer = manaMaxBoy;
                    // Bars are rebuilt from the incoming character's ratios. For example, 600 of
                    // 1200 health gives x = -0.5, half full.
                    clipHealth.ClipRect = new Rect(-1f + (health / currentHealthMaxPlayer), 0, 1, 1);
                    clipMana.ClipRect = new Rect(-1f + (mana / currentManaMaxPlayer), 0, 1, 1);
                    clipTransform.ClipRect = new Rect(-1f + (expTransform / 200), 0, 1, 1);
                    BGBoy.transform.DOLocalMoveX(0.7f, 1).SetEase(Ease.Linear);
                    BGBoy.transform.DOScale(1, 1).SetEase(Ease.Linear);
                    BGGirl.transform.DOLocalMoveX(3.6f, 1).SetEase(Ease.Linear);
                    BGGirl.transform.DOScale(0.7f, 1).SetEase(Ease.Linear);
                }
                else
                {
                    isBoy = false;
                    health = healthGirl;
                    mana = manaGirl;
                    defPhy = defPhyGirl;
                    defMagic = defMagicGirl;
                    atkMagic = atkMagicGirl;
                    atkPhy = atkPhyGirl;
                    dodge = dodgeGirl;
                    expTransform = expTransformGirl;
                    currentHealthMaxPlayer = healthMaxGirl;
                    currentManaMaxPlayer = manaMaxGirl;
                    clipHealth.ClipRect = new Rect(-1 + health / currentHealthMaxPlayer, 0, 1, 1);
                    clipMana.ClipRect = new Rect(-1f + (mana / currentManaMaxPlayer), 0, 1, 1);
                    clipTransform.ClipRect = new Rect(-1 + (expTransform / 200), 0, 1, 1);
                    BGGirl.transform.DOLocalMoveX(0.7f, 1).SetEase(Ease.Linear);
                    BGGirl.transform.DOScale(1, 1).SetEase(Ease.Linear);
                    BGBoy.transform.DOLocalMoveX(3.6f, 1).SetEase(Ease.Linear);
                    BGBoy.transform.DOScale(0.7f, 1).SetEase(Ease.Linear);
                }
                _UIGamePlay.LockCamera();
                for (int i=0;i<4;i++)
                {
                    spriteIConSkill[i].gameObject.transform.DOLocalMoveX(0.55f, 0.25f).SetEase(Ease.Linear);
                }
                // The outgoing body jumps to posDojump over 0.75 s with gravity off.
                // CompleteJumpOut then loads the other character.
                transform.DOJump(posDojump.position, 2f, 1, 0.75f).SetEase(Ease.Linear).OnComplete(CompleteJumpOut);
                rigi.gravityScale = 0;
            }
            SetSpriteSkillWithMana();
        }
    }
    void ShowBGHealthMana()
    {
            // Re-enables the portrait colliders once the skill icons have slid back.
            BGBoy.GetComponent<BoxCollider>().enabled = true;
            BGGirl.GetComponent<BoxCollider>().enabled = true;
    }
    void CompleteJumpOut()
    {
        // Loads the new character's skeleton data and rebuilds the animation. Handlers are rebound
        // because the animation state is recreated.
        if (!isBoy)
        {
            skeletonAnimationHead.skeletonDataAsset = skedata[1];
        }
        else
        {
            skeletonAnimationHead.skeletonDataAsset = skedata[0];
        }
        skeletonAnimationHead.skeletonDataAsset.Reset();
        skeletonAnimationHead.Initialize(true);
        DisPlayer();
        OnPlayer();
        if (!isBoy)
        {
            equip.ChangeClothesGirl();
        }
        else
        {
            equip.ChangeClothesBoy();
        }
        rigi.gravityScale = 2;
        // Jumps back in at the captured x and y = 3, then shows the new character's pet.
        transform.DOJump(new Vector3(posPlayer.x, 3), 2f, 1, 0.75f).SetEase(Ease.Linear).OnComplete(CompleteJumpOn);
        CheckPet();
    }
    void CompleteJumpOn()
    {
        BGHealthAndMana.SetActive(true);
        SetSpriteIconSkill();
        // Clears isDeath, which the death path set, so the new character can act. The shield stays
        // for 2 s more via AfterChange.
        isDeath = false;
        for (int i=0;i<4;i++)
        {
            spriteIConSkill[i].gameObject.transform.DOLocalMoveX(-0.45f, 0.25f).SetEase(Ease.Linear).OnComplete(ShowBGHealthMana);
        }
        Invoke("AfterChange", 2);
        _UIGamePlay.FinishShake();
    }
    void CheckPet()
    {
        if (isBoy)
        {
            // Shows the pet only if the active character has something in equipment slot 6. Type,
            // level and auto flag come from CheckPetSockIcePoison.
            if (GameManager.indexItemBoy[6] != -1)
            {
                Pets.gameObject.SetActive(true);
                Pets.ChangeAnim(typePB, levelIDB);
                Pets.isAuto = isAutoB;
            }
            else
            {
                Pets.gameObject.SetActive(false);
            }
        }
        else
        {
            if (GameManager.indexItemGirl[6] != -1)
            {
                Pets.gameObject.SetActive(true);
                Pets.ChangeAnim(typePG, levelIDG);
                Pets.isAuto = isAutoG;
            }
            else
            {
                Pets.gameObject.SetActive(false);
            }
        }
    }
    void AfterChange()
    {
        // Clears the swap shield and any knockdown, stun or hurt left over from before the swap.
        isShield = false;
        isNga = false;
        isNotRotate = false;
        isHurt = false;
    }
    void SetSpriteIconSkill()
    {
        // Button 0 shows slot 1; buttons 1–3 show slots 3–5 via i + 2. A slot at level 0 hides its
        // button.
        for (int i = 0; i < 4; i++)
        {
            if (!isBoy)
            {
                if (i == 0)
                {
                    if (GameManager.levelSkillGirl[1] == 0)
                    {
                        spriteIConSkill[0].gameObject.SetActive(false);
                    }
                    else
                    {
                       spriteIConSkill[0].gameObject.SetActive(true);
                        spriteIConSkill[0].SetSprite(skillGirl[0]);
                    }
                }
                else if (GameManager.levelSkillGirl[i + 2] == 0)
                {
                    spriteIConSkill[i].gameObject.SetActive(false);
                }
                else
                {
                    spriteIConSkill[i].gameObject.SetActive(true);
                    spriteIConSkill[i].SetSprite(skillGirl[i]);
                }
            }
            else
            {
                if (i == 0)
                {
                    if (GameManager.levelSkillBoy[1] == 0)
                    {
                        spriteIConSkill[0].gameObject.SetActive(false);
                    }
                    else
                    {
                        spriteIConSkill[0].gameObject.SetActive(true);
                        spriteIConSkill[0].SetSprite(skillBoy[i]);
                    }
                }
                else if (GameManager.levelSkillBoy[i + 2] == 0)
                {
                    spriteIConSkill[i].gameObject.SetActive(false);
                }
                else
                {
                    spriteIConSkill[i].gameObject.SetActive(true);
                    spriteIConSkill[i].SetSprite(skillBoy[i]);
                }
            }
        }
    }
    void AttackSword(float distanceatk)
    {
        // One crit roll covers the whole swing. Only enemies within reach, on the facing side and
        // within 0.1 in height are hit.
        randomCrit();
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            // Destroyed enemies still in the list test false here and are skipped.
            if (GameManager.Enemy[i])
            {
                distance = Vector3.Distance(transform.position, GameManager.Enemy[i].transform.position);
                if (distance < distanceatk && GameManager.Enemy[i].transform.position.x >= transform.position.x && Mathf.Abs(transform.position.y - GameManager.Enemy[i].transform.position.y) <= 0.1f && isright)
                {
                    CheckEffPetWhenAttackB(GameManager.Enemy[i]);
                    GameManager.Enemy[i].GetComponent<EnemyController>().gethit_damage(atkPhy, atkMagic, 0,0,havecrit);
                }
                else if (distance < distanceatk && GameManager.Enemy[i].transform.position.x <= transform.position.x  && Mathf.Abs(transform.position.y - GameManager.Enemy[i].transform.position.y) <= 0.1f && !isright)
                {
                    CheckEffPetWhenAttackB(GameManager.Enemy[i]);
                    GameManager.Enemy[i].GetComponent<EnemyController>().gethit_damage(atkPhy, atkMagic, 0,0,havecrit);
                }

            }
        }
    }
    void AttackSword2(float distanceatk)
    {
        randomCrit();
        for (int i = 0; i < GameManager.Enemy.Count; i++)
        {
            // Destroyed entries are removed from the shared list, and i steps back so the element
            // that moved into this slot is not skipped.
            if (GameManager.Enemy[i] == null)
            {
                GameManager.Enemy.Remove(GameManager.Enemy[i]);
                i--;
            }
            else
            {
                distance = Vector3.Distance(transform.position, GameManager.Enemy[i].transform.position);
                // Anything within the radius is hit, regardless of side or height.
                if (distance < distanceatk)
                {

                    CheckEffPetWhenAttackB(GameManager.Enemy[i]);
                    GameManager.Enemy[i].GetComponent<EnemyController>().gethit_damage(atkPhy, atkMagic, 0,0,havecrit);
                }
                else if (distance < distanceatk)
                {
                    CheckEffPetWhenAttackB(GameManager.Enemy[i]);
                    GameManager.Enemy[i].GetComponent<EnemyController>().gethit_damage(atkPhy, atkMagic, 0,0,havecrit);
                }
            }

        }
    }
    void CheckEffPetWhenAttackB(GameObject ene)
    {
        // Chance in percent is wearBoy[6] + 15; for example 10 gives 25%. EffPetB 1, 2 and 3 apply
        // Sock, Ice and Poison, and 0 applies nothing.
        if (Random.Range(0, 100) < (GameManager.wearBoy[6]+15))
        {
            switch (EffPetB)
            {
                case 1:
                    ene.GetComponent<EnemyController>().Sock();
                    break;
                case 2:
                    ene.GetComponent<EnemyController>().Ice();
                    break;
                case 3:
                    ene.GetComponent<EnemyController>().Poison();
                    break;
            }
        }

    }
    public void BuffHealth()
    {
        // If the missing health exceeds the pool, the whole pool is used. For example, maximum
        // 2000, health 500 and pool 600 heal 600 and empty the pool.
        if (currentHealthMaxPlayer - health > GameManager.totalbottleHealth )
        {
            int bs = GameManager.totalbottleHealth;
            health += bs;
            GameManager.totalbottleHealth = 0;
            if (isBoy)
            {
                healthBoy += bs;
                // Heals by the boy also count toward his slot 0 skill.
                SetLevelSkill1Boy(bs);
            }
            else
            {
                healthGirl += bs;
            }

            clipHealth.ClipRect = new Rect(clipHealth.ClipRect.x + (bs / currentHealthMaxPlayer), 0, 1, 1);
            GameObject goa = (GameObject)Instantiate(Resources.Load("EffBuffHP"), base.transform.position,Quaternion.identity);
            goa.transform.parent = base.transform;
        }
        else
        {
            // Otherwise exactly the missing amount is taken. For example, pool 3000 with 1500
            // missing heals 1500, leaves 1500 and shows the bar full.
            float bs = currentHealthMaxPlayer - health;
            GameManager.totalbottleHealth -= (int)bs;
            health += bs;
            if (isBoy)
            {
                healthBoy += bs;
                SetLevelSkill1Boy((int)bs);
            }
            else
            {
                healthGirl += bs;
            }
            clipHealth.ClipRect = new Rect(0, 0, 1, 1);
            GameObject goa = (GameObject)Instantiate(Resources.Load("EffBuffHP"), base.transform.position, Quaternion.identity);
            goa.transform.parent = base.transform;
        }
    }
    void SetLevelSkill1Boy(int hp)
    {
        // Each boy heal of at least 1000 adds one exp to unlocked slot 0. It levels at 20 × level,
        // up to level 20.
        if (GameManager.levelSkillBoy[0] > 0&& hp>=1000)
        {
            GameManager.expLevelSkillBoy[0] += 1;
            if (GameManager.expLevelSkillBoy[0] >= 20*GameManager.levelSkillBoy[0] && GameManager.levelSkillBoy[0] < 20)
            {
                GameManager.levelSkillBoy[0] += 1;
                GameManager.expLevelSkillBoy[0] = 0;
            }
        }
    }
    public void BuffMana()
    {
        // Same split as BuffHealth: drain the whole pool when it cannot fill the bar, otherwise
        // take only what is missing.
        if (currentManaMaxPlayer - mana >GameManager.totalbottleMana )
        {
            int bs = GameManager.totalbottleMana;
            GameManager.totalbottleMana =0;
            mana += bs;
            if (isBoy)
            {
                manaBoy += bs;
            }
            else
            {
                manaGirl += bs;
            }
            clipMana.ClipRect = new Rect(clipMana.ClipRect.x + (bs / currentManaMaxPlayer), 0, 1, 1);
        }
        else
        {
            float bs = currentManaMaxPlayer - mana;
            GameManager.totalbottleMana -= (int)bs;
            mana += bs;
            if (isBoy)
            {
                manaBoy += bs;
            }
            else
            {
                manaGirl += bs;
            }
            clipMana.ClipRect = new Rect(0, 0, 1, 1);
        }
    }
    public void Poison()
    {
        // eff holds a single status visual. If one already exists, no new one is created.
        if (eff == null)
        {
            eff = Instantiate(Resources.Load("Effect/EffPoison")) as GameObject;
            eff.transform.parent = transform;
            eff.transform.localPosition = new Vector3(0, 1.5f, 0);
        }
        if (!isSkill22&&!isSkill33)
        {
            rigi.AddForce(Vector2.up * 300);
        }
        // Tints the skeleton green until End restores white.
        skeletonAnimationHead.skeleton.r = 0;
        skeletonAnimationHead.skeleton.g = 0.8f;
        skeletonAnimationHead.skeleton.b = 0;
        // Ticks start only if poison is not already running, so a repeat hit only refreshes the
        // visual and the timer.
        if (!isPoison)
        {
            Poisonrun();
            isPoison = true;
        }
        if (!isSkill22&&!isSkill33)
        {
            SetAnim("byAttack", false);
        }
        // Schedules End 6 s from now, replacing any earlier pending End.
        EndHurt(6);
    }

    void Poisonrun()
    {
        
        countPoison++;
        // Each tick deals 2% of maximum health as type 24. For example, maximum 2000 gives 40 per
        // tick; 6 ticks 0.5 s apart total 240. Dodge and the swap shield still apply.
        int dameH = (int)(((currentHealthMaxPlayer * 2) / 100));
        get_HitEnemy(dameH,24);
        if (countPoison < 6)
        {
            Invoke("Poisonrun", 0.5f);
        }
        else
        {
            countPoison = 0;
            isPoison = false;
            CancelInvoke("Poisonrun");
        }
    }
    public void Sock()
    {
        // Stun for 3 s: isHurt blocks input and isNotRotate freezes facing. Both airborne attacks
        // are immune.
        if (!isSkill22&&!isSkill33)
        {
            isHurt = true;
            isNotRotate = true;
            if (eff == null)
            {
                eff = (GameObject)Instantiate(Resources.Load("Effect/EffSock"));
                eff.transform.parent = transform;
                eff.transform.localPosition = new Vector3(0, 1.5f, 0);
            }
            rigi.AddForce(Vector2.up * 300);
            SetAnim("byAttack", false);
            EndHurt(3);
        }
    }
    public void Ice()
    {
        // Same as Sock, with a 5 s duration and its own visual.
        if (!isSkill22&&!isSkill33)
        {
            isHurt = true;
            isNotRotate = true;
            if (eff == null)
            {
                eff = (GameObject)Instantiate(Resources.Load("Effect/EffIce"));
                eff.transform.parent = transform;
                eff.transform.localPosition = new Vector3(0, 0.6f, 0);
            }
            rigi.AddForce(Vector2.up * 300);
            SetAnim("byAttack", false);
            EndHurt(5);
        }
    }
    public void CheckTroi()
    {
        // 24% chance (76..99 of 0..99) to be bound for 3 s, except during airborne attacks, while
        // already bound or while knocked down.
        if (!isSkill22&&!isSkill33 && Random.Range(0, 100) > 75 && !isTroi && !isNga)
        {
            isTroi = true;
            isHurt = true;
            _effTroi = Instantiate(Resources.Load("Effect/EffTroi")) as GameObject;
            _effTroi.transform.parent = transform;
            _effTroi.transform.localPosition = Vector3.zero;
            SetAnim("byAttack", false);
            StartCoroutine(EndTroi());

        }
    }
    IEnumerator EndTroi()
    {
        yield return new WaitForSeconds(3);
        if (_effTroi != null)
        {
            Destroy(_effTroi);
        }
        isTroi = false;
        isHurt = false;
    }
    public void Skull()
    {
        // Unlike Sock and Ice, isHurt is set even during airborne attacks; only the knock-up and
        // animation are skipped.
        isHurt = true;
        if (eff == null)
        {
            eff = Instantiate(Resources.Load("Effect/Effskullcap")) as GameObject;
            eff.transform.parent = transform;
            eff.transform.localPosition = new Vector3(0, 1.7f, 0);
        }
        if (!isSkill22&&!isSkill33)
        {
            rigi.AddForce(Vector2.up * 300);
            SetAnim("byAttack", false);
        }
        EndHurt(2.5f);
    }
    void EndHurt(float time)
    {
        // Cancelling first means the latest status effect's duration decides when End runs, even
        // if it is shorter than an earlier one.
        CancelInvoke("End");
        Invoke("End", time);
    }
    void End()
    {
        // Clears the stun flags, removes the status visual, restores the normal tint and returns
        // to idle.
        isHurt = false;
        isNotRotate = false;
        if (eff != null)
        {
            Destroy(eff);
        }
        skeletonAnimationHead.skeleton.r = 1;
        skeletonAnimationHead.skeleton.g = 1;
        skeletonAnimationHead.skeleton.b = 1;
        SetAnim("waiting", true);
    }
    void randomCrit()
    {
        // Per-mille roll against the active character's crit. For example, crit 150 gives a 15%
        // chance.
        int phantram = Random.Range(0, 1000);
        if (isBoy)
        {
            if (phantram < critBoy)
            {
                havecrit = true;
            }
            else
            {
                havecrit = false;
            }
        }
        else
        {
            if (phantram < critGirl)
            {
                havecrit = true;
            }
            else
            {
                havecrit = false;
            }
        }
    }
    public void AfterEnemyDieWithGirl(Vector3 posEnemyDie)
    {

        // Two bullets, types 2 and 3, fired from where an enemy died, in the girl's facing
        // direction. With slot 2 unlocked, magic gains 350 + 35 × level.
        for (int i = 0; i < 2; i++)
        {
            GameObject b = Instantiate(bulletGirl);
            b.GetComponent<tk2dSprite>().SetSprite("actor_imgBullet0");
            b.transform.position = posEnemyDie;
            b.GetComponent<BulletController>().type = i + 2;

            if (GameManager.levelSkillGirl[2] > 0)
            {
                b.GetComponent<BulletController>().atkMagic = atkMagic + 350+(GameManager.levelSkillGirl[2]*35);
            }
            else
            {
                b.GetComponent<BulletController>().atkMagic = atkMagic;
            }
            b.GetComponent<BulletController>().atkPhy = atkPhy;

            if (isright)
            {
                b.GetComponent<BulletController>().isright = 0;
            }
            else
            {
                b.GetComponent<BulletController>().isright = 1;
            }
        }
        SetUplevelSkill();

    }
    public void LifeSteal(float dame)
    {
        int bs;
        if (isBoy)
        {
            // Heals a percentage of dealt damage. For example, 800 damage at 5% gives 40.
            bs= (int)(dame*GameManager.BonusLifestealBoy/100);
        }
        else
        {
            bs = (int)(dame * GameManager.BonusLifestealGirl / 100);
        }
        // Only heals when below maximum and caps at maximum, showing the bar full. The result is
        // mirrored into the active character's own health.
        if (health < currentHealthMaxPlayer)
        {
            health += bs;
            if (health > currentHealthMaxPlayer)
            {
                health = currentHealthMaxPlayer;
                clipHealth.ClipRect = new Rect(0, 0, 1, 1);
            }
            else
            {
                clipHealth.ClipRect = new Rect(clipHealth.ClipRect.x + (bs / currentHealthMaxPlayer), 0, 1, 1);
            }
            if (isBoy) healthBoy = health; else healthGirl = health;
        }
    }
    void SetClip()
    {
        // Initial experience bar from saved Exp over the current level's threshold; full at the
        // level cap.
        if (GameManager.lvBoy < 100)
        {
            clipExp.ClipRect = new Rect(-1 + ((float)GameManager.Exp / GameManager.maxExp[GameManager.lvBoy - 1]), 0, 1, 1);
        }
        else
        {
            clipExp.ClipRect = new Rect(0, 0, 1, 1);
        }

    }
    void SetClipCoolDown()
    {
        for (int i=0;i< clipCoolDown.Length; i++)
        {
            // Both characters' timers tick every frame and are clamped at 0.
            numbercoolDownB[i] -= Time.deltaTime;
            numbercoolDownG[i] -= Time.deltaTime;
            if (isBoy)
            {
                // While a cooldown runs, the icon's collider is off and the overlay shrinks with
                // remaining ÷ maximum. For example, 7.5 of 15 s gives y = -0.5.
                if (numbercoolDownB[i] > 0)
                {
                    clipCoolDown[i].gameObject.SetActive(true);
                    spriteIConSkill[i].gameObject.GetComponent< BoxCollider>().enabled = false;
                    clipCoolDown[i].ClipRect = new Rect(0, -1 + (numbercoolDownB[i] / maxcoolDownB[i]), 1, 1);
                }
                else
                {
                    numbercoolDownB[i] = 0;
                    spriteIConSkill[i].gameObject.GetComponent<BoxCollider>().enabled = true;
                    clipCoolDown[i].gameObject.SetActive(false);
                }
            }

            else
            {
                if (numbercoolDownG[i] > 0)
                {
                    clipCoolDown[i].gameObject.SetActive(true);
                    spriteIConSkill[i].gameObject.GetComponent<BoxCollider>().enabled = false;
                    clipCoolDown[i].ClipRect = new Rect(0, -1 + (numbercoolDownG[i] / maxcoolDownG[i]), 1, 1);
                }
                else
                {
                    numbercoolDownG[i] = 0;
                    spriteIConSkill[i].gameObject.GetComponent<BoxCollider>().enabled = true;
                    clipCoolDown[i].gameObject.SetActive(false);
                }
            }
        }
    }
    float distanceCanAttackAll;
    public ComBoController combo;
    public void InstanceCombo()
    {
        // Shows the combo counter and raises it by one.
        combo.gameObject.SetActive(true);
        combo.ComBoIncrease();
    }
    void CheckPetSockIcePoison()
    {
        // Reads each character's equipped pet and maps pet types 2, 4 and 5 to effect codes 1, 2
        // and 3. Other types leave the code at 0.
        if (GameManager.indexItemBoy[6] != -1)
        {
            Petss = DataController.GetPetsByID(GameManager.indexItemBoy[6]);
            typePB = Petss.typePet;
            isAutoB = Petss.isAuto;
            levelIDB = Petss.levelID;
            if (typePB == 2)
            {
                EffPetB = 1;
            }
            else if (typePB == 4)
            {
                EffPetB = 2;
            }
            else if (typePB == 5)
            {
                EffPetB = 3;
            }
        }
        if (GameManager.indexItemGirl[6] != -1)
        {
            Petss = DataController.GetPetsByID(GameManager.indexItemGirl[6]);
            typePG = Petss.typePet;
            isAutoG = Petss.isAuto;
            levelIDG = Petss.levelID;
            if (typePG == 2)
            {
                EffPetG = 1;
            }
            else if (typePG == 4)
            {
                EffPetG = 2;
            }
            else if (typePG == 5)
            {
                EffPetG = 3;
            }
        }
    }
    /// <summary>
    /// Experience reward set in Start and added in SetLevelBoyGirl.
    /// </summary>
    int EXP;
    /// <summary>
    /// Pet effect codes used by CheckEffPetWhenAttackB and passed to bullets as EffPet: 1 Sock, 2
    /// Ice, 3 Poison.
    /// </summary>
    int EffPetB;
    int EffPetG;
    InfoPet Petss;
    int typePB, typePG;
    int isAutoB, isAutoG;
    int levelIDB, levelIDG;
    void levelUP()
    {
        AudioController.Instance.SoundLevelUp();
        GameObject goa = (GameObject)Instantiate(Resources.Load("EffOfLevelUp"), base.transform.position + new Vector3(0,0.3f,0), Quaternion.identity);
        goa.transform.parent = base.transform;
        // Health becomes the current maximum plus 120, a full refill at the raised maximum. Both
        // characters' maxima gain 120 health; mana maxima gain 15 for the boy and 36 for the girl.
        health = currentHealthMaxPlayer + 120;
        healthMaxBoy = healthMaxBoy + 120;
        healthMaxGirl = healthMaxGirl + 120;
        manaMaxBoy = manaMaxBoy + 15;
        manaMaxGirl = manaMaxGirl + 36;

        // Only the active character is refilled. The other keeps its current values with a higher
        // maximum.
        if (isBoy)
        {
            mana = manaMaxBoy;
            healthBoy = health;
            manaBoy = mana;
        }
        else
        {
            mana = manaMaxGirl;
            healthGirl = health;
            manaGirl = mana;
        }
        // The new current maxima are taken from the refilled values, so both bars are set full.
        currentManaMaxPlayer = mana;
        currentHealthMaxPlayer = health;
        clipHealth.ClipRect = new Rect(0, 0, 1, 1);
        clipMana.ClipRect = new Rect(0, 0, 1, 1);
        SetSpriteSkillWithMana();
    }
}
