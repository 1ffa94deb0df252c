/// <summary>
/// The guns in the order of Items' presets, grouped by tier as the blank lines there group them; the
/// ints are the gun buttons' arguments and the weaponPrefabs index.
/// </summary>
public enum GunTypes
{
    defaultGun,
    LargeFrontGun, TwoTileGun, cifteGr1, longThinGun,
    TripleOneSide, TripleEqualAngle, TripleTwoOne,
    FourTileGun, FourTwoTwo, FourthreeOne,
    Five2same3equal, Five3same2same, Five3fan2fan, Five4fun1,
    SixThreeEqual, Six4same2same, Six5fan1, Six4fan2fan
}
