using Spine.Unity;
using UnityEngine;

public class EnemyController : MonoBehaviour
{
    public int id;
    public bool isBoss;
    public SkeletonAnimation skeletonAnimation;
    public float speed = 1.2f;
    public float range = 1.2f;
    public float attackDelay = 1.5f;
    public event System.EventHandler EnemyKilled;

    int level, hp, hpMax, atk, defPhy, defMagic, typeAttack;
    int countPoison;
    float stunTime, coolDown;
    bool isDie, isAttack, isHurt, hasHit;
    GameObject eff;
    PlayerController player;

    // the attack's effect, as CompleteAnim types 10, 1 and 2 hit the hero they touch
    string[] nameAttack = { "HitEffect", "Shield", "HalfCircle" };
    string[] nameDrop = { "Item", "Hp", "Mana", "Candy", "Slender", "JewelUp", "JewelUpMax", "JewelCraft", "IJewel" };

    /// <summary>
    /// Stats are computed once here from the stage, layer and id, and then only hp changes.
    /// </summary>
    void Awake()
    {
        int s = GameManager.stage;
        // Stages below 50 use the stage as the level, and stage 50 uses 5 + layer. Later stages
        // step by 10, e.g. stage 53 at layer 7 gives 2 * 10 + 7 / 2 = 23.
        level = s < 50 ? s : (s == 50 ? 5 + GameManager.layer : (s - 51) * 10 + GameManager.layer / 2);
        // E.g. a level 10 boss with id 3 has (300 + 2200 + 60) * 6 = 15360 hp.
        hpMax = (300 + level * 220 + id * 20) * (isBoss ? 6 : 1);
        atk = (60 + level * 22 + id * 4) * (isBoss ? 2 : 1);
        // This is integer math: ordinary enemies keep the base (x2/2), and bosses get x1.5 rounded
        // down, e.g. level 5 gives 50 or 75.
        defPhy = (10 + level * 8) * (isBoss ? 3 : 2) / 2;
        defMagic = (8 + level * 7) * (isBoss ? 3 : 2) / 2;
        typeAttack = id % 4;
        hp = hpMax;
    }

    void Start()
    {
        skeletonAnimation.state.Complete += AnimationComplete;
        skeletonAnimation.state.Event += ActiveSkill;
    }

    void Update()
    {
        if (isDie)
        {
            return;
        }
        // Stun is handled before the player lookup, so coolDown doesn't tick while stunned.
        if (stunTime > 0)
        {
            stunTime -= Time.deltaTime;
            if (stunTime <= 0)
            {
                EndStun();
            }
            return;
        }
        PlayerController p = Player();
        if (p == null || GameManager.isWin || GameManager.isLose)
        {
            SetAnim("idle", true);
            return;
        }
        // This ticks during attack and hurt animations too, so time spent in them counts toward
        // the next attack.
        coolDown -= Time.deltaTime;
        if (isAttack || isHurt)
        {
            return;
        }
        float dx = p.transform.position.x - transform.position.x;
        skeletonAnimation.skeleton.flipX = dx < 0;
        if (InReach(0))
        {
            if (coolDown <= 0)
            {
                isAttack = true;
                hasHit = false;
                SetAnim("attack", false);
            }
            else
            {
                SetAnim("idle", true);
            }
        }
        else if (Mathf.Abs(dx) > range * 0.5f)
        {
            // The enemy chases only while it is more than half the range away on x. It moves along
            // x only, and x is then clamped to -4.8..10.
            transform.Translate(new Vector3(Mathf.Sign(dx) * speed * Time.deltaTime, 0, 0));
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, -4.8f, 10f), transform.position.y, transform.position.z);
            SetAnim("run", true);
        }
        else
        {
            SetAnim("idle", true);
        }
    }

    PlayerController Player()
    {
        if (player == null)
        {
            GameObject p = GameObject.FindGameObjectWithTag("Player");
            if (p != null)
            {
                player = p.GetComponent<PlayerController>();
            }
        }
        return player;
    }

    bool InReach(float extra)
    {
        // Player() is used here without a null check, so callers must first make sure a player
        // exists, as Update and HitPlayer do.
        Vector3 p = Player().transform.position;
        return Mathf.Abs(p.x - transform.position.x) <= range + extra && Mathf.Abs(p.y - transform.position.y) < 0.5f;
    }

    void SetAnim(string nameAnim, bool loop)
    {
        // A looping animation that is already playing isn't restarted; a one-shot animation always
        // restarts.
        if (!loop || skeletonAnimation.AnimationName != nameAnim)
        {
            skeletonAnimation.state.SetAnimation(0, nameAnim, loop);
        }
    }

    void ActiveSkill(Spine.AnimationState state, int trackIndex, Spine.Event e)
    {
        // The mid-swing "attack" event lands the hit. AnimationComplete tries again at the end,
        // and hasHit keeps it to one hit per swing.
        if (e.ToString() == "attack" && isAttack)
        {
            HitPlayer();
        }
    }

    void AnimationComplete(Spine.AnimationState state, int trackIndex, int count)
    {
        if (state.ToString() == "attack" && isAttack)
        {
            HitPlayer();
            isAttack = false;
            // The cooldown starts when the swing ends, so a full cycle lasts the animation length
            // plus attackDelay.
            coolDown = attackDelay;
        }
        else if (state.ToString() == "hurt")
        {
            isHurt = false;
        }
    }

    void HitPlayer()
    {
        // This allows 0.5 more reach than the check that starts the swing, so with range 1.2 a
        // hero up to 1.7 away is still hit.
        if (!hasHit && !isDie && stunTime <= 0 && Player() != null && InReach(0.5f))
        {
            hasHit = true;
            // The prefab is picked by id % 3 and spawned on the hero, while the attack kind sent
            // with it is id % 4.
            CompleteAnim hit = (Instantiate(Resources.Load("Enemy/" + nameAttack[id % nameAttack.Length]), player.transform.position, Quaternion.identity) as GameObject).GetComponent<CompleteAnim>();
            hit.atkPhy = atk;
            hit.typeene = typeAttack;
        }
    }

    public void gethit_damage(int atkPhy, int atkMagic, int type, int isBoy, bool isCrit)
    {
        if (isDie)
        {
            return;
        }
        int dame;
        if (isBoy == 0)
        {
            // Defence can cut damage down to a tenth of the attack, e.g. an attack of 200 against
            // 250 defence deals 20.
            dame = System.Math.Max(atkPhy - defPhy, atkPhy / 10);
        }
        else if (isBoy == 1)
        {
            dame = System.Math.Max(atkMagic - defMagic, atkMagic / 10);
        }
        else
        {
            // A mixed hit takes the better of the two results and never falls below a twentieth of
            // the combined attack.
            dame = System.Math.Max(System.Math.Max(atkPhy - defPhy, atkMagic - defMagic), (atkPhy + atkMagic) / 20);
        }
        // Damage is floored at 1 before the crit doubles it, so even a zero attack deals 1, or 2
        // on a crit.
        dame = System.Math.Max(dame, 1);
        if (isCrit)
        {
            dame *= 2;
        }
        if (isBoy == 1)
        {
            AudioController.Instance.SoundEnemyHurtG();
        }
        else
        {
            AudioController.Instance.SoundEnemyHurtB();
        }
        PlayerController p = Player();
        if (p != null)
        {
            p.InstanceCombo();
            // Hits with isBoy 2 still feed the combo but give no life steal or ghost count. Poison
            // and SkillMap call TakeDamage directly, so they give none of these.
            if (isBoy != 2)
            {
                p.LifeSteal(dame);
                p.countGhost(1);
            }
        }
        TakeDamage(dame, isCrit ? 1 : 0, type, isBoy);
    }

    void TakeDamage(int dame, int typeBlood, int type, int isBoy)
    {
        hp -= dame;
        GameObject blood = Instantiate(Resources.Load("Enemy/Blood"), transform.position + new Vector3(Random.Range(-0.3f, 0.3f), Random.Range(1.2f, 1.8f), 0), Quaternion.identity) as GameObject;
        blood.GetComponent<TextmeshBlood>().Blood = dame;
        blood.GetComponent<TextmeshBlood>().type = typeBlood;
        if (hp <= 0)
        {
            Die(type, isBoy);
        }
        else if (!isBoss && !isAttack && stunTime <= 0)
        {
            // Bosses never flinch, and neither does an enemy that is mid-attack or stunned.
            isHurt = true;
            SetAnim("hurt", false);
        }
    }

    public void Sock()
    {
        Stun("Effect/EffSock", 3, 1.5f);
    }

    public void Ice()
    {
        if (Stun("Effect/EffIce", 5, 0.6f))
        {
            skeletonAnimation.timeScale = 0;
            SetColor(0.5f, 0.8f, 1);
        }
    }

    bool Stun(string effect, float time, float y)
    {
        if (isDie)
        {
            // Stun returns false when the enemy is dead, so Ice doesn't freeze or tint a corpse.
            return false;
        }
        // Cancelling the swing means no cooldown starts, so the enemy may attack as soon as the
        // stun ends.
        isAttack = false;
        isHurt = false;
        SetAnim("idle", true);
        // A shorter stun never shortens a longer one, and the effect stays up for the whole
        // remaining stun.
        stunTime = Mathf.Max(stunTime, time);
        ShowEff(effect, y, stunTime);
        return true;
    }

    void EndStun()
    {
        skeletonAnimation.timeScale = 1;
        SetColor(1, 1, 1);
    }

    public void Poison()
    {
        if (isDie)
        {
            return;
        }
        ShowEff("Effect/EffPoison", 1.5f, 3);
        SetColor(0, 0.8f, 0);
        // Only the first dose starts the tick chain; later doses just reset it to six ticks.
        if (countPoison == 0)
        {
            Invoke("PoisonRun", 0.5f);
        }
        countPoison = 6;
    }

    void PoisonRun()
    {
        countPoison--;
        // There are six ticks 0.5 s apart, each dealing 2% of hpMax (1% for bosses), e.g. hpMax
        // 5000 loses 100 per tick.
        TakeDamage(System.Math.Max(hpMax * (isBoss ? 1 : 2) / 100, 1), 2, 1, 2);
        // TakeDamage may have called Die, and its CancelInvoke can't cancel an Invoke made
        // afterwards, so isDie is checked here.
        if (countPoison > 0 && !isDie)
        {
            Invoke("PoisonRun", 0.5f);
        }
        else if (!isDie)
        {
            countPoison = 0;
            SetColor(1, 1, 1);
        }
    }

    public void SkillMap()
    {
        if (isDie)
        {
            return;
        }
        // SkillMap deals 30% of hpMax, or 5% for bosses. If that kills, the stun that follows does
        // nothing.
        TakeDamage(System.Math.Max(hpMax * (isBoss ? 5 : 30) / 100, 1), 1, 1, 2);
        Sock();
    }

    void ShowEff(string path, float y, float time)
    {
        // Only one status effect is shown at a time; a new one replaces the old.
        if (eff != null)
        {
            Destroy(eff);
        }
        eff = Instantiate(Resources.Load(path)) as GameObject;
        eff.transform.parent = transform;
        eff.transform.localPosition = new Vector3(0, y, 0);
        Destroy(eff, time);
    }

    void SetColor(float r, float g, float b)
    {
        skeletonAnimation.skeleton.r = r;
        skeletonAnimation.skeleton.g = g;
        skeletonAnimation.skeleton.b = b;
    }

    void Die(int type, int isBoy)
    {
        // isDie is set first so further damage, stuns and the drop count below treat this enemy as
        // dead.
        isDie = true;
        CancelInvoke();
        GameManager.countEnemy++;
        // Entries 10..14 are the kill missions and 24..28 the boss-kill missions in
        // MissionSystemController.
        for (int i = 10; i < 15; i++)
        {
            GameManager.progressMision[i]++;
        }
        if (isBoss)
        {
            for (int i = 24; i < 29; i++)
            {
                GameManager.progressMision[i]++;
            }
        }
        if (EnemyKilled != null)
        {
            EnemyKilled(this, System.EventArgs.Empty);
        }
        PlayerController p = Player();
        if (p != null)
        {
            p.SetLevelBoyGirl();
            // Kills by poison or SkillMap pass type 1 and isBoy 2, so they never trigger this.
            if (type == 0 && isBoy == 1 && GameManager.levelSkillGirl[2] > 0)
            {
                p.AfterEnemyDieWithGirl(transform.position);
                GameManager.expLevelSkillGirl[2]++;
            }
        }
        Drop();
        if (!isBoss)
        {
            AudioController.Instance.SoundEnemyDie();
        }
        else
        {
            // E.g. id 20 plays Boss3. Ids below 18 give a negative remainder and fall through to
            // Boss1.
            switch ((id - 18) % 5)
            {
                case 1: AudioController.Instance.SoundBoss2Die(); break;
                case 2: AudioController.Instance.SoundBoss3Die(); break;
                case 3: AudioController.Instance.SoundBoss4Die(); break;
                case 4: AudioController.Instance.SoundBoss5Die(); break;
                default: AudioController.Instance.SoundBoss1Die(); break;
            }
            // Stages 9, 19, 29, 39 and 49 are won by killing the boss.
            if (GameManager.stage < 50 && GameManager.stage % 10 == 9)
            {
                GameObject.FindGameObjectWithTag("UIGamePlay").GetComponent<UIGamePlayController>().Win();
            }
        }
        Rigidbody2D rigi = GetComponent<Rigidbody2D>();
        if (rigi != null)
        {
            rigi.velocity = Vector2.zero;
            rigi.isKinematic = true;
        }
        GetComponent<BoxCollider2D>().enabled = false;
        // This restores the speed an Ice stun set to 0, so the die animation plays.
        skeletonAnimation.timeScale = 1;
        if (eff != null)
        {
            Destroy(eff);
        }
        SetAnim("die", false);
        // The enemy stays in GameManager.Enemy until then; see OnDestroy.
        Destroy(gameObject, 1f);
    }

    // Left in the list until the body is gone, so the callers' forward loops over GameManager.Enemy skip nobody.
    void OnDestroy()
    {
        GameManager.Enemy.Remove(gameObject);
    }

    void Drop()
    {
        // Random.Range with ints excludes the top, so ordinary enemies drop 1 or 2 coins. Each is
        // worth 5 + level * 3 + 0..5, e.g. 35..40 at level 10.
        int coins = isBoss ? 8 : Random.Range(1, 3);
        for (int i = 0; i < coins; i++)
        {
            DropOne("Coin").GetComponent<CoinDrop>().numberCoin = 5 + level * 3 + Random.Range(0, 6);
        }
        // % chance of each nameDrop entry; items and jewel-ups only on stages 0..49, ingredients only on 50..55 (as ItemDrop/JewelDrop read them)
        int s = GameManager.stage;
        // This enemy is already marked dead, so killing the last one guarantees an item outside
        // the tutorial. Destroyed objects test false in the lambda and are skipped.
        int[] chance = { s < 50 ? (isBoss || GameManager.Tutorial == 0 && GameManager.Enemy.FindAll(e => e && !e.GetComponent<EnemyController>().isDie).Count == 0 ? 100 : 3) : 0, 8, 8, 3, 3, s < 50 ? 5 : 0, s < 50 ? (isBoss ? 30 : 1) : 0, 4, s < 50 ? 0 : 8 };
        for (int i = 0; i < chance.Length; i++)
        {
            // A chance of 100 always drops the entry, and 0 never does.
            if (Random.Range(0, 100) < chance[i])
            {
                GameObject d = DropOne(nameDrop[i]);
                // The four jewel drops get typeJewel 0..3 in nameDrop order.
                if (i >= 5)
                {
                    d.GetComponent<JewelDrop>().typeJewel = i - 5;
                }
            }
        }
    }

    GameObject DropOne(string nameD)
    {
        return Instantiate(Resources.Load("Drop/" + nameD), transform.position + new Vector3(Random.Range(-0.3f, 0.3f), 0.5f, 0), Quaternion.identity) as GameObject;
    }
}
