using System.Collections.Generic;
using System.Linq;
using MasterConstList;
using UnityEngine;

/// <summary>The tutorial's own foes (see Scenes.cs): the Goblin Tutor of steps 8 and 15 and the
/// Teeny Giant Rat of step 20, which Waves.Tutorial loads by name.</summary>
public static partial class Scenes
{
    static readonly string[] TutorialActions = { "Idle", "Walk", "Attack", "Hit", "Death" };

    static partial void TutorialPrefabs()
    {
        // GoblinTutor takes its stats from the Goblin class and plays its own "GoblinTutor@" clips;
        // its movement walks and idles with the clips named for that class, "Goblin@".
        GameObject tutor = Model("Goblin Tutor", new[] { "Goblin@Idle", "Goblin@Walk" }.Concat(TutorialActions.Select(a => "GoblinTutor@" + a)));
        GoblinTutor goblin = Add<GoblinTutor>(tutor);
        goblin.mobClass = "Goblin";
        goblin.mobType = "Boss";
        Add<GoblinTutorMovement>(tutor);
        Add<AnimationTimer>(tutor);
        StandIn.Prefab(ResourcePaths.GetMobPrefabByName("Goblin Tutor"), tutor);

        // The rat plays the "Rat@" clips; casting Gust at step 20 finds it by its tag.
        GameObject ratObj = Model("Teeny Giant Rat", TutorialActions.Select(a => "Rat@" + a));
        ratObj.tag = "Teeny Giant Rat";
        TeenyGiantRat rat = Add<TeenyGiantRat>(ratObj);
        rat.mobClass = "Rat";
        rat.mobType = "Boss";
        Add<TeenyGiantRatMovement>(ratObj);
        Add<AnimationTimer>(ratObj);
        StandIn.Prefab(ResourcePaths.GetMobPrefabByName("Teeny Giant Rat"), ratObj);
    }
}
