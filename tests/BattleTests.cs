/*
 * Plays battles through scripted taps, joystick pushes and timed waits, then checks the game's
 * static state and the numbers and objects on screen. Fight puts a saved game into a chosen stage,
 * and its helpers find a target, turn the hero and read his health, mana, position and popped
 * damage text from scene objects. Every test opens with Fight.To or Play.Start, and several call
 * Fight.To again partway through to start a second battle. The random seed is set to 7 before each
 * battle, so random rolls follow the same sequence on every run.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A saved game past the tutorial goes into a stage by taps; the heroes' levels give the stats the hub computes.
static class Fight
{
    /// <summary>
    /// Maps one stage number to both the saved progress and the taps that reach it: below 50 a
    /// normal stage, 50 the endless mode, above 50 a tower. For stage 6, key_stage is 6, the taps
    /// pick Map0 and Stage#7, and the screen shows "Stage 1-7". For stage 51, key_stage is (51 -
    /// 50) * 10 = 10 and the taps pick Map0 and its background.
    /// </summary>
    public static void To(int stage, int level = 20, System.Action save = null)
    {
        Play.Start();
        // The seed is set after Play.Start and before anything spawns, so random rolls in the
        // stage repeat between runs.
        Random.InitState(7);
        GameManager.Tutorial = 10;
        // Endless (50) gives 50 % 50 = 0; stage 30 gives 30.
        GameManager.key_stage = stage > 50 ? (stage - 50) * 10 : stage % 50;
        // Both heroes get the same level, which sets the stats the hub computes on entry.
        GameManager.lvBoy = GameManager.lvGirl = level;
        // The callback runs after the defaults above and before Start is tapped, so it can
        // override them (for example Tutorial = 0) and the hub reads its values.
        if (save != null) save();
        Play.Do("tap Menu OnclickStart", "wait 1");
        // Normal stages open map stage / 10 and tap icon stage % 10 + 1. Towers open map stage -
        // 51 and tap its background instead.
        if (stage == 50) Play.Do("tap MapEndless OnclickMapEndLess", "wait 2");
        else Play.Do("tap Map" + (stage > 50 ? stage - 51 : stage / 10) + " OnclickMySeft", "wait 1",
            stage > 50 ? "tap Background OnclickMapAn" : "tap Stage#" + (stage % 10 + 1) + " OnclickMySeft", "wait 1", "tap Battle Onclickbattle", "wait 2");
    }

    /// <summary>
    /// Checks the condition before each half-second wait and stops after at most `most` seconds (40
    /// waits for the default 20). It returns quietly on a timeout, so callers assert the outcome
    /// themselves.
    /// </summary>
    public static void Await(System.Func<bool> done, float most = 20)
    {
        for (float t = 0; t < most && !done(); t += 0.5f) Play.Do("wait 0.5");
    }

    // turn to the nearest enemy (not one standing in the hero) and swing (the art raises the hit), until done
    public static void Swing(System.Func<bool> done, int most = 80)
    {
        // Each round picks a target, faces it if it is behind the hero, then attacks once. The
        // loop ends when `done` holds or after `most` attacks.
        for (int i = 0; i < most && !done(); i++)
        {
            // The `g => g` filter uses Unity's object truth test, so destroyed enemies still in
            // the list are skipped.
            var near = GameManager.Enemy.Where(g => g).OrderBy(g => Mathf.Abs(g.transform.position.x - At.x));
            // Prefers the nearest enemy more than 0.8 units away. If every enemy is closer than
            // that, it falls back to the nearest one.
            GameObject e = near.FirstOrDefault(g => Mathf.Abs(g.transform.position.x - At.x) > 0.8f) ?? near.FirstOrDefault();
            // The comparison reads (enemy left of hero) == isright, so a hero facing right turns
            // for an enemy on his left, and one facing left turns for an enemy on his right.
            if (e != null && e.transform.position.x < At.x == Hero.isright)
            {
                // An enemy closer than 0.7 units first gets a push in the direction the hero
                // already faces, then the push that turns him.
                if (Mathf.Abs(e.transform.position.x - At.x) < 0.7f) Turn(Hero.isright ? "1" : "-1");
                Turn(Hero.isright ? "-1" : "1");
            }
            // The attack animation is forced after the tap, and the half-second wait lets the hit
            // land before the next round.
            Play.Do("tap Player OnclickAttack", "anim Player attack", "wait 0.5");
        }
    }

    /// <summary>
    /// A single push and release, enough to change facing without a long walk.
    /// </summary>
    public static void Turn(string dir) { Play.Do("joy " + dir + " 0", "joy 0 0"); }

    // the stick held right until the hero has gone through the portal (a stun may hold him a while)
    public static void Through()
    {
        // The stick stays held until the NextStage portal object is gone, for up to 10 seconds,
        // then is released.
        Play.Do("joy 1 0");
        Await(() => !Shown("NextStage"), 10);
        Play.Do("joy 0 0");
    }

    public static PlayerController Hero { get { return Play.Find<PlayerController>("Player"); } }
    /// <summary>
    /// Reads the number shown on the health text, so it throws if that text is not an integer.
    /// </summary>
    public static int Hp { get { return int.Parse(Text("textMeshHealth")); } }
    public static int Mana { get { return int.Parse(Text("textMeshMana")); } }
    public static Vector3 At { get { return GameHost.Find("Player").transform.position; } }
    public static string Who { get { return Hero.skeletonAnimationHead.skeletonDataAsset.name; } }
    /// <summary>
    /// Counts only active objects spawned from the named prefab, which Unity names with a "(Clone)"
    /// suffix.
    /// </summary>
    public static int Count(string name) { return Engine.SceneObjects.Count(g => g.activeInHierarchy && g.name == name + "(Clone)"); }
    public static bool Shown(string name) { return GameHost.Find(name) != null; }
    public static string Text(string name) { return Play.Find<tk2dTextMesh>(name).shownText; }
    /// <summary>
    /// True when any active clone of the prefab shows exactly this text, such as one damage number.
    /// </summary>
    public static bool Popped(string name, string text) { return Engine.SceneObjects.Any(g => g.activeInHierarchy && g.name == name + "(Clone)" && g.GetComponent<tk2dTextMesh>().shownText == text); }
}

public class BattleTests
{
    /// <summary>
    /// The guided path: tutorial hand taps lead into stage 0, through one wave and the portal to a
    /// win. The win sets Tutorial to 1 and key_stage to 1 and puts an item with typeOfItem 0 and
    /// typeCha 1 in the bag, with no Next button offered.
    /// </summary>
    [Fact]
    public void GuidedTutorialWalksANewPlayerThroughTheFirstBattleToTheArmor()
    {
        Play.Start();
        Random.InitState(7);
        Play.Do("tap Menu OnclickStart", "wait 1", "tap Tutorial OnclickHandtutorial", "wait 1", "tap Stage#1 OnclickMySeft", "wait 1");
        Play.Do("tap Tutorial OnclickHandtutorial", "wait 2");
        Assert.Equal((0, true), (GameManager.stage, Fight.Shown("UIGamePlay")));
        Fight.Swing(() => Fight.Shown("NextStage"));
        Play.Do("wait 4");
        Fight.Through();
        Fight.Swing(() => Fight.Shown("SystemWin"));
        Assert.Equal((1, 1), (GameManager.Tutorial, GameManager.key_stage));
        Assert.Contains(DataController.ItemBags, i => i.typeOfItem == 0 && i.typeCha == 1);
        Assert.False(Fight.Shown("BtnNext"));

        // Back on the map, two more guided taps reach Tutorial 2, and the newest bag entry is an
        // item with typeOfItem 2 and typeCha 0.
        Play.Do("wait 3", "tap SystemWin OnclickBackMap", "wait 1", "tap Tutorial OnclickHandtutorial", "wait 1", "tap Tutorial OnclickHandtutorial", "wait 1");
        ItemController armor = DataController.ItemBags.Last();
        Assert.Equal((2, 2, 0), (GameManager.Tutorial, armor.typeOfItem, armor.typeCha));
        Play.Do("tap SystemItemRefresh OnclickClose", "wait 1");
        // Three further guided taps move Tutorial to 3 and put that item's ID in the boy's slot 2.
        for (int i = 0; i < 3; i++) Play.Do("tap Tutorial OnclickHandtutorial", "wait 1");
        Assert.Equal((3, armor.ItemID), (GameManager.Tutorial, GameManager.indexItemBoy[2]));
    }

    [Fact]
    public void StartingAStageBuildsItsMapSpawnsItsEnemiesAndArmsTheHeroes()
    {
        // Two of support item 0 and one of support item 2 are seeded. Starting the stage leaves
        // [1, 0, 0], so one of each seeded kind is used up. After that, only iconHp is shown.
        Fight.To(6, 20, () => { GameManager.itemSupport[0] = 2; GameManager.itemSupport[2] = 1; });
        Assert.Equal("Stage 1-7", Fight.Text("textMeshStage"));
        Assert.True(Fight.Shown("Normal-6-0"));
        Assert.Equal((5760, 870), (Fight.Hp, Fight.Mana));
        Assert.Equal(new[] { 1, 0, 0 }, GameManager.itemSupport);
        Assert.Equal((true, false), (Fight.Shown("iconHp"), Fight.Shown("iconDmg")));
        Assert.True(GameManager.isMSGamePlay);
        Play.Do("wait 2");
        // The first three spawned enemies come out in prefab order after a two-second wait.
        Assert.Equal(new[] { "Enemy0(Clone)", "Enemy1(Clone)", "Enemy2(Clone)" }, GameManager.Enemy.Take(3).Select(e => e.name));
    }

    [Fact]
    public void TheJoystickMovesAndStopsTheHeroWhoLandsFromAJumpAndReachesThePlatformWithTwo()
    {
        // The seeded jewel value is in place before entry, so the hub's stats include it.
        Fight.To(0, 20, () => GameManager.IJewelBoy[15] = 332);
        Play.Do("joy 1 0", "wait 1", "joy 0 0");
        float x = Fight.At.x;
        // One second of holding right moves the hero between 1.2 and 2 units. The next assert
        // shows he stays put, to two decimals, once the stick is released.
        Assert.InRange(x, 1.2f, 2f);
        Play.Do("wait 0.5");
        Assert.Equal(x, Fight.At.x, 2);
        Play.Do("tap Player OnclickJump", "wait 1.5");
        // Landing is checked by the tag of the object the hero is parented to.
        Assert.Contains(GameHost.Find("Player").transform.parent.tag, new[] { "Ground", "Platform" });
        Assert.True(Fight.At.y > -2.2f);
        // A second jump tap 0.1 s after the first takes him up onto a platform, above y = -1.
        Play.Do("tap Player OnclickJump", "wait 0.1", "tap Player OnclickJump", "wait 2");
        Assert.Equal("Platform", GameHost.Find("Player").transform.parent.tag);
        Assert.True(Fight.At.y > -1);

        // stunned while walking, he stops on the ground
        Fight.To(0);
        Play.Do("joy 1 0", "wait 2");
        // Sock is called while he walks. He stops where he lands, between 8 and 9 units along.
        Fight.Hero.Sock();
        Play.Do("wait 1.5");
        Assert.InRange(Fight.At.x, 8f, 9f);
    }

    [Fact]
    public void TheGirlsShotsAndTheSwordHitAndAnIcePetFreezes()
    {
        // The callback sets one of support item 0, adds an ice pet (type 4) marked in use, and
        // puts pet 0 in the boy's slot 6, with wearBoy[6] set to level 0.
        Fight.To(6, 20, () =>
        {
            GameManager.itemSupport[0] = 1;
            InfoPet ice = InfoPet.Create(0, 0, 4, 0, 0, 0, 0);
            ice.isUse = 1;
            DataController.PetBags.Add(ice);
            GameManager.indexItemBoy[6] = 0;
            GameManager.wearBoy[6] = 0;
        });
        Play.Do("tap Player OnclickChangePlayer", "wait 2");
        // After one switch, a damage number of 643 pops within eight attacks.
        Fight.Swing(() => Fight.Popped("Blood", "643"), 8);
        Assert.True(Fight.Popped("Blood", "643"));
        Play.Do("tap Player OnclickChangePlayer", "wait 2");
        // After switching back, the hit pops either 518 or twice that, 1036, so both are accepted.
        Fight.Swing(() => Fight.Popped("Blood", "518") || Fight.Popped("Blood", "1036"), 8);
        Assert.True(Fight.Popped("Blood", "518") || Fight.Popped("Blood", "1036"));
        // A frozen enemy is recognised by its skeleton animation's time scale reaching 0, and the
        // ice effect must then be shown.
        Fight.Swing(() => GameManager.Enemy.Any(e => e.GetComponent<EnemyController>().skeletonAnimation.timeScale == 0), 40);
        Assert.True(Fight.Shown("EffIce"));
    }

    [Fact]
    public void SkillsSpendManaCoolDownHitAndLevelUpByUse()
    {
        // Skill 1 starts at level 1 with 19 experience, one short of the 20 shown as "0 / 20" in
        // the shop.
        Fight.To(0, 20, () => { GameManager.levelSkillBoy[1] = 1; GameManager.expLevelSkillBoy[1] = 19; GameManager.levelSkillBoy[5] = 1; });
        Play.Do("wait 1.4", "tap Player OnclickSkill 0", "anim Player attack", "wait 1");
        // One cast of skill 0 spends mana down to 285 and raises levelSkillBoy[1] from 1 to 2,
        // resetting its experience to 0.
        Assert.Equal((285, 2, 0), (Fight.Mana, GameManager.levelSkillBoy[1], GameManager.expLevelSkillBoy[1]));
        Assert.True(GameManager.countEnemy > 0);
        // An immediate second cast and a cast of skill 3 leave mana at 285 and expLevelSkillBoy[5]
        // at 0.
        Play.Do("tap Player OnclickSkill 0", "tap Player OnclickSkill 3");
        Assert.Equal((285, 0), (Fight.Mana, GameManager.expLevelSkillBoy[5]));
    }

    [Fact]
    public void SwitchingHeroesSwapsTheirStatsOnceTheSwapHasLanded()
    {
        Fight.To(0);
        // Two switch taps 0.3 s apart produce only one switch, so the girl is shown with her own
        // mana of 864.
        Play.Do("tap Player OnclickChangePlayer", "wait 0.3", "tap Player OnclickChangePlayer", "wait 2");
        Assert.Equal(("Girl", 864), (Fight.Who, Fight.Mana));
        Play.Do("tap Player OnclickChangePlayer", "wait 2");
        Assert.Equal(("Boy", 435), (Fight.Who, Fight.Mana));

        // the first death comes from a poison tick: the girl still takes over
        Fight.To(0);
        // Health is set to 80 through Build.Set before the poison tick, so the tick causes the
        // first death.
        Build.Set(Fight.Hero, "health", 80f);
        Fight.Hero.Poison();
        Play.Do("wait 3");
        // The girl takes over instead of the battle being lost.
        Assert.Equal(("Girl", false), (Fight.Who, GameManager.isLose));
    }

    [Fact]
    public void PotionsRefillFromTheirPoolsAndAVipDrinksByHimself()
    {
        // Pools of 30 health and 100 mana are seeded. Waiting until health is at most 2840 and
        // until five kills makes sure the hero has health to refill.
        Fight.To(0, 20, () => { GameManager.totalbottleHealth = 30; GameManager.totalbottleMana = 100; GameManager.levelSkillBoy[1] = 1; });
        Fight.Await(() => Fight.Hp <= 2840);
        Fight.Swing(() => GameManager.countEnemy == 5);
        int hp = Fight.Hp;
        Play.Do("tap Player OnclickBuffHealth", "tap Player OnclickBuffHealth");
        // Two health taps add only the 30 left in the pool, and the pool ends at 0.
        Assert.Equal((hp + 30, 0), (Fight.Hp, GameManager.totalbottleHealth));
        Play.Do("tap Player OnclickSkill 0", "wait 1", "tap Player OnclickBuffMana", "tap Player OnclickBuffMana");
        // The skill takes mana from 435 to 285, as in the skill test. Two mana taps add the pool's
        // 100, giving 385 and an empty pool.
        Assert.Equal((385, 0), (Fight.Mana, GameManager.totalbottleMana));

        Fight.To(0, 20, () => { GameManager.isVIP = true; GameManager.percentRecover = 90; GameManager.totalbottleMana = 1000; GameManager.levelSkillBoy[1] = 1; });
        Play.Do("tap Player OnclickSkill 0");
        // With isVIP set, the 150 mana the skill spends is refilled at once from the pool: mana is
        // back at 435 and the pool has gone from 1000 to 850.
        Assert.Equal((435, 850), (Fight.Mana, GameManager.totalbottleMana));
    }

    [Fact]
    public void EnemiesHitThroughDefenceMissADodgerAndTrapsStrikeAnyway()
    {
        // At level 1 a hit pops 29 on the hero with the hit effect, checked once health drops
        // below 600.
        Fight.To(0, 1);
        Fight.Await(() => Fight.Hp < 600);
        Assert.True(Fight.Popped("PlayerBlood", "29") && Fight.Shown("HitEffect"));

        // A tower battle at level 10 with the seeded jewel value shows a Miss, a trap warning and
        // a stun effect in turn, and health ends at 1680.
        Fight.To(51, 10, () => GameManager.IJewelBoy[15] = 332);
        Fight.Await(() => Fight.Shown("Miss"));
        Fight.Await(() => Fight.Shown("WarningTrap"));
        Fight.Await(() => Fight.Shown("EffSock"));
        Assert.Equal(1680, Fight.Hp);
    }

    [Fact]
    public void AKillCountsGivesExpToLevelUpAndDropsCoinsThatComeToTheHero()
    {
        Fight.To(0, 20, () =>
        {
            // Experience is set 10 short of level 20's maximum, so the first kill finishes the
            // level.
            GameManager.Exp = GameManager.maxExp[19] - 10;
            // Pet type 3, equipped in slot 6. By the comment on the JewelUp drop below, it fetches
            // dropped loot.
            DataController.PetBags.Add(InfoPet.Create(0, 0, 3, 0, 0, 1, 1));
            GameManager.indexItemBoy[6] = 0;
        });
        Fight.Swing(() => GameManager.countEnemy > 0);
        int k = GameManager.countEnemy;
        // k kills give 10 * k experience. The first 10 finish level 20 and 10 * k - 10 carry into
        // level 21, which both heroes reach. progressMision[10] counts the k kills.
        Assert.Equal((21, 21, 10 * k - 10, k), (GameManager.lvBoy, GameManager.lvGirl, GameManager.Exp, GameManager.progressMision[10]));
        Assert.Equal("/3000", Fight.Text("textMeshhealthMax"));
        Assert.True(Fight.Shown("Combo"));
        Play.Do("wait 7");
        // After seven seconds the dropped coins have come to the hero, between 5 and 20 per kill,
        // and the coin text matches the total.
        Assert.InRange(GameManager.totalCoin, 5 * k, 20 * k);
        Assert.Equal(GameManager.totalCoin.ToString(), Fight.Text("textMeshCoin"));
        // the auto-loot pet fetches an upgrade stone for the stones, not the gems
        int stones = GameManager.numberJewelUP[0], gems = GameManager.JewelCraft.Sum();
        // The drop is placed at x = 8 in the level. Six seconds later exactly one upgrade stone
        // has been added and the gem counts are unchanged.
        Object.Instantiate(Resources.Load("Drop/JewelUp"), new Vector3(8, -1, 0), Quaternion.identity);
        Play.Do("wait 6");
        Assert.Equal((stones + 1, gems), (GameManager.numberJewelUP[0], GameManager.JewelCraft.Sum()));
    }

    [Fact]
    public void AClearedWaveOpensThePortalTheLastWaveWinsAndASecondDeathLoses()
    {
        // Stage 0's first wave is five kills, after which the portal appears.
        Fight.To(0);
        Fight.Swing(() => Fight.Shown("NextStage"));
        Assert.Equal(5, GameManager.countEnemy);
        Fight.Through();
        Assert.True(Fight.Shown("Normal-0-1"));
        Fight.Swing(() => Fight.Shown("SystemWin"));
        // The second map brings the total to 13 kills. The last wave wins, and key_stage goes from
        // 0 to 1.
        Assert.Equal((13, 1, true), (GameManager.countEnemy, GameManager.key_stage, GameManager.isWin));
        Play.Do("tap SystemWin OnclickNext", "wait 1");
        Assert.Equal("Stage 1-2", Fight.Text("textMeshStage"));

        // Level 1 heroes in stage 30: the boy dies, the girl takes over, and her death shows the
        // lose screen and counts once in progressMision[15].
        Fight.To(30, 1);
        Fight.Await(() => Fight.Who == "Girl");
        Fight.Await(() => Fight.Shown("SystemLose"));
        Assert.Equal((true, 1), (GameManager.isLose, GameManager.progressMision[15]));
        Play.Do("tap SystemLose OnclickReplay", "wait 1");
        // Replay starts again with the boy at full health (600) and the loss cleared.
        Assert.Equal(("Boy", 600, false), (Fight.Who, Fight.Hp, GameManager.isLose));
    }

    [Fact]
    public void PauseStopsTimeTogglesMusicAndGoesOnOrBackToTheHubAndItsMusic()
    {
        Fight.To(0);
        Play.Do("wait 1", "tap UIGamePlay OnclickPause");
        // The enemy's position is taken just after pausing and must be the same after another
        // second, showing time has stopped.
        Vector3 enemy = GameManager.Enemy[0].transform.position;
        Play.Do("wait 1", "tap SystemPause OnclickMusic");
        // Time stops (timeScale 0), the music key drops to 0 with the battle audio muted, and the
        // joystick is hidden while paused.
        Assert.Equal((0f, enemy, 0, false), (Time.timeScale, GameManager.Enemy[0].transform.position, GameManager.key_music, Fight.Shown("Joystick")));
        Assert.True(Play.Find<UIGamePlayController>("UIGamePlay").AudioGamePlay.mute);
        Play.Do("tap SystemPause OnclickMusic", "tap SystemPause OnclickContinue", "wait 0.5");
        Assert.Equal((1f, true, false), (Time.timeScale, Fight.Shown("Joystick"), Fight.Shown("SystemPause")));
        // Going back to the map from pause restores normal time and the menu music, and clears
        // isMSGamePlay.
        Play.Do("tap UIGamePlay OnclickPause", "tap SystemPause OnclickBackmap", "wait 1");
        Assert.NotNull(Play.Find<MenuShopController>("MenuShop"));
        Assert.Equal((1f, false, false), (Time.timeScale, GameManager.isMSGamePlay, AudioController.Instance.BGmusic.mute));
    }

    [Fact]
    public void TowerFloorsGoOnThroughThePortalAndEndlessStartsWithTwoBosses()
    {
        // Tower 51 starts at "Forest - Floor 1" with Enemy15 as its first enemy.
        Fight.To(51);
        Assert.Equal(("Forest - Floor 1", "Enemy15(Clone)"), (Fight.Text("textMeshStage"), GameManager.Enemy[0].name));
        Fight.Swing(() => Fight.Shown("NextStage"));
        Fight.Through();
        // Passing the portal moves to floor 2, recorded in floorEndless[0] and layer. A second
        // later, two Enemy15 clones are present.
        Assert.Equal(("Forest - Floor 2", 2, 2), (Fight.Text("textMeshStage"), GameManager.floorEndless[0], GameManager.layer));
        Play.Do("wait 1");
        Assert.Equal(2, GameManager.Enemy.Count(e => e.name == "Enemy15(Clone)"));

        // Endless at level 99 starts floor 1 with two Enemy18 bosses. After the portal it reads
        // floor 2, but layer is 1 here.
        Fight.To(50, 99);
        Play.Do("wait 1");
        Assert.Equal(("Endless - Floor 1", 2), (Fight.Text("textMeshStage"), GameManager.Enemy.Count(e => e.name == "Enemy18(Clone)")));
        Fight.Swing(() => Fight.Shown("NextStage"));
        Fight.Through();
        Assert.Equal(("Endless - Floor 2", 1), (Fight.Text("textMeshStage"), GameManager.layer));
        // the last floor's two bosses win
        Build.Set(Play.Find<UIGamePlayController>("UIGamePlay"), "countStage", 99);
        Fight.Swing(() => Fight.Shown("Complete"));
        Play.Do("wait 5");
        Assert.Equal((true, 0), (Fight.Shown("SystemWin"), GameManager.key_stage));

        // a saved tower at floor 100: clearing it wins and starts the tower again
        Fight.To(51, 99, () => { GameManager.floorEndless[0] = 100; GameManager.IJewelBoy[10] = 2000; });
        Fight.Swing(() => Fight.Shown("Complete"));
        Assert.Equal((true, 1), (Fight.Shown("Complete"), GameManager.floorEndless[0]));
    }

    [Fact]
    public void TheMapSkillHitsAndStunsEveryEnemyForAVipOnlyThenCoolsDown()
    {
        Fight.To(0);
        // Without VIP the map skill only shows a notice and hits nothing.
        Play.Do("wait 2", "tap SkillMap UseSkill");
        Assert.Equal((true, 0), (Fight.Shown("Notifice"), Fight.Count("Blood")));
        Fight.To(0, 20, () => GameManager.isVIP = true);
        Play.Do("wait 2");
        int n = GameManager.Enemy.Count;
        // The enemy count is taken before the skill so each enemy can be matched to one damage
        // number and one stun effect.
        Assert.InRange(n, 1, 8);
        Play.Do("tap SkillMap UseSkill");
        Assert.Equal((n, n), (Fight.Count("Blood"), Fight.Count("EffSock")));
        // An immediate second use is refused, so the button cannot be tapped while the skill cools
        // down.
        Assert.Contains("can't be tapped", Play.Do("tap SkillMap UseSkill"));
    }

    [Fact]
    public void ZoomTogglesTheCamerasOnceWhileTheyMove()
    {
        Fight.To(0);
        tk2dCamera[] cams = Play.Find<UIGamePlayController>("UIGamePlay").tk2Camera;
        // The two cameras start at zoom 1.1 and 1.3.
        Assert.Equal((1.1f, 1.3f), (cams[0].ZoomFactor, cams[1].ZoomFactor));
        // Two quick taps count as one toggle, giving 0.8 and 1. A later single tap restores 1.1
        // and 1.3.
        Play.Do("tap UIGamePlay OnclickZoom", "tap UIGamePlay OnclickZoom", "wait 0.6");
        Assert.Equal((true, 0.8f, 1f), (GameManager.isZoom, cams[0].ZoomFactor, cams[1].ZoomFactor));
        Play.Do("tap UIGamePlay OnclickZoom", "wait 0.6");
        Assert.Equal((false, 1.1f, 1.3f), (GameManager.isZoom, cams[0].ZoomFactor, cams[1].ZoomFactor));
    }

    [Fact]
    public void TheFirstBattleShowsItsTutorialThenLetsTheWavesStart()
    {
        // With Tutorial 0 the battle opens its in-play tutorial. The joystick and Pause are
        // hidden, so the taps on them are refused.
        Fight.To(0, 1, () => GameManager.Tutorial = 0);
        Assert.Equal((true, true, false, false), (Fight.Shown("TutoGamePlay"), Fight.Shown("_handTutDialog"), Fight.Shown("Joystick"), Fight.Shown("Pause")));
        Assert.Contains("not shown", Play.Do("tap UIGamePlay OnclickPause", "tap Player OnclickAttack"));
        Assert.Null(GameHost.Find("SystemPause"));
        Play.Do("wait 4");
        // Four seconds later the tutorial is gone and the joystick is shown, but no enemies have
        // spawned yet. They appear within 2.5 more seconds.
        Assert.Equal((false, true, 0), (Fight.Shown("TutoGamePlay"), Fight.Shown("Joystick"), GameManager.Enemy.Count));
        Play.Do("wait 2.5");
        Assert.NotEmpty(GameManager.Enemy);
    }
}
