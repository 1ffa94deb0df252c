/*
 * Holds the shared state of a player: position, facing, shooting flags, stats and a target. It
 * also has empty virtual hooks for update, damage, experience and reset. PlayerControl overrides
 * these hooks and IsPlayer.
 */
using UnityEngine;

public class Player
{
	
	public Player target;
	public int LastHitID = -1;

	public Vector2 Position;
	public float bodyScale;
	public float ForwardAngle;
	public float TargetForward;

	public float ShootDelay;
	public bool IsShooting;
	public bool TrySpawningBullet;

	static int OwnerIDCounter;
	public int OwnerID;

	[HideInInspector]
	public Vector2 MoveVector;
	[HideInInspector]
	public Vector2 shootVector;
	[HideInInspector]
	public PlayerStatics myStats;
	[HideInInspector]
	public bool isDead;
	[HideInInspector]
	public string Name;
	[HideInInspector]
	public SpriteRenderer sprite;

	public bool isRed;
	[HideInInspector]
	public Vector3 parallaxForce;

	public Player()
	{
		myStats = new PlayerStatics();
		isDead = false;
		bodyScale = 0.2f;
	}
	public virtual bool IsPlayer()
	{
		return false;
	}

	public void AddToMoveVector(Vector2 newVector)
	{
		// Scales the input by the bullet object's move speed, doubled, and by frame time.
		// PlayerControl decays MoveVector every frame.
		MoveVector += newVector * myStats.bulletObj.moveSpeed * 2 * Time.deltaTime;
	}

	public virtual void TakeDamage(float damageToMe)
	{
	
	}

	public virtual void EarnExp(int earnedExp)
	{
	
	}

	public virtual void MyUpdate()
	{
	
	}
	public virtual void SetPlayerStartValues()
	{
	
	}

	public virtual void RestartEnemyTargeting(Vector2 playerPos)
	{

	}

	public virtual void IncreaseEnemyType(int level)
	{
		
	}

}
