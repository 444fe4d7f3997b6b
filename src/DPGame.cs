/*
 * Holds the game's global state in static fields and saves player progress to PlayerPrefs.
 * LoadGameInfo reads the static GameInfo description from XML and builds a matching GameStatus
 * tree of worlds, levels, characters and balls, each seeded with its start-locked flag. It then
 * applies saved values through the Load helpers and unlocks worlds and levels whose predecessor
 * reached its first score tier; the Save helpers write the same keys, built from 1-based world and
 * level numbers. Achievement checks compare high scores with the three targetScore tiers and route
 * every award through SetAchievementCompleted, while Facebook and Twitter posting run as small
 * state machines moved by SetFacebookState/SetTwitterState, platform callbacks and polling Update
 * methods.
 */
using System;
using System.Linq;
using System.Text;
using Boo.Lang.Runtime;
using UnityScript.Lang;

/// <summary>
/// Every member is static, so all state lives on the type and is shared by every instance of the
/// component and across scenes.
/// </summary>
[System.Serializable]
public class DPGame : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// When true, LoadGameInfo skips its score-based unlocking pass and SetAchievementCompleted
    /// awards nothing.
    /// </summary>
    public static bool isLiteVersion;

    public static string iTunesURL = "http://itunes.apple.com/us/app/britetra/id424123969?mt=8&ls=1";
    /// <summary>
    /// Static game description, replaced wholesale by LoadGameInfo; status mirrors its arrays index
    /// for index.
    /// </summary>
    public static GameInfo info = new GameInfo();
    /// <summary>
    /// Player progress; LoadGameInfo allocates its world, level, character and ball arrays with the
    /// same lengths as the matching info arrays, so an index valid in one is valid in the other.
    /// </summary>
    public static GameStatus status = new GameStatus();
    public static int characterTypeOverride = -1;
    public static int ballTypeOverride = -1;
    /// <summary>
    /// Stays Undefined until SetCurrentResolution is called; only that setter and
    /// GetCurrentResolution touch it.
    /// </summary>
    private static ResolutionsEnum currentResolution = ResolutionsEnum.Undefined;
    /// <summary>
    /// Set by UpdateTickerCacheFromJSon together with waitingForTickerResponse; no method in this
    /// class reads the response or lowers the flag.
    /// </summary>
    public static UnityEngine.WWW tickerWWW;
    public static bool waitingForTickerResponse;
    public static UnityEngine.GameObject basketball;
    public static DudeCharacterController scrCharacter;
    public static DudeCharacterController scrCharacter2;
    /// <summary>
    /// Outside the lite version, SetAchievementCompleted reads this field's custom flag, so it must
    /// be assigned before any achievement can be awarded.
    /// </summary>
    public static LevelInfo currentLevelInfo;
    /// <summary>
    /// Rebuilt from scratch by BuildScoreMetrics and emptied by ClearScoreMetrics; holds
    /// ScoreMetric entries only.
    /// </summary>
    public static UnityScript.Lang.Array scoreMetricsArray;
    public static string realRewardsUUID;
    public static string realRewardsHashPassword = "1111";
    public static string realRewardsUsername = string.Empty;
    public static string globalErrorString = string.Empty;
    public static string uniqueDeviceID;
    public static float onlineTurnStartTime;
    public static float onlineMaxTurnTime = 60f;
    /// <summary>
    /// Filled by LoadGameInfo in a fixed order; SaveAchievementPostedToGameCenter looks entries up
    /// by that position, and SetAchievementCompleted matches them by name.
    /// </summary>
    public static UnityScript.Lang.Array achievementArray = new UnityScript.Lang.Array();
    /// <summary>
    /// Achievements that count repeats: when one with the same name is awarded again,
    /// SetAchievementCompleted raises its count instead of completing it.
    /// </summary>
    public static UnityScript.Lang.Array achievementCountStatArray = new UnityScript.Lang.Array();
    /// <summary>
    /// SetAchievementCompleted pushes one AchievementNotification per first-time completion;
    /// nothing in this class removes them.
    /// </summary>
    public static UnityScript.Lang.Array achievementNotificationQueue = new UnityScript.Lang.Array();
    /// <summary>
    /// SetFacebookState reads element 0 when entering SendingMessage, so a message must be queued
    /// before that state is set; every Facebook completion or failure callback clears the whole
    /// queue.
    /// </summary>
    public static UnityScript.Lang.Array facebookMessageQueue = new UnityScript.Lang.Array();
    /// <summary>
    /// Changed only through SetFacebookState, which also runs the entry action for the new state.
    /// </summary>
    private static FacebookStateEnum facebookState = FacebookStateEnum.Idle;
    public static string facebookUserName = string.Empty;
    /// <summary>
    /// SetTwitterState reads element 0 when entering SendingMessage; login failure, a finished post
    /// and a declined post each clear it.
    /// </summary>
    public static UnityScript.Lang.Array twitterMessageQueue = new UnityScript.Lang.Array();
    /// <summary>
    /// Changed only through SetTwitterState; UpdateTwitter polls it and the Twitter callbacks act
    /// only when it holds the state they expect.
    /// </summary>
    private static TwitterStateEnum twitterState = TwitterStateEnum.Idle;
    /// <summary>
    /// Set by the alert callbacks and read by UpdateTwitter once the alert has closed.
    /// </summary>
    public static bool twitterAllowPost = true;
    public static FrontEnd gFronEnd;
    public static InGameEditorUI gInGameEditorUI;
    /// <summary>
    /// Reset to false on every first completion and every counted repeat of an achievement.
    /// </summary>
    public static bool updatedRealRewards;
    /// <summary>
    /// Grows by a fixed step on each UpdateFakeFacebook call and is shared by all three states that
    /// method handles.
    /// </summary>
    private static float fakeFacebookTimer;
    /// <summary>
    /// Paired index for index with urlEncodingEquivalents: index 8, "&amp;", maps to "%26", and the
    /// last entry, a space, maps to "%20".
    /// </summary>
    public static string[] urlEncodingCharacters = new string[] { "!", "*", "'", "(", ")", ";", ":", "@", "&", "=", "+", "$", ",", "/", "?", "#", "[", "]", "<", ">", "~", ".", "\"", "{", "}", "|", "\\", "-", "`", "_", "^", "%", " " };
    public static string[] urlEncodingEquivalents = new string[] { "%21", "%2A", "%27", "%28", "%29", "%3B", "%3A", "%40", "%26", "%3D", "%2B", "%24", "%2C", "%2F", "%3F", "%23", "%5B", "%5D", "%3C", "%3E", "%7E", "%2E", "%22", "%7B", "%7D", "%7C", "%5C", "%2D", "%60", "%5F", "%5E", "%25", "%20" };
    /// <summary>
    /// True while an alert shown by this class is open; UpdateTwitter holds its post decision until
    /// the alert callbacks lower it.
    /// </summary>
    public static bool twitterAlertPopupOn;
    public static bool pauseWhileShooting;

    /// <summary>
    /// Must run before any other progress method, since it allocates every status array they index
    /// and fills the achievement lists. The achievement lists are pushed to without being cleared,
    /// so a second call appends a second copy of every achievement and count stat.
    /// </summary>
    public static void LoadGameInfo()
    {
        int i;
        int j;
        // Reads GameInfo from the read-only data path; the returned object replaces info entirely.
        string readOnlyPath = BLEEDIO.GetReadOnlyPath(string.Empty);
        info = BLEEDXML.ReadObjectFromXMLEmbedded(info, readOnlyPath, "GameInfo") as GameInfo;
        UnityEngine.Debug.Log("ACHIEVMENT INFO LENGTH=" + UnityScript.Lang.Extensions.get_length(info.achievementInfoArray));
        UnityEngine.Debug.Log("GameInfo=" + info);
        UnityEngine.Debug.Log("Creating World Status");
        // One WorldStatus per world in info; the achievement detectors below index worlds 0 to 6,
        // so the data must define at least seven.
        status.worldStatusArray = new WorldStatus[UnityScript.Lang.Extensions.get_length(info.worldInfoArray)];
        for (i = 0; i < UnityScript.Lang.Extensions.get_length(status.worldStatusArray); i++)
        {
            status.worldStatusArray[i] = new WorldStatus();
            status.worldStatusArray[i].levelStatusArray = new LevelStatus[UnityScript.Lang.Extensions.get_length(info.worldInfoArray[i].levelInfoArray)];
            // The design's startLocked is set before loading because LoadWorldLockedState passes
            // the current value as its PlayerPrefs default; with no saved key the design value
            // survives.
            status.worldStatusArray[i].locked = info.worldInfoArray[i].startLocked;
            LoadWorldLockedState(i);
            for (j = 0; j < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[i].levelStatusArray); j++)
            {
                // highScore is zeroed first and each loader also uses the current value as its
                // default, so a level with no saved keys keeps its start lock and a score of zero.
                status.worldStatusArray[i].levelStatusArray[j] = new LevelStatus();
                status.worldStatusArray[i].levelStatusArray[j].locked = info.worldInfoArray[i].levelInfoArray[j].startLocked;
                status.worldStatusArray[i].levelStatusArray[j].highScore = 0;
                LoadLevelHighscore(i, j);
                LoadLevelLockedState(i, j);
                LoadLevelPlayedState(i, j);
                LoadLevelShotsMade(i, j);
            }
            // Computed only after every level of this world has been loaded, because it reads
            // their high scores.
            status.worldStatusArray[i].completed = CalculateWorldCompletion(i);
        }
        // Score-based unlocking pass; it runs after all high scores are loaded because each world
        // and level depends on the one before it.
        if (!isLiteVersion)
        {
            for (i = 0; i < UnityScript.Lang.Extensions.get_length(status.worldStatusArray); i++)
            {
                // Index of the previous world's last regular level. firstCustomLevel is 1-based,
                // as SaveLevelHighscore and CalculateWorldCompletion treat it, so with
                // firstCustomLevel 9 the custom levels start at index 8 and index 7 is checked
                // here. World 0 has no predecessor and uses 0.
                int lastCustomLevelNum = (i != 0) ? (info.worldInfoArray[i - 1].firstCustomLevel - 2) : 0;
                if (status.worldStatusArray[i].locked)
                {
                    // A locked world opens once the previous world's last regular level has
                    // reached its first score tier; a locked world 0 opens unconditionally.
                    // Opening a world also opens its first level, and both changes are saved at
                    // once.
                    if ((i == 0) || (status.worldStatusArray[i - 1].levelStatusArray[lastCustomLevelNum].highScore >= info.worldInfoArray[i - 1].levelInfoArray[lastCustomLevelNum].targetScore[0]))
                    {
                        status.worldStatusArray[i].locked = false;
                        SaveWorldLockedState(i);
                        status.worldStatusArray[i].levelStatusArray[0].locked = false;
                        SaveLevelLockedState(i, 0);
                    }
                }
                for (j = 0; j < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[i].levelStatusArray); j++)
                {
                    if (status.worldStatusArray[i].levelStatusArray[j].locked)
                    {
                        // A locked level opens when the level before it reached its first tier:
                        // with tiers 5/10/20, a previous best of 6 opens it and a best of 4 does
                        // not. Only the earlier level's score is tested, not whether that level
                        // was itself unlocked.
                        if ((j == 0) || (status.worldStatusArray[i].levelStatusArray[j - 1].highScore >= info.worldInfoArray[i].levelInfoArray[j - 1].targetScore[0]))
                        {
                            status.worldStatusArray[i].levelStatusArray[j].locked = false;
                            SaveLevelLockedState(i, j);
                        }
                    }
                }
            }
        }
        UnityEngine.Debug.Log("Creating Character Status");
        // Same seed-then-load order as worlds: startLocked first, then a saved value replaces it
        // if one exists.
        status.characterStatusArray = new CharacterStatus[UnityScript.Lang.Extensions.get_length(info.characterInfoArray)];
        for (i = 0; i < UnityScript.Lang.Extensions.get_length(status.characterStatusArray); i++)
        {
            status.characterStatusArray[i] = new CharacterStatus();
            status.characterStatusArray[i].locked = info.characterInfoArray[i].startLocked;
            LoadCharacterLockedState(i);
        }
        UnityEngine.Debug.Log("Creating Ball Status");
        // Balls follow the same seed-then-load order as characters.
        status.ballStatusArray = new BallStatus[UnityScript.Lang.Extensions.get_length(info.ballInfoArray)];
        for (i = 0; i < UnityScript.Lang.Extensions.get_length(status.ballStatusArray); i++)
        {
            status.ballStatusArray[i] = new BallStatus();
            status.ballStatusArray[i].locked = info.ballInfoArray[i].startLocked;
            LoadBallLockedState(i);
        }
        UnityEngine.Debug.Log("Creating Achievements");
        // The order of these pushes fixes each achievement's index in achievementArray, which
        // SaveAchievementPostedToGameCenter relies on.
        achievementArray.push(new Achievement("Nothin' But Net", "nuthin-but-net", "Nothing_But_net"));
        achievementArray.push(new Achievement("Around the World", "around-the-world", "Play_All_Levels"));
        achievementArray.push(new Achievement("Basically Brilliant", "basically-brilliant", "Beat_Basics"));
        achievementArray.push(new Achievement("Neighborhood Know-How", "neighborhood-know-how", "Beat_Backyard"));
        achievementArray.push(new Achievement("Resourceful Rancher", "resourceful-rancher", "Beat_Ranch"));
        achievementArray.push(new Achievement("Clever Camper", "clever-camper", "Beat_Summercamp"));
        achievementArray.push(new Achievement("Practice Makes Perfect", "practice-makes-perfect", "Play_Any_Over_10x"));
        achievementArray.push(new Achievement("Perfectionist", "perfectionist", "Too_Careful"));
        achievementArray.push(new Achievement("Quick Draw", "quick-draw", "Quick_Draw"));
        achievementArray.push(new Achievement("Basketbullet", "basketbullet", "Fastest_Hitter"));
        achievementArray.push(new Achievement("Just a Dude", "just-a-dude", "Beat_All_Levels"));
        achievementArray.push(new Achievement("Almost Perfect", "almost-perfect", "Earn_2_on_All_levels"));
        achievementArray.push(new Achievement("Perfect Dude", "perfect-dude", "Get_BriteTra_On_Every_Level"));
        achievementArray.push(new Achievement("Team Player", "team-player", "Use_All_Characters"));
        achievementArray.push(new Achievement("Passketball", "passketball", "Complete_MultiPlayer_Session"));
        achievementArray.push(new Achievement("Balloony", "balloony", "Earn_3.5xMultiplier"));
        achievementArray.push(new Achievement("Moonshot", "moonshot", "Earn_3_Airtime_Bonus"));
        achievementArray.push(new Achievement("Around the World Again", "around-the-world-again", "Play_All_Levels2"));
        achievementArray.push(new Achievement("Amusement Park Pro", "amusement-park-pro", "Beat_Amusement"));
        achievementArray.push(new Achievement("City Champ", "city-champ", "Beat_City"));
        achievementArray.push(new Achievement("Star Player", "star-player", "Beat_Space"));
        achievementArray.push(new Achievement("Practice Makes Perfect", "practice-makes-perfect", "Play_Any_Over_10x"));
        achievementArray.push(new Achievement("Just a Dude Part 2", "just-a-dude_part_2", "Beat_All_Levels2"));
        achievementArray.push(new Achievement("Almost Perfect Part 2", "almost-perfect_part_2", "Earn_2_on_All_levels2"));
        achievementArray.push(new Achievement("Perfect Dude Part 2", "perfect-dude_part_2", "Get_BriteTra_On_Every_Level2"));
        UnityEngine.Debug.Log("GameInfo.LoadGameInfo Complete");
        // Only these six achievements track repeats; their names must match the achievementArray
        // names for SetAchievementCompleted to find them.
        achievementCountStatArray.push(new AchievementCountStat("Nothin' But Net", "nuthin-but-net"));
        achievementCountStatArray.push(new AchievementCountStat("Perfectionist", "perfectionist"));
        achievementCountStatArray.push(new AchievementCountStat("Quick Draw", "quick-draw"));
        achievementCountStatArray.push(new AchievementCountStat("Basketbullet", "basketbullet"));
        achievementCountStatArray.push(new AchievementCountStat("Balloony", "balloony"));
        achievementCountStatArray.push(new AchievementCountStat("Moonshot", "moonshot"));
        // The global unlock flags are loaded after the per-item state, and the ticker request is
        // started as the last step of each load.
        LoadAllLevelsUnlockedState();
        LoadInGameEditorUnlockedState();
        UpdateTickerCacheFromJSon();
    }

    /// <summary>
    /// Replaces info with a fixed sample of three worlds (8, 12 and 8 levels, all using one level
    /// file and tiers 5/10/20), three characters, three balls and 100 info lines, then writes it to
    /// XML. status is left as it was, so its arrays keep the sizes of the earlier info.
    /// </summary>
    public static void WriteSampleGameInfo()
    {
        int i;
        info.worldInfoArray = new WorldInfo[3];
        info.worldInfoArray[0] = new WorldInfo();
        info.worldInfoArray[0].levelInfoArray = new LevelInfo[8];
        info.worldInfoArray[0].name = "World1";
        info.worldInfoArray[0].displayName = "World 1";
        for (i = 0; i < UnityScript.Lang.Extensions.get_length(info.worldInfoArray[0].levelInfoArray); i++)
        {
            info.worldInfoArray[0].levelInfoArray[i] = new LevelInfo();
            info.worldInfoArray[0].levelInfoArray[i].name = "Level" + (i + 1);
            info.worldInfoArray[0].levelInfoArray[i].displayName = "Level " + (i + 1);
            info.worldInfoArray[0].levelInfoArray[i].fileName = "SamTest2";
            // targetScore is written into, not created, so each new LevelInfo must already hold an
            // array with at least three entries.
            info.worldInfoArray[0].levelInfoArray[i].targetScore[0] = 5;
            info.worldInfoArray[0].levelInfoArray[i].targetScore[1] = 10;
            info.worldInfoArray[0].levelInfoArray[i].targetScore[2] = 20;
        }
        info.worldInfoArray[1] = new WorldInfo();
        info.worldInfoArray[1].levelInfoArray = new LevelInfo[12];
        info.worldInfoArray[1].name = "World2";
        info.worldInfoArray[1].displayName = "World 2";
        for (i = 0; i < UnityScript.Lang.Extensions.get_length(info.worldInfoArray[1].levelInfoArray); i++)
        {
            info.worldInfoArray[1].levelInfoArray[i] = new LevelInfo();
            info.worldInfoArray[1].levelInfoArray[i].name = "Level" + (i + 1);
            info.worldInfoArray[1].levelInfoArray[i].displayName = "Level " + (i + 1);
            info.worldInfoArray[1].levelInfoArray[i].fileName = "SamTest2";
            info.worldInfoArray[1].levelInfoArray[i].targetScore[0] = 5;
            info.worldInfoArray[1].levelInfoArray[i].targetScore[1] = 10;
            info.worldInfoArray[1].levelInfoArray[i].targetScore[2] = 20;
        }
        info.worldInfoArray[2] = new WorldInfo();
        info.worldInfoArray[2].levelInfoArray = new LevelInfo[8];
        info.worldInfoArray[2].name = "World3";
        info.worldInfoArray[2].displayName = "World 3";
        for (i = 0; i < UnityScript.Lang.Extensions.get_length(info.worldInfoArray[2].levelInfoArray); i++)
        {
            info.worldInfoArray[2].levelInfoArray[i] = new LevelInfo();
            info.worldInfoArray[2].levelInfoArray[i].name = "Level" + (i + 1);
            info.worldInfoArray[2].levelInfoArray[i].displayName = "Level " + (i + 1);
            info.worldInfoArray[2].levelInfoArray[i].fileName = "SamTest2";
            info.worldInfoArray[2].levelInfoArray[i].targetScore[0] = 5;
            info.worldInfoArray[2].levelInfoArray[i].targetScore[1] = 10;
            info.worldInfoArray[2].levelInfoArray[i].targetScore[2] = 20;
        }
        info.characterInfoArray = new CharacterInfo[3];
        info.characterInfoArray[0] = new CharacterInfo();
        info.characterInfoArray[0].name = "Character1";
        info.characterInfoArray[0].displayName = "Character 1";
        info.characterInfoArray[1] = new CharacterInfo();
        info.characterInfoArray[1].name = "Character2";
        info.characterInfoArray[1].displayName = "Character 2";
        info.characterInfoArray[2] = new CharacterInfo();
        info.characterInfoArray[2].name = "Character3";
        info.characterInfoArray[2].displayName = "Character 3";
        info.ballInfoArray = new BallInfo[3];
        info.ballInfoArray[0] = new BallInfo();
        info.ballInfoArray[0].name = "Ball1";
        info.ballInfoArray[0].displayName = "Ball 1";
        info.ballInfoArray[1] = new BallInfo();
        info.ballInfoArray[1].name = "Ball2";
        info.ballInfoArray[1].displayName = "Ball 2";
        info.ballInfoArray[2] = new BallInfo();
        info.ballInfoArray[2].name = "Ball3";
        info.ballInfoArray[2].displayName = "Ball 3";
        info.infoLineArray = new InfoLine[100];
        for (i = 0; i < 100; i++)
        {
            info.infoLineArray[i] = new InfoLine();
            info.infoLineArray[i].line = "Info line " + (i + 1);
        }
        // Writes to a fixed absolute directory, not to the read-only path that LoadGameInfo reads
        // from.
        BLEEDXML.WriteObjectToXML(info, "Y:/BriteTra/RuntimeAssets/LevelData/", "GameInfo");
    }

    public static void SetCurrentResolution(ResolutionsEnum newResolution)
    {
        currentResolution = newResolution;
    }

    public static ResolutionsEnum GetCurrentResolution()
    {
        return currentResolution;
    }

    /// <summary>
    /// Chooses the key shape by index. Levels at or past index firstCustomLevel - 1 use a per-world
    /// custom counter: world 1, level 9 with firstCustomLevel 9 gives "World2CustomHighscore1".
    /// Other levels use "World{w+1}Level{l+1}Highscore", e.g. world 0 level 2 gives
    /// "World1Level3Highscore", and also store the date and posted flag; custom levels store only
    /// the score.
    /// </summary>
    public static void SaveLevelHighscore(int world, int level)
    {
        UnityEngine.Debug.Log("Saving high score");
        if (level >= (info.worldInfoArray[world].firstCustomLevel - 1))
        {
            UnityEngine.PlayerPrefs.SetInt(string.Concat("World", world + 1, "CustomHighscore", level - info.worldInfoArray[world].firstCustomLevel + 1), status.worldStatusArray[world].levelStatusArray[level].highScore);
        }
        else
        {
            UnityEngine.PlayerPrefs.SetInt(string.Concat("World", world + 1, "Level", level + 1, "Highscore"), status.worldStatusArray[world].levelStatusArray[level].highScore);
            // The date is stored with DateTime.ToString in the current culture and read back with
            // DateTime.Parse in LoadLevelHighscore, so both sides need the same culture for the
            // round trip.
            string dateString = status.worldStatusArray[world].levelStatusArray[level].highScoreDate.ToString();
            UnityEngine.PlayerPrefs.SetString(string.Concat("World", world + 1, "Level", level + 1, "HighscoreDate"), dateString);
            UnityEngine.PlayerPrefs.SetInt(string.Concat("World", world + 1, "Level", level + 1, "HighscorePosted"), status.worldStatusArray[world].levelStatusArray[level].highScorePosted ? 1 : 0);
        }
    }

    /// <summary>
    /// Stores 1 for locked and 0 for unlocked under "World{w+1}Level{l+1}Locked", the key
    /// LoadLevelLockedState reads.
    /// </summary>
    public static void SaveLevelLockedState(int world, int level)
    {
        bool trueValue = true;
        UnityEngine.Debug.Log("Saving locked state");
        object[] keyParts = new object[] { "World", world + 1, "Level", level + 1, "Locked" };
        UnityEngine.PlayerPrefs.SetInt(string.Concat(keyParts), (status.worldStatusArray[world].levelStatusArray[level].locked == trueValue) ? 1 : 0);
    }

    /// <summary>
    /// The ShotsMade key is the same one SaveLevelShotsMade writes, so either call keeps it
    /// current. Of these three keys, only Played and ShotsMade are read back in this class.
    /// </summary>
    public static void SaveLevelPlayedState(int world, int level)
    {
        UnityEngine.Debug.Log("Saving played state");
        UnityEngine.PlayerPrefs.SetInt(string.Concat("World", world + 1, "Level", level + 1, "Played"), status.worldStatusArray[world].levelStatusArray[level].playCount);
        UnityEngine.PlayerPrefs.SetInt(string.Concat("World", world + 1, "Level", level + 1, "SecondsPlayed"), status.worldStatusArray[world].levelStatusArray[level].secondsPlayed);
        UnityEngine.PlayerPrefs.SetInt(string.Concat("World", world + 1, "Level", level + 1, "ShotsMade"), status.worldStatusArray[world].levelStatusArray[level].shotsMade);
    }

    public static void SaveLevelShotsMade(int world, int level)
    {
        UnityEngine.Debug.Log("Saving shots made");
        UnityEngine.PlayerPrefs.SetInt(string.Concat("World", world + 1, "Level", level + 1, "ShotsMade"), status.worldStatusArray[world].levelStatusArray[level].shotsMade);
    }

    /// <summary>
    /// Stores 1 or 0 under "World{w+1}Locked", the key LoadWorldLockedState reads.
    /// </summary>
    public static void SaveWorldLockedState(int world)
    {
        bool trueValue = true;
        UnityEngine.Debug.Log("Saving world locked state");
        UnityEngine.PlayerPrefs.SetInt("World" + (world + 1) + "Locked", (status.worldStatusArray[world].locked == trueValue) ? 1 : 0);
    }

    public static void SaveCharacterLockedState(int character)
    {
        bool trueValue = true;
        UnityEngine.Debug.Log("Saving character locked state");
        UnityEngine.PlayerPrefs.SetInt("Character" + (character + 1) + "Locked", (status.characterStatusArray[character].locked == trueValue) ? 1 : 0);
    }

    /// <summary>
    /// Saves the flag only; UnlockAllLevels neither sets nor saves it.
    /// </summary>
    public static void SaveAllLevelsUnlockedState()
    {
        bool trueValue = true;
        UnityEngine.Debug.Log("Saving all levels unlocked state");
        UnityEngine.PlayerPrefs.SetInt("AllLevelsUnlocked", (status.allLevelsUnlocked == trueValue) ? 1 : 0);
    }

    public static void SaveInGameEditorUnlockedState()
    {
        bool trueValue = true;
        UnityEngine.Debug.Log("Saving editor unlocked state");
        UnityEngine.PlayerPrefs.SetInt("EditorUnlocked", (status.inGameEditorUnlocked == trueValue) ? 1 : 0);
    }

    /// <summary>
    /// The saved madeBasket flag feeds the Team Player check in DetectAchievementOnBasket, which
    /// needs characters 0 to 4 all set.
    /// </summary>
    public static void SaveCharacterMadeBasket(int characterIndex)
    {
        UnityEngine.PlayerPrefs.SetInt("Character" + (characterIndex + 1) + "MadeBasket", status.characterStatusArray[characterIndex].madeBasket ? 1 : 0);
    }

    public static void SaveBallLockedState(int ball)
    {
        bool trueValue = true;
        UnityEngine.Debug.Log("Saving ball locked state");
        UnityEngine.PlayerPrefs.SetInt("Ball" + (ball + 1) + "Locked", (status.ballStatusArray[ball].locked == trueValue) ? 1 : 0);
    }

    /// <summary>
    /// achievementIndex is a position in achievementArray; the key is built from the achievement's
    /// name, matching the key LoadAchievementStatus reads.
    /// </summary>
    public static void SaveAchievementPostedToGameCenter(int achievementIndex)
    {
        Achievement achievement = achievementArray[achievementIndex] as Achievement;
        UnityEngine.PlayerPrefs.SetInt("AchievementGCPosted " + achievement.name, achievement.postedToGameCenter ? 1 : 0);
    }

    /// <summary>
    /// Chooses the key shape by the level's custom flag, while SaveLevelHighscore chooses by index
    /// against firstCustomLevel; the two use the same key only when custom is set exactly on levels
    /// from index firstCustomLevel - 1 onward.
    /// </summary>
    public static void LoadLevelHighscore(int world, int level)
    {
        if (info.worldInfoArray[world].levelInfoArray[level].custom)
        {
            status.worldStatusArray[world].levelStatusArray[level].highScore = UnityEngine.PlayerPrefs.GetInt(string.Concat("World", world + 1, "CustomHighscore", level - info.worldInfoArray[world].firstCustomLevel + 1), 0);
        }
        else
        {
            status.worldStatusArray[world].levelStatusArray[level].highScore = UnityEngine.PlayerPrefs.GetInt("World" + (world + 1) + "Level" + (level + 1) + "Highscore", 0);
            // The date and posted flag are read only for a nonzero score. A missing date defaults
            // to now, and a missing posted flag defaults to 1, so a score saved without that key
            // counts as already posted.
            if (status.worldStatusArray[world].levelStatusArray[level].highScore > 0)
            {
                string dateString = UnityEngine.PlayerPrefs.GetString("World" + (world + 1) + "Level" + (level + 1) + "HighscoreDate", DateTime.Now.ToString());
                status.worldStatusArray[world].levelStatusArray[level].highScoreDate = DateTime.Parse(dateString);
                status.worldStatusArray[world].levelStatusArray[level].highScorePosted = UnityEngine.PlayerPrefs.GetInt("World" + (world + 1) + "Level" + (level + 1) + "HighscorePosted", 1) != 0;
            }
        }
    }

    /// <summary>
    /// The current value, seeded from startLocked, is the default, so only a saved key can change
    /// it; any stored value other than 1 reads as unlocked.
    /// </summary>
    public static void LoadLevelLockedState(int world, int level)
    {
        bool trueValue = true;
        status.worldStatusArray[world].levelStatusArray[level].locked = UnityEngine.PlayerPrefs.GetInt("World" + (world + 1) + "Level" + (level + 1) + "Locked", (status.worldStatusArray[world].levelStatusArray[level].locked == trueValue) ? 1 : 0) == 1;
    }

    public static void LoadWorldLockedState(int world)
    {
        bool trueValue = true;
        status.worldStatusArray[world].locked = UnityEngine.PlayerPrefs.GetInt("World" + (world + 1) + "Locked", (status.worldStatusArray[world].locked == trueValue) ? 1 : 0) == 1;
    }

    /// <summary>
    /// Defaults to the current playCount, which is whatever a new LevelStatus holds when called
    /// from LoadGameInfo.
    /// </summary>
    public static void LoadLevelPlayedState(int world, int level)
    {
        status.worldStatusArray[world].levelStatusArray[level].playCount = UnityEngine.PlayerPrefs.GetInt("World" + (world + 1) + "Level" + (level + 1) + "Played", status.worldStatusArray[world].levelStatusArray[level].playCount);
    }

    /// <summary>
    /// Reads the key written by both SaveLevelPlayedState and SaveLevelShotsMade, keeping the
    /// current value when none is saved.
    /// </summary>
    public static void LoadLevelShotsMade(int world, int level)
    {
        status.worldStatusArray[world].levelStatusArray[level].shotsMade = UnityEngine.PlayerPrefs.GetInt("World" + (world + 1) + "Level" + (level + 1) + "ShotsMade", status.worldStatusArray[world].levelStatusArray[level].shotsMade);
    }

    /// <summary>
    /// The current value, seeded from the character's startLocked, is the default, so a missing key
    /// leaves it unchanged.
    /// </summary>
    public static void LoadCharacterLockedState(int character)
    {
        bool trueValue = true;
        status.characterStatusArray[character].locked = UnityEngine.PlayerPrefs.GetInt("Character" + (character + 1) + "Locked", (status.characterStatusArray[character].locked == trueValue) ? 1 : 0) == 1;
    }

    /// <summary>
    /// A saved 1 sets the flag and a saved 0 clears it; with no key the current value stays.
    /// </summary>
    public static void LoadAllLevelsUnlockedState()
    {
        bool trueValue = true;
        status.allLevelsUnlocked = UnityEngine.PlayerPrefs.GetInt("AllLevelsUnlocked", (status.allLevelsUnlocked == trueValue) ? 1 : 0) == 1;
    }

    /// <summary>
    /// Reads only while the flag is false, so a true value set before this call is kept even when
    /// the saved key holds 0.
    /// </summary>
    public static void LoadInGameEditorUnlockedState()
    {
        bool trueValue = true;
        if (!status.inGameEditorUnlocked)
        {
            status.inGameEditorUnlocked = UnityEngine.PlayerPrefs.GetInt("EditorUnlocked", (status.inGameEditorUnlocked == trueValue) ? 1 : 0) == 1;
        }
    }

    /// <summary>
    /// Reads the flag written by SaveCharacterMadeBasket, keeping the current value when no key
    /// exists.
    /// </summary>
    public static void LoadCharacterMadeBasket(int characterIndex)
    {
        status.characterStatusArray[characterIndex].madeBasket = UnityEngine.PlayerPrefs.GetInt("Character" + (characterIndex + 1) + "MadeBasket", status.characterStatusArray[characterIndex].madeBasket ? 1 : 0) == 1;
    }

    /// <summary>
    /// Same default rule as the other lock loaders: with no saved key the ball keeps its
    /// startLocked value.
    /// </summary>
    public static void LoadBallLockedState(int ball)
    {
        bool trueValue = true;
        status.ballStatusArray[ball].locked = UnityEngine.PlayerPrefs.GetInt("Ball" + (ball + 1) + "Locked", (status.ballStatusArray[ball].locked == trueValue) ? 1 : 0) == 1;
    }

    /// <summary>
    /// True only when every regular level, indices 0 to firstCustomLevel - 2, has a high score at
    /// or above its third tier; with firstCustomLevel 9, indices 0 to 7 are tested against
    /// targetScore[2]. With firstCustomLevel 1 or less the loop is empty and the world counts as
    /// complete.
    /// </summary>
    public static bool CalculateWorldCompletion(int worldToTest)
    {
        for (int i = 0; i < (info.worldInfoArray[worldToTest].firstCustomLevel - 1); i++)
        {
            if (status.worldStatusArray[worldToTest].levelStatusArray[i].highScore < info.worldInfoArray[worldToTest].levelInfoArray[i].targetScore[2])
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Probes every score from 0 upward for every world and level, one PlayerPrefs read per key, so
    /// the cost grows with worlds times levels. World 0 level 1 score 37 is key "Log-W1-L2-S37".
    /// Only counts above zero become ScoreMetric entries, stored with 1-based world and level
    /// numbers and the raw score.
    /// </summary>
    public static void BuildScoreMetrics()
    {
        scoreMetricsArray = new UnityScript.Lang.Array();
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(info.worldInfoArray); i++)
        {
            for (int j = 0; j < UnityScript.Lang.Extensions.get_length(info.worldInfoArray[i].levelInfoArray); j++)
            {
                for (int k = 0; k < 0x61a8; k++)
                {
                    string key = string.Concat("Log-W", i + 1, "-L", j + 1, "-S", k);
                    int times = UnityEngine.PlayerPrefs.GetInt(key, 0);
                    if (times > 0)
                    {
                        ScoreMetric metric = new ScoreMetric();
                        metric.world = i + 1;
                        metric.level = j + 1;
                        metric.score = k;
                        metric.times = times;
                        scoreMetricsArray.Push(metric);
                    }
                }
            }
        }
    }

    public static void ClearScoreMetrics()
    {
        // The list is replaced at the start and cleared again at the end, so it is empty afterward
        // either way.
        scoreMetricsArray = new UnityScript.Lang.Array();
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(info.worldInfoArray); i++)
        {
            for (int j = 0; j < UnityScript.Lang.Extensions.get_length(info.worldInfoArray[i].levelInfoArray); j++)
            {
                // 0x61a8 is 25000 keys deleted per world and level pair, as many as BuildScoreMetrics
                // reads. The key format must match the one BuildScoreMetrics reads.
                for (int k = 0; k < 0x61a8; k++)
                {
                    string key = string.Concat("Log-W", i + 1, "-L", j + 1, "-S", k);
                    UnityEngine.PlayerPrefs.DeleteKey(key);
                }
            }
        }
        scoreMetricsArray.Clear();
    }

    /// <summary>
    /// Must follow LoadGameInfo, which fills both lists. Missing completion or posted keys read as
    /// false; a missing completion date defaults to now, and a missing repeat date keeps the stat's
    /// current dateRepeated.
    /// </summary>
    public static void LoadAchievementStatus()
    {
        for (int i = 0; i < achievementArray.length; i++)
        {
            Achievement achievement = achievementArray[i] as Achievement;
            achievement.completed = UnityEngine.PlayerPrefs.GetInt("Achievement " + achievement.name, 0) == 1;
            achievement.postedToGameCenter = UnityEngine.PlayerPrefs.GetInt("AchievementGCPosted " + achievement.name, 0) == 1;
            string dateString = UnityEngine.PlayerPrefs.GetString("AchievementDate " + achievement.name, DateTime.Now.ToString());
            // DateTime.Parse throws on a stored string it cannot read, which would stop the loop
            // before the remaining achievements are loaded.
            achievement.dateCompleted = DateTime.Parse(dateString);
        }
        for (int j = 0; j < achievementCountStatArray.length; j++)
        {
            AchievementCountStat stat = achievementCountStatArray[j] as AchievementCountStat;
            stat.count = UnityEngine.PlayerPrefs.GetInt("AchievementCount " + stat.name, 0);
            string repeatDateString = UnityEngine.PlayerPrefs.GetString("AchievementRepeatDate " + stat.name, stat.dateRepeated.ToString());
            stat.dateRepeated = DateTime.Parse(repeatDateString);
        }
    }

    /// <summary>
    /// Does nothing in the lite version or on a custom level. A first completion sets completed,
    /// stamps and saves the date, queues a notification and clears updatedRealRewards. A repeat
    /// changes something only if a count stat has the same name: its count goes up by one and is
    /// saved, so a third Quick Draw award moves the count from 1 to 2. A name with no match is
    /// ignored.
    /// </summary>
    public static void SetAchievementCompleted(string achievementName)
    {
        if (!isLiteVersion && !currentLevelInfo.custom)
        {
            // The loop does not stop at the first match, so every entry carrying this name is
            // handled.
            for (int i = 0; i < achievementArray.length; i++)
            {
                Achievement achievement = achievementArray[i] as Achievement;
                if (achievementName == achievement.name)
                {
                    if (!achievement.completed)
                    {
                        UnityEngine.Debug.Log("ACHIEVEMENT COMPLETED:" + achievement.name);
                        achievement.completed = true;
                        achievement.dateCompleted = DateTime.Now;
                        UnityEngine.PlayerPrefs.SetInt("Achievement " + achievement.name, 1);
                        UnityEngine.PlayerPrefs.SetString("AchievementDate " + achievement.name, achievement.dateCompleted.ToString());
                        achievementNotificationQueue.Push(new AchievementNotification(achievementName));
                        updatedRealRewards = false;
                    }
                    else
                    {
                        for (int j = 0; j < achievementCountStatArray.length; j++)
                        {
                            AchievementCountStat stat = achievementCountStatArray[j] as AchievementCountStat;
                            if (stat.name == achievement.name)
                            {
                                stat.dateRepeated = DateTime.Now;
                                stat.count++;
                                UnityEngine.PlayerPrefs.SetInt("AchievementCount " + achievement.name, stat.count);
                                UnityEngine.PlayerPrefs.SetString("AchievementRepeatDate " + stat.name, stat.dateRepeated.ToString());
                                UnityEngine.Debug.Log("ACHIEVEMENT REPEATED:" + achievement.name + ", Times=" + stat.count);
                                updatedRealRewards = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Needs at least seven worlds in status. A world counts as played when any of its levels has a
    /// playCount above zero; worlds 0 to 3 earn Around the World and worlds 4 to 6 earn Around the
    /// World Again. An award already earned passes through SetAchievementCompleted again, which
    /// only changes a count stat if one exists.
    /// </summary>
    public static void DetectAchievementOnLoad(int world, int level)
    {
        bool allWorldsPlayed = true;
        for (int i = 0; i < 4; i++)
        {
            bool worldPlayed = false;
            for (int j = 0; j < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[i].levelStatusArray); j++)
            {
                if (status.worldStatusArray[i].levelStatusArray[j].playCount > 0)
                {
                    worldPlayed = true;
                    break;
                }
            }
            if (!worldPlayed)
            {
                allWorldsPlayed = false;
                break;
            }
        }
        if (allWorldsPlayed)
        {
            SetAchievementCompleted("Around the World");
        }
        allWorldsPlayed = true;
        for (int k = 4; k < 7; k++)
        {
            bool worldPlayed = false;
            for (int m = 0; m < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[k].levelStatusArray); m++)
            {
                if (status.worldStatusArray[k].levelStatusArray[m].playCount > 0)
                {
                    worldPlayed = true;
                    break;
                }
            }
            if (!worldPlayed)
            {
                allWorldsPlayed = false;
                break;
            }
        }
        if (allWorldsPlayed)
        {
            SetAchievementCompleted("Around the World Again");
        }
        // Play counts of 10 or more on the level just loaded earn Practice Makes Perfect;
        // DetectAchievementOnRetry applies the same test.
        if (status.worldStatusArray[world].levelStatusArray[level].playCount >= 10)
        {
            SetAchievementCompleted("Practice Makes Perfect");
        }
    }

    /// <summary>
    /// Re-checks every award from the stored high scores and from the ScoreKeeper values of the
    /// last shot, so a new high score must already be stored in status to count. Custom levels are
    /// skipped in every score test.
    /// </summary>
    public static void DetectAchievementOnBasket()
    {
        bool allBeaten = true;
        // Each of the seven per-world blocks tests only targetScore[0], one award per world from
        // world 0 to world 6 in order.
        for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[0].levelStatusArray); level++)
        {
            if (!info.worldInfoArray[0].levelInfoArray[level].custom && (status.worldStatusArray[0].levelStatusArray[level].highScore < info.worldInfoArray[0].levelInfoArray[level].targetScore[0]))
            {
                allBeaten = false;
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Basically Brilliant");
        }
        allBeaten = true;
        for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[1].levelStatusArray); level++)
        {
            if (!info.worldInfoArray[1].levelInfoArray[level].custom && (status.worldStatusArray[1].levelStatusArray[level].highScore < info.worldInfoArray[1].levelInfoArray[level].targetScore[0]))
            {
                allBeaten = false;
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Neighborhood Know-How");
        }
        allBeaten = true;
        for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[2].levelStatusArray); level++)
        {
            if (!info.worldInfoArray[2].levelInfoArray[level].custom && (status.worldStatusArray[2].levelStatusArray[level].highScore < info.worldInfoArray[2].levelInfoArray[level].targetScore[0]))
            {
                allBeaten = false;
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Resourceful Rancher");
        }
        allBeaten = true;
        for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[3].levelStatusArray); level++)
        {
            if (!info.worldInfoArray[3].levelInfoArray[level].custom && (status.worldStatusArray[3].levelStatusArray[level].highScore < info.worldInfoArray[3].levelInfoArray[level].targetScore[0]))
            {
                allBeaten = false;
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Clever Camper");
        }
        allBeaten = true;
        for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[4].levelStatusArray); level++)
        {
            if (!info.worldInfoArray[4].levelInfoArray[level].custom && (status.worldStatusArray[4].levelStatusArray[level].highScore < info.worldInfoArray[4].levelInfoArray[level].targetScore[0]))
            {
                allBeaten = false;
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Amusement Park Pro");
        }
        allBeaten = true;
        for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[5].levelStatusArray); level++)
        {
            if (!info.worldInfoArray[5].levelInfoArray[level].custom && (status.worldStatusArray[5].levelStatusArray[level].highScore < info.worldInfoArray[5].levelInfoArray[level].targetScore[0]))
            {
                allBeaten = false;
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("City Champ");
        }
        allBeaten = true;
        for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[6].levelStatusArray); level++)
        {
            if (!info.worldInfoArray[6].levelInfoArray[level].custom && (status.worldStatusArray[6].levelStatusArray[level].highScore < info.worldInfoArray[6].levelInfoArray[level].targetScore[0]))
            {
                allBeaten = false;
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Star Player");
        }
        // Perfectionist needs an aim time above 7 with a made basket: the negated test passes for
        // 7.5 but not for exactly 7. Quick Draw needs an aim time below 1, and Basketbullet a shot
        // time below 1.
        if (!(ScoreKeeper.aimTimer <= 7f) && ScoreKeeper.madeBasket)
        {
            SetAchievementCompleted("Perfectionist");
        }
        if (!(ScoreKeeper.aimTimer >= 1f) && ScoreKeeper.madeBasket)
        {
            SetAchievementCompleted("Quick Draw");
        }
        if (!(ScoreKeeper.shotTimer >= 1f) && ScoreKeeper.madeBasket)
        {
            SetAchievementCompleted("Basketbullet");
        }
        // The three blocks for worlds 0 to 3 test tiers 0, 1 and 2 in turn, so a high score at or
        // above tier 2 on every regular level earns all three awards in one call. The inner break
        // leaves one world and the outer break stops the scan.
        allBeaten = true;
        for (int world = 0; world < 4; world++)
        {
            for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[world].levelStatusArray); level++)
            {
                if (!info.worldInfoArray[world].levelInfoArray[level].custom && (status.worldStatusArray[world].levelStatusArray[level].highScore < info.worldInfoArray[world].levelInfoArray[level].targetScore[0]))
                {
                    allBeaten = false;
                    break;
                }
            }
            if (!allBeaten)
            {
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Just a Dude");
        }
        allBeaten = true;
        for (int world = 0; world < 4; world++)
        {
            for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[world].levelStatusArray); level++)
            {
                if (!info.worldInfoArray[world].levelInfoArray[level].custom && (status.worldStatusArray[world].levelStatusArray[level].highScore < info.worldInfoArray[world].levelInfoArray[level].targetScore[1]))
                {
                    allBeaten = false;
                    break;
                }
            }
            if (!allBeaten)
            {
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Almost Perfect");
        }
        allBeaten = true;
        for (int world = 0; world < 4; world++)
        {
            for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[world].levelStatusArray); level++)
            {
                if (!info.worldInfoArray[world].levelInfoArray[level].custom && (status.worldStatusArray[world].levelStatusArray[level].highScore < info.worldInfoArray[world].levelInfoArray[level].targetScore[2]))
                {
                    allBeaten = false;
                    break;
                }
            }
            if (!allBeaten)
            {
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Perfect Dude");
        }
        allBeaten = true;
        // Worlds 4 to 6 repeat the same three tier tests for the Part 2 awards; the first level
        // that falls short is logged with its score and target.
        for (int world = 4; world < 7; world++)
        {
            for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[world].levelStatusArray); level++)
            {
                if (!info.worldInfoArray[world].levelInfoArray[level].custom && (status.worldStatusArray[world].levelStatusArray[level].highScore < info.worldInfoArray[world].levelInfoArray[level].targetScore[0]))
                {
                    allBeaten = false;
                    UnityEngine.Debug.Log(string.Concat(new object[] { "LEVEL WORLD", world, " LEVEL ", level, " highscore=", status.worldStatusArray[world].levelStatusArray[level].highScore, " targetscore=", info.worldInfoArray[world].levelInfoArray[level].targetScore[0] }));
                    break;
                }
            }
            if (!allBeaten)
            {
                break;
            }
        }
        if (allBeaten)
        {
            UnityEngine.Debug.Log("Just a dude 2");
            SetAchievementCompleted("Just a Dude Part 2");
        }
        allBeaten = true;
        for (int world = 4; world < 7; world++)
        {
            for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[world].levelStatusArray); level++)
            {
                if (!info.worldInfoArray[world].levelInfoArray[level].custom && (status.worldStatusArray[world].levelStatusArray[level].highScore < info.worldInfoArray[world].levelInfoArray[level].targetScore[1]))
                {
                    allBeaten = false;
                    break;
                }
            }
            if (!allBeaten)
            {
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Almost Perfect Part 2");
        }
        allBeaten = true;
        for (int world = 4; world < 7; world++)
        {
            for (int level = 0; level < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[world].levelStatusArray); level++)
            {
                if (!info.worldInfoArray[world].levelInfoArray[level].custom && (status.worldStatusArray[world].levelStatusArray[level].highScore < info.worldInfoArray[world].levelInfoArray[level].targetScore[2]))
                {
                    allBeaten = false;
                    break;
                }
            }
            if (!allBeaten)
            {
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Perfect Dude Part 2");
        }
        allBeaten = true;
        // Needs at least five character entries; characters 0 to 4 must all have madeBasket set.
        for (int character = 0; character < 5; character++)
        {
            if (!status.characterStatusArray[character].madeBasket)
            {
                allBeaten = false;
                break;
            }
        }
        if (allBeaten)
        {
            SetAchievementCompleted("Team Player");
        }
        // Moonshot needs a made basket with at least three air bonuses counted.
        if (ScoreKeeper.madeBasket && (ScoreKeeper.airBonusCounter >= 3))
        {
            SetAchievementCompleted("Moonshot");
        }
        if (ScoreKeeper.madeBasket && ScoreKeeper.IsNothingButNet())
        {
            SetAchievementCompleted("Nothin' But Net");
        }
        UnityEngine.Debug.Log("Multiplier=" + ScoreKeeper.multiplier);
        // Balloony needs a multiplier of 3.5 or more with a made basket.
        if (!(ScoreKeeper.multiplier < 3.5f) && ScoreKeeper.madeBasket)
        {
            SetAchievementCompleted("Balloony");
        }
    }

    public static void DetectAchievementOnRetry(int world, int level)
    {
        if (status.worldStatusArray[world].levelStatusArray[level].playCount >= 10)
        {
            SetAchievementCompleted("Practice Makes Perfect");
        }
    }

    /// <summary>
    /// Awarded on every call with no condition of its own; SetAchievementCompleted still applies
    /// its lite-version and custom-level checks.
    /// </summary>
    public static void DetectAchievementOnMultiplayerGameFinished()
    {
        SetAchievementCompleted("Passketball");
    }

    public static FacebookStateEnum GetFacebookState()
    {
        return facebookState;
    }

    /// <summary>
    /// Stores the new state, then runs that state's entry action: LoggingIn opens the login dialog
    /// and SendingMessage opens the post dialog for the first queued message. RetrievingUserName
    /// only logs, and other states have no action, so the state holds until a callback or
    /// UpdateFakeFacebook moves it.
    /// </summary>
    public static void SetFacebookState(FacebookStateEnum newFacebookState)
    {
        UnityEngine.Debug.Log("SET FACEBOOK STATE: OLD=" + facebookState + ", NEW=" + newFacebookState);
        facebookState = newFacebookState;
        switch (facebookState)
        {
            case FacebookStateEnum.LoggingIn:
                UnityEngine.Debug.Log("FacebookAndroid.showLoginDialog()");
                FacebookAndroid.showLoginDialog();
                return;

            case FacebookStateEnum.RetrievingUserName:
                UnityEngine.Debug.Log("FacebookBinding.getLoggedinUsersName() ?");
                return;

            case FacebookStateEnum.SendingMessage:
                {
                    // Requires a message at index 0 of the queue when this state is entered.
                    FacebookMessage message = facebookMessageQueue[0] as FacebookMessage;
                    UnityEngine.Debug.Log(string.Concat(new object[] { "FacebookAndroid.showPostMessageDialogWithOptions(", message.link, ",", message.linkDescription, ",", message.imageLink, ",", message.caption, ")" }));
                    FacebookAndroid.showPostMessageDialogWithOptions(message.link, message.linkDescription, message.imageLink, message.caption);
                    return;
                }
        }
    }

    public static TwitterStateEnum GetTwitterState()
    {
        return twitterState;
    }

    /// <summary>
    /// Stores the new state, then runs its entry action: AskingForUsernameAndPassword opens the
    /// login dialog, the two asking-for-post states show a Post/Cancel alert and raise
    /// twitterAlertPopupOn, and SendingMessage posts the text of the first queued message.
    /// LoggingIn has no action and waits for OnTwitterLogin or OnTwitterLoginFailed.
    /// </summary>
    public static void SetTwitterState(TwitterStateEnum newTwitterState)
    {
        UnityEngine.Debug.Log("SET TWITTER STATE: OLD=" + twitterState + ", NEW=" + newTwitterState);
        twitterState = newTwitterState;
        switch (twitterState)
        {
            case TwitterStateEnum.AskingForUsernameAndPassword:
                TwitterAndroid.showLoginDialog();
                return;

            case TwitterStateEnum.LoggingIn:
                UnityEngine.Debug.Log("SetTwitterState LoggingIn stub");
                return;

            case TwitterStateEnum.AskingForAchievementPost:
                twitterAlertPopupOn = true;
                EtceteraAndroid.showAlert("Twitter", "Post your achievement?", "Post", "Cancel");
                return;

            case TwitterStateEnum.AskingForHighScorePost:
                twitterAlertPopupOn = true;
                EtceteraAndroid.showAlert("Twitter", "Post your high score?", "Post", "Cancel");
                return;

            case TwitterStateEnum.SendingMessage:
                {
                    TwitterMessage message = twitterMessageQueue[0] as TwitterMessage;
                    UnityEngine.Debug.Log("Sending Twitter message:" + message.message);
                    TwitterAndroid.postUpdate(message.message);
                    return;
                }
        }
    }

    /// <summary>
    /// Receives the label of the pressed button. Only "Post" allows posting, so pressing "Ok" on a
    /// result alert also sets twitterAllowPost to false; "Quit" also ends the application. Either
    /// way the popup flag drops, which lets UpdateTwitter act on the choice.
    /// </summary>
    public static void alertButtonClickedEvent(string positiveButton)
    {
        if (positiveButton == "Post")
        {
            twitterAllowPost = true;
        }
        else
        {
            twitterAllowPost = false;
        }
        twitterAlertPopupOn = false;
        if (positiveButton == "Quit")
        {
            UnityEngine.Application.Quit();
        }
    }

    /// <summary>
    /// Dismissing the alert counts as declining the post.
    /// </summary>
    public static void alertCancelledEvent()
    {
        twitterAllowPost = false;
        twitterAlertPopupOn = false;
    }

    /// <summary>
    /// Ignored unless a login is in progress; then sends the queued message if one exists, else
    /// returns to Idle.
    /// </summary>
    public static void OnTwitterLogin()
    {
        UnityEngine.Debug.Log("TWITTER: LOGIN");
        if (twitterState == TwitterStateEnum.LoggingIn)
        {
            if (twitterMessageQueue.length > 0)
            {
                SetTwitterState(TwitterStateEnum.SendingMessage);
            }
            else
            {
                SetTwitterState(TwitterStateEnum.Idle);
            }
        }
    }

    /// <summary>
    /// Clears the queue, so a message waiting for the login is dropped.
    /// </summary>
    public static void OnTwitterLoginFailed()
    {
        UnityEngine.Debug.Log("TWITTER: LOGIN FAILED");
        if (twitterState == TwitterStateEnum.LoggingIn)
        {
            WebView.onTwitterLoginFailed();
            twitterMessageQueue.Clear();
            SetTwitterState(TwitterStateEnum.Idle);
        }
    }

    /// <summary>
    /// Shows a confirmation alert, which raises twitterAlertPopupOn again until dismissed, then
    /// empties the queue and returns to Idle.
    /// </summary>
    public static void OnTwitterPost()
    {
        UnityEngine.Debug.Log("TWITTER: POST");
        if (twitterState == TwitterStateEnum.SendingMessage)
        {
            twitterAlertPopupOn = true;
            EtceteraAndroid.showAlert("Twitter", "Post Successful", "Ok");
            twitterMessageQueue.Clear();
            SetTwitterState(TwitterStateEnum.Idle);
        }
    }

    /// <summary>
    /// Same steps as OnTwitterPost with a failure message; the queued message is discarded, not
    /// retried.
    /// </summary>
    public static void OnTwitterPostFailed()
    {
        UnityEngine.Debug.Log("TWITTER: TWITTER POST FAILED");
        if (twitterState == TwitterStateEnum.SendingMessage)
        {
            twitterAlertPopupOn = true;
            EtceteraAndroid.showAlert("Twitter", "Post failed", "Ok");
            twitterMessageQueue.Clear();
            SetTwitterState(TwitterStateEnum.Idle);
        }
    }

    /// <summary>
    /// Polled driver for Twitter: AskingForUsernameAndPassword moves straight on to LoggingIn, and
    /// in the two asking-for-post states it waits until the alert closes, then posts, logs in
    /// first, or drops the queue if posting was declined. Idle and SendingMessage need no polling
    /// and fall through.
    /// </summary>
    public static void UpdateTwitter()
    {
        // A local copy that hides the field; the SetTwitterState calls below change the field, not
        // this copy.
        TwitterStateEnum twitterState = DPGame.twitterState;
        switch (twitterState)
        {
            case TwitterStateEnum.AskingForUsernameAndPassword:
                SetTwitterState(TwitterStateEnum.LoggingIn);
                break;

            case TwitterStateEnum.LoggingIn:
                break;

            default:
                if ((twitterState != TwitterStateEnum.AskingForHighScorePost) && (twitterState != TwitterStateEnum.AskingForAchievementPost))
                {
                    break;
                }
                if (!twitterAlertPopupOn)
                {
                    if (twitterAllowPost)
                    {
                        // In these two states both state checks always pass, so the choice rests
                        // on isLoggedIn: logged out opens the login dialog, logged in posts at
                        // once.
                        bool isLoggedIn = TwitterAndroid.isLoggedIn();
                        if (!isLoggedIn && ((GetTwitterState() != TwitterStateEnum.LoggingIn) && (GetTwitterState() != TwitterStateEnum.AskingForUsernameAndPassword)))
                        {
                            SetTwitterState(TwitterStateEnum.AskingForUsernameAndPassword);
                        }
                        else
                        {
                            SetTwitterState(TwitterStateEnum.SendingMessage);
                        }
                    }
                    else
                    {
                        twitterMessageQueue.Clear();
                        SetTwitterState(TwitterStateEnum.Idle);
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Ignored unless a login is in progress; then sends the queued message if one exists, else
    /// returns to Idle.
    /// </summary>
    public static void OnFacebookLogin()
    {
        UnityEngine.Debug.Log("FACEBOOK: LOGIN");
        if (facebookState == FacebookStateEnum.LoggingIn)
        {
            if (facebookMessageQueue.length > 0)
            {
                SetFacebookState(FacebookStateEnum.SendingMessage);
            }
            else
            {
                SetFacebookState(FacebookStateEnum.Idle);
            }
        }
    }

    public static void OnFacebookLoginFailed()
    {
        UnityEngine.Debug.Log("FACEBOOK: LOGIN FAILED");
        if (facebookState == FacebookStateEnum.LoggingIn)
        {
            facebookMessageQueue.Clear();
            SetFacebookState(FacebookStateEnum.Idle);
        }
    }

    /// <summary>
    /// Stores the name only while the state is RetrievingUserName; a late or repeated callback in
    /// any other state is ignored.
    /// </summary>
    public static void OnFacebookReceivedUsername(string newUserName)
    {
        UnityEngine.Debug.Log("FACEBOOK: RECEIVED USERNAME");
        if (facebookState == FacebookStateEnum.RetrievingUserName)
        {
            facebookUserName = newUserName;
            if (facebookMessageQueue.length > 0)
            {
                SetFacebookState(FacebookStateEnum.SendingMessage);
            }
            else
            {
                SetFacebookState(FacebookStateEnum.Idle);
            }
        }
    }

    public static void OnFacebookUsernameRequestFailed()
    {
        UnityEngine.Debug.Log("FACEBOOK: USERNAME REQUEST FAILED");
        if (facebookState == FacebookStateEnum.RetrievingUserName)
        {
            facebookMessageQueue.Clear();
            SetFacebookState(FacebookStateEnum.Idle);
        }
    }

    /// <summary>
    /// The queue is cleared before the length test, so the test sees zero and the state becomes
    /// Idle.
    /// </summary>
    public static void OnFacebookDialogCompleted()
    {
        UnityEngine.Debug.Log("FACEBOOK: DIALOG COMPLETED");
        if (facebookState == FacebookStateEnum.SendingMessage)
        {
            facebookMessageQueue.Clear();
            if (facebookMessageQueue.length > 0)
            {
                SetFacebookState(FacebookStateEnum.SendingMessage);
            }
            else
            {
                SetFacebookState(FacebookStateEnum.Idle);
            }
        }
    }

    public static void OnFacebookDialogFailed()
    {
        UnityEngine.Debug.Log("FACEBOOK: DIALOG FAILED");
        if (facebookState == FacebookStateEnum.SendingMessage)
        {
            facebookMessageQueue.Clear();
            SetFacebookState(FacebookStateEnum.Idle);
        }
    }

    /// <summary>
    /// Same clear-then-test order as OnFacebookDialogCompleted, ending in Idle.
    /// </summary>
    public static void OnFacebookDialogDidntComplete()
    {
        UnityEngine.Debug.Log("FACEBOOK: DIALOG DIDNT COMPLETE");
        if (facebookState == FacebookStateEnum.SendingMessage)
        {
            facebookMessageQueue.Clear();
            if (facebookMessageQueue.length > 0)
            {
                SetFacebookState(FacebookStateEnum.SendingMessage);
            }
            else
            {
                SetFacebookState(FacebookStateEnum.Idle);
            }
        }
    }

    /// <summary>
    /// Moves the Facebook state machine by calling its success callbacks itself: each call adds
    /// 0.016 to a shared timer and, once it passes 2 (after about 125 calls), resets the timer and
    /// fires the callback for the current state. The timer is reset only when a callback fires, so
    /// time counted in one state carries into the next.
    /// </summary>
    public static void UpdateFakeFacebook()
    {
        switch (facebookState)
        {
            case FacebookStateEnum.LoggingIn:
                fakeFacebookTimer += 0.016f;
                if (fakeFacebookTimer > 2f)
                {
                    fakeFacebookTimer = 0f;
                    OnFacebookLogin();
                }
                return;

            case FacebookStateEnum.RetrievingUserName:
                fakeFacebookTimer += 0.016f;
                if (fakeFacebookTimer > 2f)
                {
                    fakeFacebookTimer = 0f;
                    OnFacebookReceivedUsername("TestName");
                }
                return;

            case FacebookStateEnum.SendingMessage:
                fakeFacebookTimer += 0.016f;
                if (fakeFacebookTimer > 2f)
                {
                    fakeFacebookTimer = 0f;
                    OnFacebookDialogCompleted();
                }
                return;
        }
    }

    /// <summary>
    /// Settles Twitter states on the next call: a login always goes to the failure path, clearing
    /// the queue, and a send always goes to the success path, showing its alert.
    /// </summary>
    public static void UpdateFakeTwitter()
    {
        TwitterStateEnum state = twitterState;
        if (state == TwitterStateEnum.LoggingIn)
        {
            OnTwitterLoginFailed();
        }
        else if (state == TwitterStateEnum.SendingMessage)
        {
            OnTwitterPost();
        }
    }

    /// <summary>
    /// Linear search of the loaded achievement info; returns the first entry with an equal name, or
    /// null when none matches.
    /// </summary>
    public static AchievementInfo GetAchievementInfoByName(string name)
    {
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(info.achievementInfoArray); i++)
        {
            AchievementInfo achievementInfo = info.achievementInfoArray[i];
            if (achievementInfo.name == name)
            {
                return achievementInfo;
            }
        }
        return null;
    }

    public static void PostAdTimes()
    {
    }

    public static void PostAdTime(string adName)
    {
    }

    /// <summary>
    /// Unlocks and saves every world and level key by key; status.allLevelsUnlocked is neither set
    /// nor saved.
    /// </summary>
    public static void UnlockAllLevels()
    {
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(status.worldStatusArray); i++)
        {
            status.worldStatusArray[i].locked = false;
            SaveWorldLockedState(i);
            for (int j = 0; j < UnityScript.Lang.Extensions.get_length(status.worldStatusArray[i].levelStatusArray); j++)
            {
                status.worldStatusArray[i].levelStatusArray[j].locked = false;
                SaveLevelLockedState(i, j);
            }
        }
    }

    /// <summary>
    /// Only starts the request and raises waitingForTickerResponse; the WWW object stays in
    /// tickerWWW for polling, and each call replaces the one before it.
    /// </summary>
    public static void UpdateTickerCacheFromJSon()
    {
        string tickerJSonURL = "http://twitter.com/favorites/britetra.rss";
        tickerWWW = new UnityEngine.WWW(tickerJSonURL);
        waitingForTickerResponse = true;
    }
}
