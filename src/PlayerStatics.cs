/*
 * Tracks one tank's progression: AddExp raises the level against running sums of
 * GameManager.instance.levelLimits, a tank at level L may spend L upgrade points, and Upgrade or
 * RandomUpgrade spends them across six stat counts. ApplyUpgrades recomputes bulletObj, healthGain
 * and maxLive from the gun's preset and those counts. Gun tiers tie levels to guns, and
 * RandomUpgrade moves to a random gun of a newly reached tier.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A tank's health, exp, level, spent upgrade points and gun. Level L starts at the sum of
/// levelLimits[0] to [L-2], the last limit repeating past the list, and gives L upgrade points.
/// </summary>
public class PlayerStatics
{
    const float BaseMaxLive = 100f;
    const float BaseHealthGain = 1f;
    const int MaxUpgradePerStat = 10;
    /// <summary>The first gun of each tier, then one past the last gun.</summary>
    static readonly int[] TierFirstGun = { 0, 1, 5, 8, 11, 15, 19 };

    public float live;
    public float maxLive;
    /// <summary>Health regained each second.</summary>
    public float healthGain;
    public int level;
    public int totalExp;
    public int usedUpGradeCount;
    public int upMoveSpeedCount, upBulletSpeedCount, upFireTimeCount, upDamageCount, upHealthGainCount, upMaxHealthCount;
    public GunTypes gunType;
    public BulletObj bulletObj;
    /// <summary>
    /// True after RandomUpgrade has moved to a gun of a higher tier; ResetPlayerStats clears it.
    /// </summary>
    public bool doUpgrade;

    public PlayerStatics()
    {
        ResetPlayerStats();
    }

    public void ResetPlayerStats()
    {
        level = 1;
        totalExp = 0;
        usedUpGradeCount = 0;
        upMoveSpeedCount = upBulletSpeedCount = upFireTimeCount = upDamageCount = upHealthGainCount = upMaxHealthCount = 0;
        doUpgrade = false;
        // Runs before the refill below because it sets maxLive; gunType is left as it is, so the
        // current gun keeps its preset.
        ApplyUpgrades();
        live = maxLive;
    }

    public void AddExp(int exp)
    {
        totalExp += exp;
        // Loops so one award can pass several levels: with levelLimits {100, 200}, levels 2, 3 and
        // 4 start at 100, 300 and 500, and 350 exp from level 1 ends at level 3. levelLimits must
        // hold at least one entry.
        while (totalExp >= LevelStart(level + 1))
            level++;
    }

    static int LevelStart(int targetLevel)
    {
        List<int> limits = GameManager.instance.levelLimits;
        int sum = 0;
        for (int i = 0; i < targetLevel - 1; i++)
            sum += i < limits.Count ? limits[i] : limits[limits.Count - 1];
        return sum;
    }

    /// <summary>The gun tier that a level has reached, 1 to 6.</summary>
    public static int TierOfLevel(int level)
    {
        int tier = 1;
        foreach (int tierLevel in new[] { Items.LevelToUpgrede2tile, Items.LevelToUpgrede3tile, Items.LevelToUpgrede4tile, Items.LevelToUpgrede5tile, Items.LevelToUpgrede6tile })
        {
            if (level >= tierLevel) tier++;
        }
        return tier;
    }

    /// <summary>The tier of a gun, 1 to 6.</summary>
    public static int TierOfGun(GunTypes gun)
    {
        // The tier is the index of the first TierFirstGun entry above the gun: gun 6 passes 1 and
        // 5 and stops at 8, so tier 3. Gun values of 19 or more run off the table and throw.
        int tier = 1;
        while ((int)gun >= TierFirstGun[tier]) tier++;
        return tier;
    }

    public void HealthGain()
    {
        if (live < maxLive)
            live = Mathf.Min(maxLive, live + healthGain * Time.deltaTime);
    }

    /// <summary>
    /// No cap is checked here, and a value outside the six still uses a point. Max health adds 10
    /// to live first, so when ApplyUpgrades raises maxLive by 10, current health rises with it.
    /// </summary>
    public void Upgrade(int upgradeType)
    {
        switch ((UpgradeTypes)upgradeType)
        {
            case UpgradeTypes.MoveSpeed: upMoveSpeedCount++; break;
            case UpgradeTypes.BulletSpeed: upBulletSpeedCount++; break;
            case UpgradeTypes.FireTime: upFireTimeCount++; break;
            case UpgradeTypes.Damage: upDamageCount++; break;
            case UpgradeTypes.HealthGain: upHealthGainCount++; break;
            case UpgradeTypes.MaxHealth: upMaxHealthCount++; live += 10f; break;
        }
        usedUpGradeCount++;
        ApplyUpgrades();
    }

    int UpgradeCount(int upgradeType)
    {
        // Same order as UpgradeTypes, so the index names the same stat as Upgrade's switch; 0 to 5
        // only.
        int[] counts = { upMoveSpeedCount, upBulletSpeedCount, upFireTimeCount, upDamageCount, upHealthGainCount, upMaxHealthCount };
        return counts[upgradeType];
    }

    /// <summary>The gun's preset with the points spent applied to it, and the health stats.</summary>
    void ApplyUpgrades()
    {
        bulletObj = GunPreset(gunType);
        bulletObj.moveSpeed += 0.1f * upMoveSpeedCount;
        bulletObj.bulletSpeed += 0.15f * upBulletSpeedCount;
        // Each fire-time point takes 5% off the preset's fireTime, so 10 points halve it; each
        // damage point adds 10%, so 10 double it.
        bulletObj.fireTime *= 1f - 0.05f * upFireTimeCount;
        bulletObj.damage *= 1f + 0.1f * upDamageCount;
        healthGain = BaseHealthGain + 0.5f * upHealthGainCount;
        // Max health runs from 100 with no points to 200 at the cap of 10.
        maxLive = BaseMaxLive + 10f * upMaxHealthCount;
        live = Mathf.Min(live, maxLive);
    }

    /// <summary>Spends the free points on random stats under their cap, and takes a gun of a newly reached tier.</summary>
    public void RandomUpgrade()
    {
        // Stops when the level's points or all 60 are spent; a draw on a capped stat spends
        // nothing and draws again.
        while (usedUpGradeCount < level && usedUpGradeCount < 6 * MaxUpgradePerStat)
        {
            int upgradeType = Random.Range(0, 6);
            if (UpgradeCount(upgradeType) < MaxUpgradePerStat)
                Upgrade(upgradeType);
        }
        int tier = TierOfLevel(level);
        doUpgrade = tier > TierOfGun(gunType);
        // Picks from the reached tier's whole range, skipping any tier between: reaching tier 3
        // gives Range(5, 8), so gun 5, 6 or 7.
        if (doUpgrade)
            UpgradeGunType((GunTypes)Random.Range(TierFirstGun[tier - 1], TierFirstGun[tier]));
    }

    /// <summary>
    /// Sets the bare preset: spent points are not applied until ApplyUpgrades next runs, unlike
    /// UpgradeGunType.
    /// </summary>
    public void ChanegGunType(GunTypes gun)
    {
        gunType = gun;
        bulletObj = GunPreset(gun);
    }

    public void UpgradeGunType(GunTypes gun)
    {
        gunType = gun;
        ApplyUpgrades();
    }

    static BulletObj GunPreset(GunTypes gun)
    {
        switch (gun)
        {
            case GunTypes.LargeFrontGun: return Items.BulletOfLargeFrontGun;
            case GunTypes.TwoTileGun: return Items.BulletOfTwoTileGun;
            case GunTypes.cifteGr1: return Items.BulletOfcifteGr1;
            case GunTypes.longThinGun: return Items.BulletOflongThinGun;
            case GunTypes.TripleOneSide: return Items.BulletOfTripleOneSide;
            case GunTypes.TripleEqualAngle: return Items.BulletOfTripleEqualAngle;
            case GunTypes.TripleTwoOne: return Items.BulletOfTripleTwoOne;
            case GunTypes.FourTileGun: return Items.BulletOfFourTileGun;
            case GunTypes.FourTwoTwo: return Items.BulletOfFourTwoTwo;
            case GunTypes.FourthreeOne: return Items.BulletOfFourthreeOne;
            case GunTypes.Five2same3equal: return Items.BulletOfFive2same3equal;
            case GunTypes.Five3same2same: return Items.BulletOfFive3same2same;
            case GunTypes.Five3fan2fan: return Items.BulletOfFive3fan2fan;
            case GunTypes.Five4fun1: return Items.BulletOfFive4fun1;
            case GunTypes.SixThreeEqual: return Items.BulletOfSixThreeEqual;
            case GunTypes.Six4same2same: return Items.BulletOfSix4same2same;
            case GunTypes.Six5fan1: return Items.BulletOfSix5fan1;
            case GunTypes.Six4fan2fan: return Items.BulletOfSix4fan2fan;
            default: return Items.BulletOfDefaultGun;
        }
    }
}
