using System.Linq;
using MasterConstList;
using UnityEngine;

/// <summary>The bosses of every tenth level (Waves.SetupBossWave), under the path Waves loads and
/// the one the bestiary viewer loads; the minions they call out or recruit, their shots and
/// effects (see Scenes.cs).</summary>
public static partial class Scenes
{
    static partial void BossPrefabs()
    {
        // The Slemors are only called out by Speedy, so they are not in the mob list MobPrefab reads.
        foreach (string slemor in new[] { "Green Slemor", "Red Slemor", "Purple Slemor", "Teal Slemor" }) MobPrefab(slemor);
        // The shots of the ranged bosses, in BossRangedAttack's element order.
        GameObject[] shots = new[] { "Void", "Fire", "Air", "Earth", "Water" }.Select(BossShot).ToArray();

        GameObject dorc = Boss("Super D'orc", "SuperDorc", "Dorc", 3f, 0f, "Laugh", "Charge");
        // The spelling PauseBossScript matches (BossHealth takes both).
        dorc.GetComponent<PauseBossScript>().bossName = "Super Dorc";
        Add<SuperDorc>(dorc).clips = Clips("Super D'orc", "Death", "Laugh1", "Laugh2", "Laugh3", "Taunt1", "Taunt2");

        GameObject minion = Boss("Master Void Minion", "MasterVoidMinion", "Void", 3f);
        Walker(minion, true);
        MasterVoidMinion mvm = Add<MasterVoidMinion>(minion);
        mvm.clip = Clips("Master Void Minion", "Death")[0];
        mvm.atkPE = BossEffect("PE_MasterVoidMinionAttack");

        GameObject turtoom = Boss("Angry Turtoom", "Turtoom", "Turtoom", 3f);
        Walker(turtoom, false);
        Add<AngryTurtoom>(turtoom).clip = Clips("Angry Turtoom", "Death")[0];

        GameObject wizard = Boss("Goblin Wizard", "GoblinTutor", "Goblin", 2f, 0.5f);
        BossRangedAttack wand = Ranged(wizard, "Goblin Wizard", shots);
        wand.projAttachPoint = Obj("ProjectileAttachPoint", wizard);
        wand.projAttachPoint.transform.localPosition = new Vector3(0f, 1.5f, 0f);
        GoblinWizard gw = Add<GoblinWizard>(wizard);
        gw.clip = Clips("Goblin Wizard", "Death", "Attack");
        gw.teleportPE = BossEffect("PE_GoblinWizardTeleport");

        GameObject obliterator = Boss("The Obliterator", "TheObliterator", "Dorc", 3f, 6f);
        Ranged(obliterator, "The Obliterator", shots);
        TheObliterator tor = Add<TheObliterator>(obliterator);
        tor.clip = Clips("The Obliterator", "Death")[0];
        tor.deathPE = BossEffect(ResourcePaths.GetBossMobPrefab("Obliterator Death"));

        GameObject speedy = Boss("Speedy", "Speedy", "Slemor", 3f);
        Walker(speedy, true);
        Add<Speedy>(speedy).clip = Clips("Speedy", "Death")[0];

        GameObject thargor = Boss("Thargor", "Thargor", null, 3f, 1f);
        Add<BossSpecialMovement>(thargor).shadow = thargor.transform.Find("Prefab_ShadowPlane").gameObject;
        Add<BossMeleeAttack>(thargor);
        Thargor th = Add<Thargor>(thargor);
        th.clip = Clips("Thargor", "Death")[0];
        th.shieldMinionPrefab = ShieldGoblin();

        GameObject obliterati = Boss("The Obliterati", "TheObliterator", "Void", 3f, 6f);
        obliterati.GetComponent<BossHealth>().voidHealPE = BossEffect("PE_VoidHeal");
        Ranged(obliterati, "The Obliterati", shots);
        TheObliterati ti = Add<TheObliterati>(obliterati);
        ti.clip = Clips("The Obliterati", "Death")[0];
        ti.deathPE = tor.deathPE;

        GameObject murgie = Boss("Murgie", "Murgie", "Turtoom", 3f);
        Walker(murgie, false);
        Add<Murgie>(murgie).clip = Clips("Murgie", "Death")[0];

        // Registered once built, as a prefab takes no more parts.
        GameObject[] bosses = { dorc, minion, turtoom, wizard, obliterator, speedy, thargor, obliterati, murgie };
        for (int i = 0; i < bosses.Length; i++)
        {
            string name = MobNameConstants.All_Mob_Names[MobNameConstants.firstRealBossIndex + i];
            StandIn.Prefab(ResourcePaths.GetBossMobPrefab(name), bosses[i]);
            StandIn.Prefab(ResourcePaths.GetMobPrefabByName(name), bosses[i]);
        }
    }

    /// <summary>A boss named for its prefab and tagged Boss: its body (see Body), a trigger box,
    /// PauseBossScript naming it, BossHealth, AnimationTimer and, on all but Thargor, BossCallout
    /// calling out minions of its class.</summary>
    static GameObject Boss(string name, string prefix, string minionClass, float size, float attack = 0f, params string[] clips)
    {
        string path = ResourcePaths.GetBossMobPrefab(name);
        GameObject go = Obj(path.Substring(path.LastIndexOf('/') + 1), null, "Boss");
        Body(go, prefix, size, attack, clips);
        go.GetComponent<BoxCollider>().isTrigger = true;
        Add<PauseBossScript>(go).bossName = name;
        Add<BossHealth>(go);
        Add<AnimationTimer>(go).IsABoss = true;
        if (minionClass != null) Add<BossCallout>(go).bossClass = minionClass;
        return go;
    }

    /// <summary>A mesh of the given size, a box around it standing on its feet, a shadow plane and
    /// the clips "prefix@Idle/Walk/Attack/Hit/Death" and its own: idle and walk loop; the attack
    /// loops unless given a length, as for the bosses that queue their idle clip after it.</summary>
    static void Body(GameObject go, string prefix, float size, float attack, params string[] clips)
    {
        Mesh mesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.one * size } };
        mesh.RecalculateBounds();
        Add<MeshFilter>(go).mesh = mesh;
        BoxCollider body = Add<BoxCollider>(go);
        body.center = new Vector3(0f, size / 2f, 0f);
        body.size = new Vector3(size, size, 1f);
        Animation anim = Add<Animation>(go);
        foreach (string clip in new[] { "Idle", "Walk", "Attack", "Hit", "Death" }.Concat(clips))
        {
            bool loops = clip == "Idle" || clip == "Walk" || (clip == "Attack" && attack == 0f);
            anim.AddClip(new AnimationClip { wrapMode = loops ? WrapMode.Loop : WrapMode.Once, length = clip == "Attack" && !loops ? attack : 1f }, prefix + "@" + clip);
        }
        Add<MeshRenderer>(Obj("Prefab_ShadowPlane", go));
    }

    /// <summary>A walking boss: BossLinearMovement and BossMeleeAttack, and BossCommunications
    /// when mobs slip past it.</summary>
    static void Walker(GameObject boss, bool letsMobsPass)
    {
        Add<BossLinearMovement>(boss);
        Add<BossMeleeAttack>(boss);
        if (letsMobsPass) Add<BossCommunications>(boss);
    }

    static BossRangedAttack Ranged(GameObject boss, string name, GameObject[] shots)
    {
        BossRangedAttack ranged = Add<BossRangedAttack>(boss);
        ranged.bossName = name;
        ranged.Projectiles = shots;
        return ranged;
    }

    /// <summary>A boss's magic shot: BossProjectile of its element, tagged BProjectile, a small trigger.</summary>
    static GameObject BossShot(string element)
    {
        GameObject go = Obj("Prefab_BossProjectile_" + element, null, "BProjectile");
        BoxCollider box = Add<BoxCollider>(go);
        box.isTrigger = true;
        box.size = new Vector3(0.5f, 0.5f, 1f);
        Add<MeshRenderer>(go);
        Add<Animation>(go);
        Add<BossProjectile>(go).element = element;
        return StandIn.Prefab(go.name, go);
    }

    /// <summary>The goblin with a shield that Thargor recruits in squads of five.</summary>
    static GameObject ShieldGoblin()
    {
        GameObject go = Obj("Prefab_Enemy_ShieldMinion");
        Body(go, "Goblin", 1f, 0f);
        Add<AnimationTimer>(go);
        Add<ShieldMinion>(go).shadow = go.transform.Find("Prefab_ShadowPlane").gameObject;
        return StandIn.Prefab(go.name, go);
    }

    /// <summary>A blank effect, gone after a second.</summary>
    static GameObject BossEffect(string path)
    {
        Effect(path, true);
        return (GameObject)Resources.Load(path);
    }

    static AudioClip[] Clips(string boss, params string[] names)
    {
        return names.Select(n => new AudioClip { name = boss + " " + n, length = 2f }).ToArray();
    }
}
