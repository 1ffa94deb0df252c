/// <summary>The upgrade buttons' arguments, in GuiControl's switch order.</summary>
public enum UpgradeTypes
{
    MoveSpeed, BulletSpeed, FireTime, Damage, HealthGain, MaxHealth
}
