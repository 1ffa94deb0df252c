/*
 * Drives a computer-controlled opponent built on Player. Each MyUpdate call fades the hit tint,
 * runs down the fire timer and regenerates health. It then lets ChooseTarget pick the nearest
 * other player at random intervals, and lets Move add steering toward a chased player, toward a
 * fixed staticTarget, or along a wander heading. After that it moves by MoveVector, clamps the
 * position to the 0–49.5 square, decays the velocity, turns ForwardAngle toward TargetForward at a
 * capped rate and raises TrySpawningBullet when a shot is due. IncreaseEnemyType retunes decision
 * timing and chase radii by level, and RestartEnemyTargeting respawns the enemy away from the
 * player.
 */
using UnityEngine;

public class EnemyControl : Player
{

    public float TimeTillRecover;
    public bool IsDebuff;
    private float distanceFromPlayer;
    private float distanceFromPlayerChange;

    private float strife;
    private bool isStrife;
    private float strifeChange;
    public float enemyDecisitionTime;
    private float randomPointTime;
    private float desicionTime;

    public Vector3 randomPoint;
    

    /// <summary>
    /// Turn speed in degrees per second, because MyUpdate multiplies it by Time.deltaTime.
    /// </summary>
    private static float TurnRate = 750f;
    /// <summary>
    /// Velocity multiplier applied once per frame, so the damping depends on frame rate: at 60 fps,
    /// one second leaves about 0.96^60 ≈ 0.086 of the speed.
    /// </summary>
    private static float MoveDecay = 0.96f;

    /// <summary>
    /// Shared by all instances; the constructor pre-increments it, so the first enemy gets OwnerID
    /// 1, the next gets 2, and so on.
    /// </summary>
    private static int OwnerIDCounter;

    /// <summary>
    /// Move drops a chased target once the plain distance to it exceeds this many units.
    /// </summary>
    public float leaveFollowing = 4.35f;
    private float minDecisionTime;
    private float maxDecisionTime;
    /// <summary>
    /// ChooseTarget compares this with a squared distance, so 18.4 keeps targets within about 4.29
    /// units.
    /// </summary>
    private float distAwayFromPlayer;

    /// <summary>
    /// Hit-flash countdown in seconds; MyUpdate parks it at 100000 after restoring the colour, so
    /// the reset runs once per hit.
    /// </summary>
    private float colorChangeTime;

    public Transform staticTarget;

    /// <summary>
    /// Keeps falling while the enemy is not shooting, so the first shot after it starts shooting
    /// again is requested at once.
    /// </summary>
    private float fireTime;
    
    private const float DegToRad = Mathf.Deg2Rad;

    
    public EnemyControl()
    {
        OwnerID = OwnerIDCounter = OwnerIDCounter + 1;
        minDecisionTime = 0.75f;
        maxDecisionTime = 1.75f;
        distAwayFromPlayer = 18.4f;
        colorChangeTime = 0;
    }

    public bool IsNewPlayer()
    {
        return false;
    }
    /// <summary>
    /// Subtracts the damage from live health without clamping it, and tints the sprite red for 0.05
    /// s until MyUpdate restores white.
    /// </summary>
    public override void TakeDamage(float damageToMe)
    {
        myStats.live -= damageToMe;
        colorChangeTime = 0.05f;
        sprite.color = Color.red;
    }
    /// <summary>
    /// Levels below 10 change nothing, which keeps the constructor values or those of an earlier
    /// call. Example: level 70 gives waits of 0.55–1.4 s (plus 1 s while targeting) and a squared
    /// radius of 44, about 6.6 units.
    /// </summary>
    public override void IncreaseEnemyType(int level)
    {
        if(level>=10 && level <20)
        {
            minDecisionTime = 0.7f;
            maxDecisionTime = 1.65f;
            distAwayFromPlayer = 19.4f;
            leaveFollowing = 4.45f;
        }
        else if(level >= 20 && level < 45)
        {
            minDecisionTime = 0.7f;
            maxDecisionTime = 1.6f;
            distAwayFromPlayer = 19.4f;
            leaveFollowing = 4.45f;
        }
        else if(level >= 45 && level < 60)
        {
            minDecisionTime = 0.6f;
            maxDecisionTime = 1.5f;
            distAwayFromPlayer = 20f;
            leaveFollowing = 4.5f;
        }
        else if (level >= 60 && level < 80)
        {
            minDecisionTime = 0.55f;
            maxDecisionTime = 1.4f;
            distAwayFromPlayer = 44f;
            leaveFollowing = 4.55f;
        }
        else if (level >= 80 && level < 95)
        {
            minDecisionTime = 0.5f;
            maxDecisionTime = 1.3f;
            distAwayFromPlayer = 49f;
            leaveFollowing = 4.6f;
        }
        else if (level >= 95)
        {
            minDecisionTime = 0.4f;
            maxDecisionTime = 1.1f;
            distAwayFromPlayer = 64f;
            leaveFollowing = 4.65f;
        }
    }
    /// <summary>
    /// Draws random points between 1 and 49 on both axes until one falls outside an 18 by 14 box
    /// centred on playerPos, then moves there and forgets both targets. The box is smaller than the
    /// drawing range, so a point is eventually found for any playerPos.
    /// </summary>
    public override void RestartEnemyTargeting(Vector2 playerPos)
    {
        bool exit = false;
        do
        {
            float ranX = UnityEngine.Random.Range(1f, 49f);
            float ranY = UnityEngine.Random.Range(1f, 49f);
            if (ranX < playerPos.x - 9 || ranX > playerPos.x + 9 ||
                ranY < playerPos.y - 7 || ranY > playerPos.y + 7)
            {
                exit = true;
                Position = new Vector2(ranX, ranY);
            }
        } while (!exit);
        target = null;
        staticTarget = null;
    }
    
    /// <summary>
    /// When the stats report an upgrade, the sprite becomes the weapon sprite indexed by the gun
    /// type's integer value.
    /// </summary>
    public override void EarnExp(int earnedExp)
    {
        myStats.AddExp(earnedExp);
        myStats.RandomUpgrade();
        if (myStats.doUpgrade)
        {
            sprite.sprite = GameManager.instance.weaponPrefabs[(int)myStats.gunType];
        }

    }

    public void RotateTowards(float target)
    {
        TargetForward = target;
    }

    public override bool IsPlayer()
    {
        return false;
    }
    /// <summary>
    /// ChooseTarget runs before Move so that steering uses the freshest target, and Move's
    /// additions to MoveVector take effect in this frame's position step.
    /// </summary>
    public override void MyUpdate()
    {
        // Counts the flash down while the value is non-negative; the first negative frame restores
        // white.
        if (colorChangeTime >= 0)
        {
            colorChangeTime -= Time.deltaTime;
        }
        else if (colorChangeTime < 0)
        {
            sprite.color = Color.white;
            colorChangeTime = 100000;
        }

        fireTime -= Time.deltaTime;
        myStats.HealthGain();
        ChooseTarget();
        Move();
        Position += MoveVector * Time.deltaTime;
        Position.x = Mathf.Clamp(Position.x, 0, 49.5f);
        Position.y = Mathf.Clamp(Position.y, 0, 49.5f);
        
        MoveVector *= MoveDecay;
        if (ForwardAngle != TargetForward)
        {
            // DeltaAngle gives the shortest signed turn. Example: from 350 to 10 the difference is
            // +20; at 0.016 s the step is capped at 12, giving 362, which mod wraps to 2.
            float rotDiff = Mathf.DeltaAngle(ForwardAngle, TargetForward);
            float rotChange = Mathf.Min(Mathf.Abs(rotDiff), TurnRate * Time.deltaTime) * Mathf.Sign(rotDiff);
            ForwardAngle += rotChange;
            ForwardAngle = mod(ForwardAngle, 360f);
        }
        if (ShootDelay > 0)
        {
            ShootDelay -= Time.deltaTime;
        }
        // Only raises the spawn flag and restarts the timer from the bullet's fireTime; no bullet
        // is created here.
        if (IsShooting && fireTime <= 0)
        {
            TrySpawningBullet = true;
            fireTime = myStats.bulletObj.fireTime;
        }
    }


    /// <summary>
    /// Scans only when the decision timer expires and otherwise returns at once; the next wait is 1
    /// s longer while a target or staticTarget exists.
    /// </summary>
    private void ChooseTarget()
    {
        if ((enemyDecisitionTime -= Time.deltaTime) <= 0)
        {
            if (target == null && staticTarget == null)
                enemyDecisitionTime = UnityEngine.Random.Range(minDecisionTime, maxDecisionTime);
            else
                enemyDecisitionTime = UnityEngine.Random.Range(minDecisionTime + 1, maxDecisionTime + 1);
        }
        else
            return;

        // Starts above any squared distance possible in the clamped field, the largest of which is
        // about 4900.
        float closestPlayer = 100000000;
        for (int i = 0; i < GameManager.instance.allPlayers.Count; i++)
        {
            // Skips itself by OwnerID and keeps the nearest player by squared distance; with no
            // other players, closestPlayer keeps its start value and the target is cleared below.
            if (OwnerID != GameManager.instance.allPlayers[i].OwnerID)
            {
                float distance = (Position - GameManager.instance.allPlayers[i].Position).sqrMagnitude;
                if (distance < closestPlayer)
                {
                    target = GameManager.instance.allPlayers[i];
                    closestPlayer = distance;
                }  
            }

        }
        // A nearest player outside the radius also clears a target kept from an earlier decision.
        if (closestPlayer > distAwayFromPlayer)
        {
            target = null;
        }
    }

    /// <summary>
    /// Picks one steering mode per frame, in priority order: chase target, hold near staticTarget,
    /// or wander.
    /// </summary>
    private void Move()
    {
        if (target != null)
        {
            // Every 3–5 s picks a new preferred distance of 2–3.5 units; inside a ±0.5 band around
            // it, no approach or retreat is added.
            if ((distanceFromPlayerChange -= Time.deltaTime) <= 0)
            {
                distanceFromPlayer = UnityEngine.Random.Range(2f, 3.5f);
                distanceFromPlayerChange = UnityEngine.Random.Range(3f, 5f);
            }
            if ((strifeChange -= Time.deltaTime) <= 0)
            {
                isStrife = UnityEngine.Random.Range(0f, 1f) > 0.9f;
                strife = UnityEngine.Random.Range(-2f, 2);
                strifeChange = UnityEngine.Random.Range(0.5f, 3);
            }

            float distance = Vector2.Distance(target.Position, Position);
            if (distance > leaveFollowing)
            {
                target = null;
                return;
            }

            Vector2 direction = new Vector2(target.Position.x - Position.x, target.Position.y - Position.y);
            Vector2 moving = Vector2.zero;
            // Perpendicular to direction, turned 90° counterclockwise and not normalised, so the
            // sidestep grows with distance. Example: direction (3,0) with strife 1 gives (0,3),
            // which outweighs the unit approach (1,0).
            Vector2 straif = new Vector2(-direction.y, direction.x);
            if (distance > distanceFromPlayer + 0.5f)
            {
                moving += direction.normalized;
            }
            else if(distance < distanceFromPlayer - 0.5f)
            {
                moving -= direction.normalized;
            }
            moving += straif * strife;
            // Normalising only non-zero input avoids a zero vector and adds a unit-length step.
            if (moving.sqrMagnitude > 0)
            {
                AddToMoveVector(moving.normalized);
            }
            
            // The -90 offset, which the wander branch does not apply, accounts for the sprite facing
            // up.
            TargetForward = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
            IsShooting = true;
        }
        else if (staticTarget != null)
        {
            // Uses a closer band of 1.5–3 units, no sidestep and no give-up distance, so the enemy
            // stays on staticTarget until something clears it.
            if ((distanceFromPlayerChange -= Time.deltaTime) <= 0)
            {
                distanceFromPlayer = UnityEngine.Random.Range(1.5f, 3f);
                distanceFromPlayerChange = UnityEngine.Random.Range(3f, 5f);
            }
            

            float distance = Vector2.Distance(staticTarget.position, Position);
            

            Vector2 direction = new Vector2(staticTarget.position.x - Position.x, staticTarget.position.y - Position.y);
            Vector2 moving = Vector2.zero;
            
            if (distance > distanceFromPlayer + 0.5f)
            {
                moving += direction.normalized;
            }
            else if (distance < distanceFromPlayer - 0.5f)
            {
                moving -= direction.normalized;
            }
            
            if (moving.sqrMagnitude > 0)
            {
                AddToMoveVector(moving.normalized);
            }

            TargetForward = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg - 90f;
            IsShooting = true;
        }
        else
        {
            // Every 3–5 s stops shooting and picks a new wander heading; between re-rolls,
            // IsShooting keeps whatever value the chase branches left.
            if ((randomPointTime -= Time.deltaTime) <= 0)
            {
                IsShooting = false;
                randomPointTime = UnityEngine.Random.Range(3f, 5f);


                float dx1, dx2;
                // randomPoint is a direction with components near [-1,1], not a map position.
                // Within a random 0–2 units of the right edge, x is drawn from [-1,0.1]; within
                // 0–2 units of the left edge, from [0.1,1]. Example: at x = 49, 50 − x = 1, so the
                // leftward range is chosen whenever the roll is at least 1.
                if (50 - Position.x <= UnityEngine.Random.Range(0f, 2f))
                {
                    dx2 = 0.1f;
                    dx1 = -1f;
                }
                else if (50 - Position.x >= UnityEngine.Random.Range(48f, 50f))
                {
                    dx2 = 1f;
                    dx1 = 0.1f;
                }
                else
                {
                    dx2 = 1f;
                    dx1 = -1f;
                }

                float dy1, dy2;
                // Applies the same edge bias on the y axis.
                if (50 - Position.y <= UnityEngine.Random.Range(0f, 2f))
                {
                    dy2 = 0.1f;
                    dy1 = -1;
                }
                else if (50 - Position.y >= UnityEngine.Random.Range(48f, 50f))
                {
                    dy2 = 1f;
                    dy1 = 0.1f;
                }
                else
                {
                    dy2 = 1f;
                    dy1 = -1f;
                }

                randomPoint = new Vector3(UnityEngine.Random.Range(dx1, dx2), UnityEngine.Random.Range(dy1, dy2));
                Vector2 direction = new Vector2(randomPoint.x - Position.x, randomPoint.y - Position.y);
                // The quadrant cases below replace this value with a heading measured from up;
                // Vector2.Angle is unsigned, so rightward points use 360 minus it. Example: (1,1)
                // gives 45, stored as 315.
                TargetForward = Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg;
                if (randomPoint.x > 0 && randomPoint.y > 0)//[1,1]
                {
                    TargetForward = 360 - Vector2.Angle(Vector2.up, randomPoint);
                }
                else if (randomPoint.x < 0 && randomPoint.y > 0)//[-1,1]
                {
                    TargetForward = Vector2.Angle(Vector2.up, randomPoint);
                }
                else if (randomPoint.x > 0 && randomPoint.y < 0)//[1,-1]
                {
                    TargetForward = 360 - Vector2.Angle(Vector2.up, randomPoint);
                }
                else if (randomPoint.x < 0 && randomPoint.y < 0)//[-1,-1]
                {
                    TargetForward = Vector2.Angle(Vector2.up, randomPoint);
                }
            }

            
            // Adds the unit wander heading every frame, including the frames between re-rolls.
            AddToMoveVector(randomPoint.normalized);
            
        }
    }

    /// <summary>
    /// Floored modulo: unlike %, the result lies in [0, b) for positive b. Example: mod(-15, 360) =
    /// 345.
    /// </summary>
    float mod(float a, float b)
    {
        return a - b * Mathf.Floor(a / b);
    }
}
