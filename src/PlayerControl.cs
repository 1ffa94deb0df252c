/*
 * Drives the local player each frame from the move and fire joysticks. It accelerates and decays
 * velocity, clamps Position to a 0 to 49.5 square, and turns toward the fire direction at a capped
 * rate. It raises TrySpawningBullet when the fire cooldown ends. It also flashes red on damage,
 * animates the level bar and opens gun panels when a tier is crossed.
 */
using UnityEngine;

public class PlayerControl : Player {

	public float MovementSpeed = 2f;
	private float TurnRate = 750f;
	private float MoveDecay = 0.96f;
	public BulletObj playerBulletObj = new BulletObj();
	private BulletObj playerBullerDefault = new BulletObj();
	public Transform tr1;
	public Transform tr2;
	public Transform tr3;
	private bool showLevelBarAnim;
	private float targetLevelBarFill;

	private Transform _mainCameraTransform;
	private Transform _transform;
	private Transform _weaponTransform;
	private Vector3 inputVectorForMove;
	private Vector2 forceVector;
	private float fireTime;
	private float colorChangeTime;
	private int levelBeforeEarnEx;

	
	public PlayerControl()
	{
		TargetForward = 270;
	}

	public override void MyUpdate()
	{
		if(isDead)
			return;
        // The timer counts down the red flash. Once it drops below zero, the sprite turns white
        // and the timer is parked at a large value, so the reset runs only once.
        if (colorChangeTime >= 0)
            colorChangeTime -= Time.deltaTime;
        else if (colorChangeTime < 0)
        {
            sprite.color = Color.white;
            colorChangeTime = 100000;
        }

		fireTime -= Time.deltaTime;
        
        myStats.HealthGain();

		if(showLevelBarAnim)
		{
			// Moves the fill toward the target at one unit per second and snaps it there once it
			// is within 0.05.
			GuiControl.instance.playerLevelProgressBar.fillAmount += GuiControl.instance.playerLevelProgressBar.fillAmount < targetLevelBarFill ? Time.deltaTime : -Time.deltaTime;
			if(Mathf.Abs(GuiControl.instance.playerLevelProgressBar.fillAmount - targetLevelBarFill) < 0.05f)
			{
				GuiControl.instance.playerLevelProgressBar.fillAmount = targetLevelBarFill;
				showLevelBarAnim = false;
			}
		}

		inputVectorForMove = MoveJoystick.direction;
		if (inputVectorForMove.sqrMagnitude > 0.001f)
		{
			forceVector = new Vector2(inputVectorForMove.x, inputVectorForMove.y);
			// The boost is smaller at higher levels: 1.3 below level 10, 1.2 below 25, 1.1 below
			// 45, then 1.05.
			forceVector *= myStats.level < 10 ? 1.3f : (myStats.level < 25 ? 1.2f : (myStats.level < 45 ? 1.1f : 1.05f));
			inputVectorForMove *= 50;
			AddToMoveVector(forceVector);
		}

		if(FireJoystick.isDown)
		{
			// The cooldown restarts from the bullet's fireTime only when a shot is requested.
			RotateTowards(FireJoystick.angle - 90);
			if(fireTime <= 0f)
			{
				TrySpawningBullet = true;
				fireTime = myStats.bulletObj.fireTime;
			}
		}

		Position += MoveVector * Time.deltaTime;
		Position.x = Mathf.Clamp(Position.x, 0f, 49.5f);
		Position.y = Mathf.Clamp(Position.y, 0f, 49.5f);

		// Velocity keeps 96% of itself each frame. Parallax gets the velocity only on axes more
		// than one unit from an edge, so the background stops at the border.
		MoveVector *= MoveDecay;
		parallaxForce = Vector3.zero;
		if(Position.x < 49f && Position.x > 1f)
			parallaxForce.x = MoveVector.x;
		if(Position.y < 49f && Position.y > 1f)
			parallaxForce.y = MoveVector.y;

		// Turns by the shortest signed angle, at most TurnRate times deltaTime, then wraps into
		// [0, 360). For example, from 350 toward 10 the delta is +20, and at 60 fps the turn is
		// capped at 12.5 degrees per frame.
		if (ForwardAngle != mod(TargetForward, 360))
		{
			var deltaAngle = Mathf.DeltaAngle(ForwardAngle, TargetForward);
				float adjustment = Mathf.Min(Mathf.Abs(deltaAngle), TurnRate * Time.deltaTime) * Mathf.Sign(deltaAngle);
				ForwardAngle += adjustment;
			ForwardAngle = mod(ForwardAngle, 360);
		}

		if (ShootDelay > 0)
		{
			ShootDelay -= Time.deltaTime;
		}
	}

	private float mod (float a, float b)
	{
		// Floored modulo stays in [0, b) even for negative a: mod(-90, 360) = 270.
		return a - b * Mathf.Floor(a / b);
	}

	public void RotateTowards (float target)
	{
		TargetForward = target;
	}

	public override void EarnExp (int earnedExp)
	{
		levelBeforeEarnEx = myStats.level;
		myStats.AddExp(earnedExp);
		SetUsableUpgrade();
		ShowLevelProgresAnim();
		// Crossing a tier's level offers that tier's guns.
		int tier = PlayerStatics.TierOfLevel(myStats.level);
		if(tier > PlayerStatics.TierOfLevel(levelBeforeEarnEx))
		{
			if(tier == 2) GuiControl.instance.SetUpGuns2Panel(true);
			else if(tier == 3) GuiControl.instance.SetUpGuns3Panel(true);
			else if(tier == 4) GuiControl.instance.SetUpGuns4Panel(true);
			else if(tier == 5) GuiControl.instance.SetUpGuns5Panel(true);
			else GuiControl.instance.SetUpGuns6Panel(true);
		}
	}

	public override void TakeDamage (float damageToMe)
	{
		// Health never goes below zero, and every hit, even a fatal one, starts a 0.05 second red
		// flash.
		myStats.live = Mathf.Max(myStats.live - damageToMe, 0);
		if(myStats.live <= 0)
		{
			isDead = true;
		}
		colorChangeTime = 0.05f;
		sprite.color = Color.red;
	}

	public void SetUsableUpgrade()
	{
		// The badge shows level minus used upgrades and is hidden once both reach 60.
		if(myStats.level > myStats.usedUpGradeCount)
		{
			if(myStats.level >= 60 && myStats.usedUpGradeCount >= 60)
			{
				GuiControl.instance.SetUpGradePanel(false);
				return;
			}
			GuiControl.instance.usableUpgradeTxt.text = "X " + (myStats.level - myStats.usedUpGradeCount);
			GuiControl.instance.SetUpGradePanel(true);
		}
		else
		{
			GuiControl.instance.SetUpGradePanel(false);
		}
	}

	public void ShowLevelProgresAnim()
	{
		GuiControl.instance.playerLevelTxt.text = "Lvl. " + myStats.level;

		int previousExpsTotal = 0;
		// Sums levelLimits up to the current level, reusing the last entry past the end.
		// Subtracting the current level's limit gives the experience at the start of this level.
		// For example, with limits 10, 20, 30 at level 2 and 15 total experience: the sum is 30,
		// the base is 10, and the fill is (15 - 10) / 20 = 0.25.
		for(int i = 0; i < myStats.level; i++)
		{
			previousExpsTotal += i < GameManager.instance.levelLimits.Count ? GameManager.instance.levelLimits[i] : GameManager.instance.levelLimits[GameManager.instance.levelLimits.Count - 1];
		}
		int previousLeveltotalLimit = previousExpsTotal - (myStats.level - 1 < GameManager.instance.levelLimits.Count ? GameManager.instance.levelLimits[myStats.level - 1] : GameManager.instance.levelLimits[GameManager.instance.levelLimits.Count - 1]);
		targetLevelBarFill = (float)(myStats.totalExp - previousLeveltotalLimit) / GameManager.instance.levelLimits[myStats.level < GameManager.instance.levelLimits.Count ? myStats.level - 1 : GameManager.instance.levelLimits.Count - 1];
		showLevelBarAnim = true;
	}

	public override void SetPlayerStartValues ()
	{
		myStats.ResetPlayerStats();
		myStats.ChanegGunType(GunTypes.defaultGun);
		isDead = false;
		GuiControl.instance.playerLevelProgressBar.fillAmount = 0.01f;
		GuiControl.instance.playerLevelTxt.text = "Lvl. " + myStats.level;
		GuiControl.instance.SetUpgradeProgresBars();
	}

	public override bool IsPlayer ()	
	{
		return true;
	}

}
