/*
 * Turns game-facing names and numbers into asset path strings, mostly of the form folder/asset
 * with no file extension, which is the form GetStoryScroll passes to Resources.Load. Every member
 * is static, so there is no shared state and no order of calls to follow. Most lookups are exact,
 * case-sensitive switch tables that return a fixed string, or empty, null or a marker string when
 * nothing matches. The mob lookups and GetWallTextures assemble paths from pieces. GetStoryScroll
 * loads the asset to check that it exists before returning its name.
 */
using UnityEngine;

namespace MasterConstList
{
    /// <summary>
    /// Holds no instance data: the fields are public static and not readonly, so any code may
    /// reassign them, and each method works only from its arguments.
    /// </summary>
    public class ResourcePaths
    {
        /***********************************************
         * Gold related code
         ***********************************************/

        public static string GoldIcon = "f_SpellbookGearPage/goldIcon";
        /// <summary>
        /// Shares the f_CollectionPE folder with the collection effects that GetRunePrefabByName
        /// returns for coins, chests, gems and health.
        /// </summary>
        public static string GoldCollectionPE = "f_CollectionPE/PE_GoldCollection";
        /// <summary>
        /// Sits in f_GoldPrefabs, the same folder GetGoldPrefabByType draws its gold pile and chest
        /// prefabs from.
        /// </summary>
        public static string ScrollPrefab = "f_GoldPrefabs/Prefab_Scroll";
        /// <summary>
        /// The scroll pickup counterpart of GoldCollectionPE, kept in the same f_CollectionPE
        /// folder.
        /// </summary>
        public static string ScrollCollectionPE = "f_CollectionPE/PE_ScrollCollection";

        /***********************************************
        * Spellbook Textures related code
        ***********************************************/

        public static string GetToolbarTexturesByName(string name)
        {
            // Only the exact key "Cooldown Mat" matches, and it yields a bare name with no folder,
            // unlike the other paths in this class. Any other text, including null, reaches the
            // default, because a C# string switch on null matches no case label.
            switch(name)
            {
                case "Cooldown Mat":
                    return "CooldownMat";
                default:
                    break;
            }
            // An unknown toolbar name gives an empty string rather than null, so callers must test
            // for empty to detect a miss.
            return string.Empty;
        }

        /// <summary>
        /// Points into the f_BeastPortraitArt folder, whereas GetCardByMobName returns card names
        /// with no folder at all.
        /// </summary>
        public static string UnknownCard = "f_BeastPortraitArt/BeastiaryCardUnknown";

        /***********************************************
        * AudioSource code
        ***********************************************/

        public static string GetSFXByEffect(string effect)
        {
            // Maps an event label to a sound name. Some results are bare clip names such as
            // "scroll", while the last four carry an f_SpellGearSFX folder prefix, so the shape of
            // the result depends on the key. Matching is exact, and an unlisted or null effect
            // falls through to an empty string.
            switch(effect)
            {
                // Two labels stack on one return, so "Amplifier Used" and "Amplify" both yield
                // "amplify".
                case "Amplifier Used":
                case "Amplify":
                    return "amplify";
                case "Gold Pile Collection":
                    return "gold_coin_pickup";
                case "Scroll Collection":
                    return "scroll";
                case "Rune Drag":
                    return "rune_drag";
                case "Rune Drag Fail":
                    return "rune_drag_fail";
                case "Rune Click":
                    return "rune-click";
                case "Dorc Death":
                    return "death_dorc";
                case "Goblin Death":
                    return "death_goblin";
                case "Rat Death":
                    return "death_rat";
                case "Void Death":
                    return "death_void";
                case "Turtoom Death":
                    return "death_tortum";
                case "Missile Fired":
                    return "magic_bolt";
                case "Damage Wall":
                    return "wall_assault";
                // From here on each result includes a folder, for example "Firestorm" gives
                // "f_SpellGearSFX/spell_fire_firestorm" rather than a bare clip name.
                case "Grenado":
                    return "f_SpellGearSFX/gear_grenado";
                case "Firestorm":
                    return "f_SpellGearSFX/spell_fire_firestorm";
                case "Ignite":
                    return "f_SpellGearSFX/spell_fire_ignite";
                // The same key "Inferno" means a sound here, while in GetRunePrefabByName it
                // returns the f_RunePE/PE_Inferno effect, so each table has its own key space.
                case "Inferno":
                    return "f_SpellGearSFX/spell_fire_burn";
                default:
                break;
            }
            // Reached only through the default branch, because every listed case returns directly.
            return string.Empty;
        }

        /***********************************************
         * Beastiary related code
         ***********************************************/

        public static string GetCardByMobName(string name)
        {
            // Builds no string. Each mob name maps to a fixed card name with no folder, mostly the
            // name with spaces and apostrophes removed plus "Card", for example "Young D'orc"
            // gives "YoungDorcCard". Names missing from the list, such as the Slemor names that
            // GetMobPrefabByName knows, end in an empty string.
            switch (name)
            {
                case "Goblin Tween":
                    return "GoblinTweenCard";
                case "Goblin Peon":
                    return "GoblinPeonCard";
                case "Goblin Snotler":
                    return "GoblinSnotlerCard";
                case "Goblin":
                    return "GoblinCard";
                case "Goblin Grunt":
                    return "GoblinGruntCard";
                case "Goblin Fighter":
                    return "GoblinFighterCard";
                case "Goblin Warrior":
                    return "GoblinWarriorCard";
                case "Goblin Queen":
                    return "GoblinQueenCard";
                case "Goblin King":
                    return "GoblinKingCard";
                case "Small Big Rat":
                    return "SmallBigRatCard";
                case "Big Rat":
                    return "BigRatCard";
                case "Bigger Rat":
                    return "BiggerRatCard";
                case "Really Big Rat":
                    return "ReallyBigRatCard";
                case "Small Giant Rat":
                    return "SmallGiantRatCard";
                case "Giant Rat":
                    return "GiantRatCard";
                case "Rabid Giant Rat":
                    return "RabidGiantRatCard";
                case "Big Giant Rat":
                    return "BigGiantRatCard";
                case "Really Big Giant Rat":
                    return "ReallyBigGiantRatCard";
                case "Monstrous Rat":
                    return "MonstrousRatCard";
                case "Young D'orc":
                    return "YoungDorcCard";
                case "D'orc Serf":
                    return "DorcSerfCard";
                case "Country D'orc":
                    return "CountryDorcCard";
                case "City D'orc":
                    return "CityDorcCard";
                case "D'orc":
                    return "DorcCard";
                case "Working D'orc":
                    return "WorkingDorcCard";
                case "D'orc Manager":
                    return "DorcManagerCard";
                case "Snazzy D'orc":
                    return "SnazzyDorcCard";
                case "D'orc Elite":
                    return "DorcEliteCard";
                // Here the lowercase "of" becomes "Of", giving "DukeOfDorcsCard", so the card
                // names cannot be rebuilt by only removing spaces and apostrophes.
                case "Duke of D'orcs":
                    return "DukeOfDorcsCard";
                case "Baby Turtoom":
                    return "BabyTurtoomCard";
                case "Bland Turtoom":
                    return "BlandTurtoomCard";
                case "Spiffy Turtoom":
                    return "SpiffyTurtoomCard";
                case "Shiny Turtoom":
                    return "ShinyTurtoomCard";
                case "Medium Turtoom":
                    return "MediumTurtoomCard";
                case "Casual Turtoom":
                    return "CasualTurtoomCard";
                case "Husky Turtoom":
                    return "HuskyTurtoomCard";
                case "Bright Turtoom":
                    return "BrightTurtoomCard";
                case "Splashy Turtoom":
                    return "SplashyTurtoomCard";
                case "Camo Turtoom":
                    return "CamoTurtoomCard";
                case "Void Minion":
                    return "VoidMinionCard";
                case "Void Obliterator":
                    return "VoidObliteratorCard";
                case "Spinashrew":
                    return "SpinashrewCard";
                case "Rabid Spinashrew":
                    return "RabidSpinashrewCard";
                case "Shrewmungous":
                    return "ShrewmungousCard";
                case "Fungus Muckbeast":
                    return "FungusMuckbeastCard";
                case "Bog Muckbeast":
                    return "BogMuckbeastCard";
                case "Peat Muckbeast":
                    return "PeatMuckbeastCard";
                case "Slimy Muckbeast":
                    return "SlimyMuckbeastCard";
                case "Gargauntupine":
                    return "GargauntupineCard";
                case "Rabid Gargauntupine":
                    return "RabidGargauntupineCard";
                case "Massive Gargauntupine":
                    return "MassiveGargauntupineCard";
                case "Bitty Bat":
                    return "BittyBatCard";
                case "Bigger Bat":
                    return "BiggerBatCard";
                case "Biggum Bat":
                    return "BiggumBatCard";
                case "Biggumer Bat":
                    return "BiggumerBatCard";
                case "Biggumest Bat":
                    return "BiggumestBatCard";
                case "Bitty Dragonet":
                    return "BittyDragonetCard";
                case "Bigger Dragonet":
                    return "BiggerDragonetCard";
                case "Biggum Dragonet":
                    return "BiggumDragonetCard";
                case "Biggumer Dragonet":
                    return "BiggumerDragonetCard";
                case "Biggumest Dragonet":
                    return "BiggumestDragonetCard";
                // The boss names that GetBossMobPrefab and GetMobPrefabByName handle also have
                // cards here, so a boss name yields a card in the same way as a regular mob.
                case "Goblin Tutor":
                    return "GoblinTutorCard";
                case "Teeny Giant Rat":
                    return "TeenyGiantRatCard";
                case "Super D'orc":
                    return "SuperDorcCard";
                case "Master Void Minion":
                    return "MasterVoidMinionCard";
                case "Angry Turtoom":
                    return "AngryTurtoomCard";
                case "Speedy":
                    return "SpeedyCard";
                case "Goblin Wizard":
                    return "GoblinWizardCard";
                case "The Obliterator":
                    return "TheObliteratorCard";
                case "Thargor":
                    return "ThargorCard";
                case "The Obliterati":
                    return "TheObliteratiCard";
                case "Murgie":
                    return "MurgieCard";
                default:
                    break;
            }
            // An unknown, empty or null mob name gives an empty string, not null.
            return string.Empty;
        }

        /***********************************************
         * Game Object related code
         ***********************************************/

        public static string GetGearPrefabByName(string name)
        {
            // Covers both placeable gear prefabs under f_GearPrefabs and particle effects under
            // f_GearPE. Keys ending in " PE" select the effect folder. Unknown names give an empty
            // string.
            switch (name)
            {
                // "Blockade" and "Barrier" resolve to the same Prefab_Gear_Blockade asset, so both
                // names spawn one prefab.
                case "Blockade":
                    return "f_GearPrefabs/Prefab_Gear_Blockade";
                case "Barrier":
                    return "f_GearPrefabs/Prefab_Gear_Blockade";
                case "Attack Dummy":
                    return "f_GearPrefabs/Prefab_Gear_TargetDummy";
                case "Amplifier":
                    return "f_GearPrefabs/Prefab_Gear_Amplifier";
                case "Grease":
                    return "f_GearPrefabs/Prefab_Gear_Grease";
                // The exact key includes the " PE" suffix. Passing "Web" alone matches nothing and
                // returns empty.
                case "Web PE":
                    return "f_GearPE/PE_Web";
                case "Fishing Net PE":
                    return "f_GearPE/PE_FishingNet";
                case "Frost Wand PE":
                    return "f_GearPE/PE_FrostWand";
                case "Frost Wand Burst PE":
                    return "f_GearPE/PE_FrostWandBurst";
                case "Sword PE":
                    return "f_GearPE/PE_Sword";
                case "Bone Sword PE":
                    return "f_GearPE/PE_BoneSword";
                case "Silver Sword PE":
                    return "f_GearPE/PE_SilverSword";
                default:
                    break;
            }
            return string.Empty;
        }

        public static string GetRunePrefabByName(string name)
        {
            // Mixes three kinds of asset: the rune pieces in f_RunePrefabs, the rune and spell
            // effects in f_RunePE, and the pickup, destruction and explosion effects in
            // f_CollectionPE. A lookup needs the exact label, including spaces and hyphens. An
            // unknown label gives an empty string.
            switch (name)
            {
                case "Water":
                    return "f_RunePrefabs/Prefab_Rune_Water";
                case "Fire":
                    return "f_RunePrefabs/Prefab_Rune_Fire";
                case "Earth":
                    return "f_RunePrefabs/Prefab_Rune_Earth";
                case "Air":
                    return "f_RunePrefabs/Prefab_Rune_Air";
                case "Void":
                    return "f_RunePrefabs/Prefab_Rune_Void";
                case "Coin":
                    return "f_RunePrefabs/Prefab_Rune_Coin";
                case "Gem":
                    return "f_RunePrefabs/Prefab_Rune_Gem";
                case "Health":
                    return "f_RunePrefabs/Prefab_Rune_Health";
                // The key is written without a space, "TreasureChest", while the asset name is
                // shortened to Prefab_Rune_Chest.
                case "TreasureChest":
                    return "f_RunePrefabs/Prefab_Rune_Chest";
                case "Bomb":
                    return "f_RunePrefabs/Prefab_Rune_Bomb";
                // From this case on the results are effects rather than rune pieces, so the
                // returned path is for a particle effect even though the method name speaks of
                // rune prefabs.
                case "Rune Destruction":
                    return "f_RunePE/PE_RuneDestruction";
                case "Rune Selection":
                    return "f_RunePE/PE_GoldRing_MouseOver";
                case "Rune Selection Air":
                    return "f_RunePE/PE_RuneSelected_Air";
                case "Rune Selection Water":
                    return "f_RunePE/PE_RuneSelected_Water";
                case "Rune Selection Fire":
                    return "f_RunePE/PE_RuneSelected_Fire";
                case "Rune Selection Earth":
                    return "f_RunePE/PE_RuneSelected_Earth";
                case "Rune Selection Void":
                    return "f_RunePE/PE_RuneSelected_Void";
                case "Coin Collection":
                    return "f_CollectionPE/PE_CoinCollection";
                case "Chest Collection":
                    return "f_CollectionPE/PE_ChestCollection";
                case "Gem Collection":
                    return "f_CollectionPE/PE_GemCollection";
                case "Health Collection":
                    return "f_CollectionPE/PE_HealthCollection";
                case "Bomb Explosion":
                    return "f_CollectionPE/PE_BombExplosion";
                case "Bomb Full Grid Explosion":
                    return "f_CollectionPE/PE_FullGridBombExplosion";
                // The match effects are keyed by the match length. Length 5 splits into Gem and
                // Health variants, while 4, 6 and 7 each have a single effect.
                case "Match 4":
                    return "f_RunePE/PE_Match4";
                case "Match 5 Gem":
                    return "f_RunePE/PE_Match5_Gem";
                case "Match 5 Health":
                    return "f_RunePE/PE_Match5_Health";
                case "Match 6":
                    return "f_RunePE/PE_Match6";
                case "Match 7":
                    return "f_RunePE/PE_Match7";
                case "Air Destruction":
                    return "f_CollectionPE/PE_DestroyAir";
                case "Fire Destruction":
                    return "f_CollectionPE/PE_DestroyFire";
                case "Water Destruction":
                    return "f_CollectionPE/PE_DestroyWater";
                case "Earth Destruction":
                    return "f_CollectionPE/PE_DestroyEarth";
                case "Geyser":
                    return "f_RunePE/PE_Geyser";
                case "Healing Rain":
                    return "f_RunePE/PE_HealingRain";
                case "Inferno":
                    return "f_RunePE/PE_Inferno";
                case "Burn":
                    return "f_RunePE/PE_Burn";
                case "Sandblast":
                    return "f_RunePE/PE_Sandblast";
                case "Whirlwind":
                    return "f_RunePE/PE_Whirlwind";
                case "Tsunami":
                    return "f_RunePE/PE_Tsunami";
                // The "- Full" keys, written with a space on both sides of the hyphen, select a
                // separate field-wide effect, for example "Tsunami - Full" gives PE_Puddle rather
                // than PE_Tsunami.
                case "Tsunami - Full":
                    return "f_RunePE/PE_Puddle";
                case "Hurricane":
                    return "f_RunePE/PE_Hurricane";
                case "Hurricane - Full":
                    return "f_RunePE/PE_HurricaneFieldRain";
                case "Firestorm":
                    return "f_RunePE/PE_Firestorm";
                case "Firestorm Explosion":
                    return "f_RunePE/PE_FirestormExplosion";
                case "Firestorm - Full":
                    return "f_RunePE/PE_FieldFire";
                case "Earthquake":
                    return "f_RunePE/PE_Earthquake";
                case "Earthquake - Full":
                    return "f_RunePE/PE_Crack";
                case "Bury":
                    return "f_RunePE/PE_Bury";
                case "Gale":
                    return "f_RunePE/PE_Gale";
                default:
                    break;
            }
            return string.Empty;
        }

        public static string GetMissilePrefabByName(string name)
        {
            // The bare element names, "Water", "Fire" and so on, overlap with GetRunePrefabByName
            // but return missile prefabs here. Adding " PE" selects the matching projectile effect
            // instead. Unknown names give an empty string.
            switch (name)
            {
                case "Water":
                    return "f_Magic Missiles/Prefab_MagicMissle_Water";
                case "Fire":
                    return "f_Magic Missiles/Prefab_MagicMissle_Fire";
                case "Earth":
                    return "f_Magic Missiles/Prefab_MagicMissle_Earth";
                case "Air":
                    return "f_Magic Missiles/Prefab_MagicMissle_Air";
                case "Void":
                    // The Void path spells the word differently from the four element paths above
                    // it. Each string has to match its asset name character for character.
                    return "f_Magic Missiles/Prefab_MagicMissile_Void";
                // "Missile Hit" is the only effect here that does not belong to one element.
                case "Missile Hit":
                    return "f_ProjectilePE/PE_MissileHit";
                case "Air PE":
                    return "f_ProjectilePE/PE_Missile_Air";
                case "Earth PE":
                    return "f_ProjectilePE/PE_Missile_Earth";
                case "Fire PE":
                    return "f_ProjectilePE/PE_Missile_Fire";
                case "Void PE":
                    return "f_ProjectilePE/PE_Missile_Void";
                case "Water PE":
                    return "f_ProjectilePE/PE_Missile_Water";
                default:
                    break;
            }
            return string.Empty;
        }

        public static string GetMobPrefabByClassAndName(string Class, string Name)
        {
            // Builds the path in three pieces: this root, then a class folder with
            // "Prefab_Enemy_", then a suffix chosen by Name. For example, Class "Dorc" and Name
            // "Young D'orc" give "f_MobPrefabs/Dorc/Prefab_Enemy_Young_Dorc".
            string path = "f_MobPrefabs/";
            // The keys are Goblin, Rat, Dorc, Turtoom, Void, Flying, Beast and Slemor. Any other
            // class, including null, skips the switch and returns an empty string.
            switch (Class)
            {
                //Goblins
                case "Goblin":
                    // Goblin suffixes keep an underscore, for example Goblin_King, unlike the Rat
                    // and Turtoom suffixes, which run the words together.
                    path += "Goblin/Prefab_Enemy_";
                    // When the class matches but Name does not, the inner default leaves the
                    // suffix off. The method then returns the partial prefix
                    // "f_MobPrefabs/Goblin/Prefab_Enemy_" rather than an empty string.
                    switch (Name)
                    {
                        case "Goblin":
                            path += "Goblin";
                            break;
                        case "Goblin Fighter":
                            path += "Goblin_Fighter";
                            break;
                        case "Goblin Grunt":
                            path += "Goblin_Grunt";
                            break;
                        case "Goblin King":
                            path += "Goblin_King";
                            break;
                        case "Goblin Peon":
                            path += "Goblin_Peon";
                            break;
                        case "Goblin Queen":
                            path += "Goblin_Queen";
                            break;
                        case "Goblin Snotler":
                            path += "Goblin_Snotler";
                            break;
                        case "Goblin Tween":
                            path += "Goblin_Tween";
                            break;
                        case "Goblin Warrior":
                            path += "Goblin_Warrior";
                            break;
                        // Every inner switch in this method has this same fall-through, so an
                        // unknown Name in any known class except Void yields its folder prefix.
                        default:
                            break;
                    }
                    return path;
                //Rats
                case "Rat":
                    path += "Rat/Prefab_Enemy_";
                    switch (Name)
                    {
                        case "Bigger Rat":
                            path += "BiggerRat";
                            break;
                        case "Big Giant Rat":
                            path += "BigGiantRat";
                            break;
                        case "Big Rat":
                            path += "BigRat";
                            break;
                        case "Giant Rat":
                            path += "GiantRat";
                            break;
                        case "Monstrous Rat":
                            path += "MonstrousRat";
                            break;
                        case "Rabid Giant Rat":
                            path += "RabidGiantRat";
                            break;
                        case "Really Big Giant Rat":
                            path += "ReallyBigGiantRat";
                            break;
                        case "Really Big Rat":
                            path += "ReallyBigRat";
                            break;
                        case "Small Big Rat":
                            path += "SmallBigRat";
                            break;
                        case "Small Giant Rat":
                            path += "SmallGiantRat";
                            break;
                        default:
                            break;
                    }
                    return path;
                //Dorcs
                case "Dorc":
                    path += "Dorc/Prefab_Enemy_";
                    switch (Name)
                    {
                        case "City D'orc":
                            path += "CityDorc";
                            break;
                        case "Country D'orc":
                            path += "CountryDorc";
                            break;
                        case "D'orc":
                            path += "Dorc";
                            break;
                        case "D'orc Elite":
                            path += "DorcElite";
                            break;
                        case "D'orc Manager":
                            path += "DorcManager";
                            break;
                        case "D'orc Serf":
                            path += "DorcSerf";
                            break;
                        case "Duke of D'orcs":
                            path += "DukeOfDorcs";
                            break;
                        case "Snazzy D'orc":
                            path += "SnazzyDorc";
                            break;
                        case "Working D'orc":
                            path += "WorkingDorc";
                            break;
                        case "Young D'orc":
                            path += "Young_Dorc";
                            break;
                        default:
                            break;
                    }
                    return path;
                //Turtooms
                case "Turtoom":
                    path += "Turtoom/Prefab_Enemy_";
                    switch (Name)
                    {
                        case "Baby Turtoom":
                            path += "BabyTurtoom";
                            break;
                        case "Bland Turtoom":
                            path += "BlandTurtoom";
                            break;
                        case "Bright Turtoom":
                            path += "BrightTurtoom";
                            break;
                        case "Camo Turtoom":
                            path += "CamoTurtoom";
                            break;
                        case "Casual Turtoom":
                            path += "CasualTurtoom";
                            break;
                        case "Husky Turtoom":
                            path += "HuskyTurtoom";
                            break;
                        case "Medium Turtoom":
                            path += "MediumTurtoom";
                            break;
                        case "Shiny Turtoom":
                            path += "ShinyTurtoom";
                            break;
                        case "Spiffy Turtoom":
                            path += "SpiffyTurtoom";
                            break;
                        case "Splashy Turtoom":
                            path += "SplashyTurtoom";
                            break;
                        default:
                            break;
                    }
                    return path;
                // Void ignores Name completely and always returns the one minion prefab, whatever
                // Name is.
                case "Void":
                    return "f_MobPrefabs/Void/Prefab_Enemy_Void_Minion";
                //Flying Creatures
                case "Flying":
                    path += "Flying/Prefab_Enemy_";
                    switch (Name)
                    {
                        case "Bigger Bat":
                            path += "BiggerBat";
                            break;
                        case "Biggum Bat":
                            path += "BiggumBat";
                            break;
                        case "Biggumer Bat":
                            path += "BiggumerBat";
                            break;
                        case "Biggumest Bat":
                            path += "BiggumestBat";
                            break;
                        case "Bitty Bat":
                            path += "BittyBat";
                            break;
                        default:
                            break;
                    }
                    return path;
                //Beasts
                case "Beast":
                    // The class is "Beast" here, while GetMobPrefabByName files the same three
                    // mobs under the comment heading Beasts, with the same folder.
                    path += "Beast/Prefab_Enemy_";
                    switch (Name)
                    {
                        case "Gargauntupine":
                            // Appends the Name argument itself. This gives
                            // "Prefab_Enemy_Gargauntupine" only because this one key has no space
                            // to remove.
                            path += Name;
                            break;
                        case "Massive Gargauntupine":
                            path += "MassiveGargauntupine";
                            break;
                        case "Rabid Gargauntupine":
                            path += "RabidGargauntupine";
                            break;
                        default:
                            break;
                    }
                    return path;
                case "Slemor":
                    // Assigning the full prefix again gives the same result as the += form used in
                    // the other branches, because path still holds only the root at this point.
                    path = "f_MobPrefabs/Slemor/Prefab_Enemy_";
                    // This inner switch has no default label. An unmatched Name still leaves path
                    // as the Slemor prefix, just as the defaults do in the other branches.
                    switch(Name)
                    {
                        case "Green Slemor":
                            path += "GreenSlemor";
                            break;
                        case "Red Slemor":
                            path += "RedSlemor";
                            break;
                        case "Purple Slemor":
                            path += "PurpleSlemor";
                            break;
                        case "Teal Slemor":
                            path += "TealSlemor";
                            break;
                    }
                    // Returns whatever has been built: either the full prefab path or the bare
                    // Slemor prefix.
                    return path;
            }
            //Unknown nullos
            return string.Empty;
        }

        public static string GetMobPrefabByName(string Name)
        {
            // Takes the name alone and returns a fully written path. For the shared mobs the
            // result is the same string that GetMobPrefabByClassAndName builds, and this method
            // also covers the Boss folder. Unlike most lookups in this class, a miss returns null
            // rather than an empty string.
            switch (Name)
            {
                //Goblins
                case "Goblin":
                    // The regular-mob paths here must be kept in step with the pieces in
                    // GetMobPrefabByClassAndName, because both produce the same asset path for the
                    // same mob.
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin";
                case "Goblin Fighter":
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin_Fighter";
                case "Goblin Grunt":
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin_Grunt";
                case "Goblin King":
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin_King";
                case "Goblin Peon":
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin_Peon";
                case "Goblin Queen":
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin_Queen";
                case "Goblin Snotler":
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin_Snotler";
                case "Goblin Tween":
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin_Tween";
                case "Goblin Warrior":
                    return "f_MobPrefabs/Goblin/Prefab_Enemy_Goblin_Warrior";
                //Rats
                case "Bigger Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_BiggerRat";
                case "Big Giant Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_BigGiantRat";
                case "Big Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_BigRat";
                case "Giant Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_GiantRat";
                case "Monstrous Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_MonstrousRat";
                case "Rabid Giant Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_RabidGiantRat";
                case "Really Big Giant Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_ReallyBigGiantRat";
                case "Really Big Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_ReallyBigRat";
                case "Small Big Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_SmallBigRat";
                case "Small Giant Rat":
                    return "f_MobPrefabs/Rat/Prefab_Enemy_SmallGiantRat";
                //Dorcs
                case "City D'orc":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_CityDorc";
                case "Country D'orc":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_CountryDorc";
                case "D'orc":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_Dorc";
                case "D'orc Elite":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_DorcElite";
                case "D'orc Manager":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_DorcManager";
                case "D'orc Serf":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_DorcSerf";
                case "Duke of D'orcs":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_DukeOfDorcs";
                case "Snazzy D'orc":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_SnazzyDorc";
                case "Working D'orc":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_WorkingDorc";
                case "Young D'orc":
                    return "f_MobPrefabs/Dorc/Prefab_Enemy_Young_Dorc";
                //Turtoom
                case "Baby Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_BabyTurtoom";
                case "Bland Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_BlandTurtoom";
                case "Bright Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_BrightTurtoom";
                case "Camo Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_CamoTurtoom";
                case "Casual Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_CasualTurtoom";
                case "Husky Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_HuskyTurtoom";
                case "Medium Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_MediumTurtoom";
                case "Shiny Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_ShinyTurtoom";
                case "Spiffy Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_SpiffyTurtoom";
                case "Splashy Turtoom":
                    return "f_MobPrefabs/Turtoom/Prefab_Enemy_SplashyTurtoom";
                //Flying
                case "Bigger Bat":
                    return "f_MobPrefabs/Flying/Prefab_Enemy_BiggerBat";
                case "Biggum Bat":
                    return "f_MobPrefabs/Flying/Prefab_Enemy_BiggumBat";
                case "Biggumer Bat":
                    return "f_MobPrefabs/Flying/Prefab_Enemy_BiggumerBat";
                case "Biggumest Bat":
                    return "f_MobPrefabs/Flying/Prefab_Enemy_BiggumestBat";
                case "Bitty Bat":
                    return "f_MobPrefabs/Flying/Prefab_Enemy_BittyBat";
                //Void
                case "Void Minion":
                    return "f_MobPrefabs/Void/Prefab_Enemy_Void_Minion";
                //Slemors
                case "Green Slemor":
                    return "f_MobPrefabs/Slemor/Prefab_Enemy_GreenSlemor";
                case "Red Slemor":
                    return "f_MobPrefabs/Slemor/Prefab_Enemy_RedSlemor";
                case "Purple Slemor":
                    return "f_MobPrefabs/Slemor/Prefab_Enemy_PurpleSlemor";
                case "Teal Slemor":
                    return "f_MobPrefabs/Slemor/Prefab_Enemy_TealSlemor";
                //Beasts
                case "Gargauntupine":
                    return "f_MobPrefabs/Beast/Prefab_Enemy_Gargauntupine";
                case "Massive Gargauntupine":
                    return "f_MobPrefabs/Beast/Prefab_Enemy_MassiveGargauntupine";
                case "Rabid Gargauntupine":
                    return "f_MobPrefabs/Beast/Prefab_Enemy_RabidGargauntupine";
                //Bosses
                case "Goblin Tutor":
                    // The boss entries repeat the table in GetBossMobPrefab, but this method
                    // accepts only the "Super D'orc" spelling, not "Super Dorc".
                    return "f_MobPrefabs/Boss/Prefab_Enemy_GoblinTutor";
                case "Master Void Minion":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_MasterVoidMinion";
                case "Super D'orc":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_SuperDorc";
                case "Teeny Giant Rat":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_TeenyGiantRat";
                case "Angry Turtoom":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_AngryTurtoom";
                case "Goblin Wizard":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_GoblinWizard";
                case "The Obliterator":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_TheObliterator";
                case "Speedy":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_Speedy";
                case "Thargor":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_ThargorNEW";
                case "The Obliterati":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_TheObliterati";
                case "Murgie":
                    return "f_MobPrefabs/Boss/Prefab_Enemy_Murgie";
                default:
                    break;
            }
            // Null comes back for any name not listed, including an empty string.
            return null;
        }

        public static string GetMobClassByName(string Name)
        {
            // Returns a family label for a mob name. Cases are split into two groups per family
            // that return the same value, so the split has no effect. The labels are "Goblin",
            // "Rat", "Dorc", "Turtoom", "Bat", "Void" and "Gargauntupine". Slemor names, and
            // bosses other than the four listed below, return null.
            switch (Name)
            {
                //Goblins
                case "Goblin":
                case "Goblin Fighter":
                case "Goblin Grunt":
                case "Goblin King":
                case "Goblin Peon":
                    return "Goblin";
                case "Goblin Queen":
                case "Goblin Snotler":
                case "Goblin Tween":
                case "Goblin Warrior":
                    return "Goblin";
                //Rats
                case "Bigger Rat":
                case "Big Giant Rat":
                case "Big Rat":
                case "Giant Rat":
                case "Monstrous Rat":
                    return "Rat";
                case "Rabid Giant Rat":
                case "Really Big Giant Rat":
                case "Really Big Rat":
                case "Small Big Rat":
                case "Small Giant Rat":
                    return "Rat";
                case "City D'orc":
                case "Country D'orc":
                case "D'orc":
                case "D'orc Elite":
                case "D'orc Manager":
                    return "Dorc";
                case "D'orc Serf":
                case "Duke of D'orcs":
                case "Snazzy D'orc":
                case "Working D'orc":
                case "Young D'orc":
                    return "Dorc";
                case "Baby Turtoom":
                case "Bland Turtoom":
                case "Bright Turtoom":
                case "Camo Turtoom":
                case "Casual Turtoom":
                case "Husky Turtoom":
                    return "Turtoom";
                case "Medium Turtoom":
                case "Shiny Turtoom":
                case "Spiffy Turtoom":
                case "Splashy Turtoom":
                    return "Turtoom";
                //Flying Critters
                case "Bigger Bat":
                case "Biggum Bat":
                case "Biggumer Bat":
                case "Biggumest Bat":
                case "Bitty Bat":
                    // Bats come back as "Bat", while GetMobPrefabByClassAndName files the same
                    // names under the class key "Flying".
                    return "Bat";
                case "Void Minion":
                    return "Void";
                case "Gargauntupine":
                case "Massive Gargauntupine":
                case "Rabid Gargauntupine":
                    return "Gargauntupine";
                // Only four bosses have a label, each with its own "Boss" string. Goblin Wizard,
                // Speedy, Thargor and the others reach the default and give null.
                case "Master Void Minion":
                    return "Void Minion Boss";
                case "Goblin Tutor":
                    return "Goblin Boss";
                case "Super D'orc":
                    return "D'orc Boss";
                case "Teeny Giant Rat":
                    return "Rat Boss";
                default:
                    break;
            }
            // Null, not an empty string, signals an unknown name here, as in GetMobPrefabByName.
            return null;
        }

        public static string GetGoldPrefabByType(int type)
        {
            // Selects the prefab by a numeric type: 1 gives the gold pile, 2 gives the large
            // treasure chest.
            switch (type)
            {
                case 1:
                    return "f_GoldPrefabs/Prefab_GoldPile1";
                case 2:
                    return "f_GoldPrefabs/Prefab_LargeTreasureChest";
                // Every other value, including 0, negatives and numbers above 2, returns the
                // GoldStandIn prefab. This lookup never returns empty or null.
                default:
                    return "f_GoldPrefabs/GoldStandIn";
            }
        }

        /***********************************************
         * Texture code
         ***********************************************/

        //Game Progression Texture Info
        public static string GetProgressionTitleByName(string name)
        { 
            // The four progression events each map to one title texture in
            // f_GameProgressionTitles. The switch has no default, so any other name drops out to
            // the empty string below.
            switch(name)
            {
                case "Defeat":
                    return "f_GameProgressionTitles/YourTowerHasFallen";
                case "Level Start":
                    return "f_GameProgressionTitles/EnemyArmyApproaching";
                case "Wave Start":
                    return "f_GameProgressionTitles/IncomingEnemyWave";
                case "Victory":
                    return "f_GameProgressionTitles/YouHaveCrushed";
            }
            // Reached for any name other than the four exact keys, including null.
            return string.Empty;
        }

        public static string GetWallTextures(int number)
        {
            // Wall textures are numbered, and the number is appended to this prefix.
            string resourcePath = "f_WallTextures/Wall_";
            // Only 2 through 20 are used as given. Any other number, such as 0, negatives or 21
            // and above, falls back to Wall_1, as does 1 itself. For example, 7 gives
            // "f_WallTextures/Wall_7" and 25 gives "f_WallTextures/Wall_1".
            if (number > 1 && number <= 20)
                 resourcePath += number.ToString();
            else
                resourcePath += 1.ToString();
            // Always returns a path of the form f_WallTextures/Wall_N with N from 1 to 20.
            return resourcePath; 
        }

        /***********************************************
         * Boss Code
         ***********************************************/

        public static string GetBossMobPrefab(string name)
        {
            // Every known boss name is appended to this folder prefix, for example "Speedy" gives
            // "f_MobPrefabs/Boss/Prefab_Enemy_Speedy".
            string boss = "f_MobPrefabs/Boss/Prefab_Enemy_";
            switch (name)
            {
                case "Goblin Tutor":
                    return boss + "GoblinTutor";
                case "Master Void Minion":
                    return boss + "MasterVoidMinion";
                // Two spellings, with and without the apostrophe, lead to the same SuperDorc
                // prefab.
                case "Super Dorc":
                case "Super D'orc":
                    return boss + "SuperDorc";
                case "Teeny Giant Rat":
                    return boss + "TeenyGiantRat";
                case "Angry Turtoom":
                    return boss + "AngryTurtoom";
                case "Goblin Wizard":
                    return boss + "GoblinWizard";
                case "The Obliterator":
                    return boss + "TheObliterator";
                case "Speedy":
                    return boss + "Speedy";
                case "Thargor":
                    // The Thargor prefab asset is named with a NEW suffix, as GetMobPrefabByName
                    // also has it.
                    return boss + "ThargorNEW";
                case "The Obliterati":
                    return boss + "TheObliterati";
                case "Murgie":
                    return boss + "Murgie";
                // This case returns a bare effect name without the boss folder prefix, unlike
                // every other case here.
                case "Obliterator Death":
                    return "PE_ObliteratorDeath";
            }
            // A miss returns a message string rather than empty or null, so the result is never
            // empty. With a null name, C# concatenation treats null as empty and gives "BossName
            // Unknown: ".
            return "BossName Unknown: " + name;
        }

        /***********************************************
         * Story Scroll Code
         ***********************************************/

        public static string GetStoryScroll(int chapter, int page)
        {
            // Builds the asset name from the two numbers, for example chapter 2 and page 3 give
            // "Chapter2_Page3". Negative numbers keep their minus sign in the name.
            string chapterResource = "Chapter" + chapter.ToString() + "_Page" + page.ToString();
            // Holds only whether the load found something. The loaded texture itself is not kept
            // or returned.
            bool Pass;
            
            // Loads from the f_StoryImages folder of Resources. Assigning to a bool uses
            // UnityEngine.Object's implicit conversion, which is false when the load returns null.
            // If the object found at that path is not a Texture2D, the explicit cast throws
            // InvalidCastException.
            Pass = (Texture2D)Resources.Load("f_StoryImages/" + chapterResource);
            // A found image returns only the chapter name, without the f_StoryImages folder, so a
            // caller must add the folder again to load it.
            if (Pass == true)
                return chapterResource;

            // A missing image yields the four-letter string "NULL", not a null reference, so
            // callers must compare against that text.
            return "NULL"; 
        }
    }
}
