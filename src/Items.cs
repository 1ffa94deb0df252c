/*
 * Holds game tuning values and saved settings. StaticEnemyObj carries a shape enemy's health,
 * score reward and health reward. Items' BulletObj and StaticEnemyObj properties build a new
 * object on every read, so changing a result does not affect later reads. The int properties are
 * fixed constants, and IsNoAds, LastLevel, lastUsedName and HighScore read and write PlayerPrefs
 * under fixed keys.
 */
using UnityEngine;


public class StaticEnemyObj
{
    /// <summary>
    /// Defaults: 5 health, a score reward of 50 and no health reward.
    /// </summary>
    public StaticEnemyObj()
    {
        live = 5f;
        reScore = 50;
        reHealth = 0;
    }
    public StaticEnemyObj(float _live, int _reScore, int _reHealth)
    {
        live = _live;
        reScore = _reScore;
        reHealth = _reHealth;
    }

    public float live { get; set; }
    public int reScore { get; set; }
    public int reHealth { get; set; }
}
public class Items
{

    /// <summary>
    /// PlayerPrefs has no bool type, so the flag is stored as 0 or 1; any non-zero value reads
    /// true, and a missing key reads false.
    /// </summary>
    public static bool IsNoAds
    {
        get
        {
            return (PlayerPrefs.GetInt("isnoads", 0) != 0);
        }
        set
        {
            PlayerPrefs.SetInt("isnoads", value ? 1 : 0);
        }
    }

    /// <summary>
    /// Reads 0 when nothing has been saved.
    /// </summary>
    public static int LastLevel
    {
        get
        {
            return PlayerPrefs.GetInt("lastLevel", 0);
        }
        set
        {
            PlayerPrefs.SetInt("lastLevel", value);
        }
    }

    /// <summary>
    /// BulletObj's constructor defines what each argument means; every gun here passes Vector3.zero
    /// as the fourth.
    /// </summary>
    public static BulletObj BulletOfDefaultGun
    {
        get
        {
            return new BulletObj(2.85f, 9.31f, 2.2f, Vector3.zero, 0.65f, 1f, 2.2f, 3);
        }
    }
    /// <summary>
    /// Across the groups that follow, the seventh argument steps down from 2.2 for the default gun
    /// to 2.07, then 1.95, then 1.83.
    /// </summary>
    public static BulletObj BulletOfLargeFrontGun
    {
        get
        {
            return new BulletObj(2.45f, 10.5f, 2.4f, Vector3.zero, 0.35f, 1.3f, 2.07f, 4);
        }
    }
    public static BulletObj BulletOfTwoTileGun
    {
        get
        {
            return new BulletObj(2.8f, 6.5f, 2f, Vector3.zero, 0.43f, 0.9f, 2.07f, 2);
        }
    }
    public static BulletObj BulletOfcifteGr1
    {
        get
        {
            return new BulletObj(3.4f, 8.2f, 2f, Vector3.zero, 0.6f, 1.1f, 2.07f, 1);
        }
    }
    public static BulletObj BulletOflongThinGun
    {
        get
        {
            return new BulletObj(3.6f, 18f, 3f, Vector3.zero, 0.7f, 1.1f, 2.07f, 4);
        }
    }

    public static BulletObj BulletOfTripleOneSide
    {
        get
        {
            return new BulletObj(2.8f, 6.5f, 1.8f, Vector3.zero, 0.45f, 0.85f, 1.95f, 2);
        }
    }
    public static BulletObj BulletOfTripleEqualAngle
    {
        get
        {
            return new BulletObj(2.4f, 7.5f, 2f, Vector3.zero, 0.35f, 1.3f, 1.95f, 4);
        }
    }
    public static BulletObj BulletOfTripleTwoOne
    {
        get
        {
            return new BulletObj(3.4f, 8.2f, 1.8f, Vector3.zero, 0.6f, 1.1f, 1.95f, 1);
        }
    }

    public static BulletObj BulletOfFourTileGun
    {
        get
        {
            return new BulletObj(2.4f, 7.5f, 1.8f, Vector3.zero, 0.35f, 1.3f, 1.83f, 1);
        }
    }
    public static BulletObj BulletOfFourTwoTwo
    {
        get
        {
            return new BulletObj(3.4f, 8.2f, 1.6f, Vector3.zero, 0.6f, 1.1f, 1.83f, 2);
        }
    }
    public static BulletObj BulletOfFourthreeOne
    {
        get
        {
            return new BulletObj(2.8f, 6.5f, 1.6f, Vector3.zero, 0.45f, 0.9f, 1.83f, 4);
        }
    }

    public static BulletObj BulletOfFive2same3equal
    {
        get
        {
            return new BulletObj(2.4f, 7.8f, 1.8f, Vector3.zero, 0.35f, 1.3f, 1.83f, 4);
        }
    }
    public static BulletObj BulletOfFive3same2same
    {
        get
        {
            return new BulletObj(3.4f, 8.5f, 1.6f, Vector3.zero, 0.6f, 1.1f, 1.83f, 1);
        }
    }
    public static BulletObj BulletOfFive3fan2fan
    {
        get
        {
            return new BulletObj(2.8f, 6.8f, 1.6f, Vector3.zero, 0.45f, 0.9f, 1.83f, 2);
        }
    }
    public static BulletObj BulletOfFive4fun1
    {
        get
        {
            return new BulletObj(2.95f, 8.5f, 2.3f, Vector3.zero, 0.6f, 1f, 1.83f, 2);
        }
    }

    public static BulletObj BulletOfSixThreeEqual
    {
        get
        {
            return new BulletObj(2.4f, 8.1f, 1.8f, Vector3.zero, 0.35f, 1.3f, 1.83f, 4);
        }
    }
    public static BulletObj BulletOfSix4same2same
    {
        get
        {
            return new BulletObj(3.4f, 8.8f, 1.6f, Vector3.zero, 0.6f, 1.1f, 1.83f, 1);
        }
    }
    public static BulletObj BulletOfSix5fan1
    {
        get
        {
            return new BulletObj(2.95f, 9f, 2.2f, Vector3.zero, 0.6f, 1f, 1.83f, 2);
        }
    }
    public static BulletObj BulletOfSix4fan2fan
    {
        get
        {
            return new BulletObj(2.8f, 7.1f, 1.6f, Vector3.zero, 0.45f, 0.9f, 1.83f, 2);
        }
    }

    /// <summary>
    /// Health here is separate from the MaxHeath constants below (triangle 30 against 23), so
    /// editing one leaves the other unchanged.
    /// </summary>
    public static StaticEnemyObj SeTriange
    {
        get
        {
            return new StaticEnemyObj(30f, 45, 0);
        }
    }
    public static StaticEnemyObj SeSquare
    {
        get
        {
            return new StaticEnemyObj(10f, 10, 0);
        }
    }
    public static StaticEnemyObj SePentagon
    {
        get
        {
            return new StaticEnemyObj(45f, 80, 0);
        }
    }
    public static StaticEnemyObj SeHexagon
    {
        get
        {
            return new StaticEnemyObj(70, 140, 0);
        }
    }

    /// <summary>
    /// Fixed values that are not derived from the StaticEnemyObj properties above.
    /// </summary>
    public static int TriangeMaxHeath
    {
        get
        {
            return 23;
        }
    }

    public static int SquareMaxHeath
    {
        get
        {
            return 9;
        }
    }

    public static int PentagonMaxHeath
    {
        get
        {
            return 35;
        }
    }

    public static int HexagonMaxHeath
    {
        get
        {
            return 65;
        }
    }

    /// <summary>
    /// Experience rewards equal reScore for the triangle, square and hexagon, but the pentagon
    /// gives 75 against a reScore of 80.
    /// </summary>
    public static int TriangeExp
    {
        get
        {
            return 45;
        }
    }

    public static int SquareExp
    {
        get
        {
            return 10;
        }
    }

    public static int PentagonExp
    {
        get
        {
            return 75;
        }
    }

    public static int HexagonExp
    {
        get
        {
            return 140;
        }
    }

    /// <summary>
    /// The thresholds rise 10, 25, 45, 60, 80; EnemyControl.IncreaseEnemyType uses its own tier
    /// bounds rather than these.
    /// </summary>
    public static int LevelToUpgrede2tile
    {
        get
        {
            return 10;
        }
    }
    public static int LevelToUpgrede3tile
    {
        get
        {
            return 25;
        }
    }
    public static int LevelToUpgrede4tile
    {
        get
        {
            return 45;
        }
    }
    public static int LevelToUpgrede5tile
    {
        get
        {
            return 60;
        }
    }
    public static int LevelToUpgrede6tile
    {
        get
        {
            return 80;
        }
    }
    /// <summary>
    /// Returns a fixed default string when no name has been saved.
    /// </summary>
    public static string lastUsedName
    {
        get
        {
            return PlayerPrefs.GetString("playerName", "Ion");
        }
        set
        {
            PlayerPrefs.SetString("playerName", value);
        }
    }
    /// <summary>
    /// Reads 0 until something is saved; the setter overwrites unconditionally, so keeping the
    /// higher score is left to the caller.
    /// </summary>
    public static int HighScore
    {
        get
        {
            return PlayerPrefs.GetInt("highScore", 0);
        }
        set
        {
            PlayerPrefs.SetInt("highScore", value);
        }
    }
}
