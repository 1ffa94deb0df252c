/*
 * Runs one match: Start creates the human player, enemyCount named opponents and shapeCount
 * shapes, and Play or Replay resets everyone and sets gameState to InGame. While in game, each
 * Update advances every living player, fires their pending volleys, flies pooled bullets and
 * applies each hit to the first player or shape in reach, then settles deaths and draws health
 * bars for anyone hurt. A kill pays the last hitter half the victim's exp; the human's death ends
 * the match through GameOver, while an opponent's death resets it at once. Shapes and bullets are
 * reused rather than destroyed: a killed shape respawns at a random spot and a spent bullet
 * returns to a stack.
 */
using System.Collections.Generic;
using UnityEngine;

public enum GameState { Menu, InGame, GameOver }

/// <summary>
/// Runs the match: creates the tanks and shapes, moves them each frame, flies the bullets, deals the
/// hits, kills, rewards and respawns, and takes the player from the menu to the game, the game over
/// and the replay.
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// The map is a 50 by 50 square with its origin at a corner; the human starts at the centre,
    /// (25, 25).
    /// </summary>
    const float MapSize = 50f;
    /// <summary>
    /// Hit radius of a shape, before the bullet's own reach is added.
    /// </summary>
    const float ShapeReach = 0.4f;
    static readonly string[] EnemyNames = { "Nova", "Blitz", "Comet", "Vortex", "Rogue", "Spark", "Titan", "Echo", "Flux" };
    /// <summary>
    /// Both arrays are indexed by Shape.kind.
    /// </summary>
    static readonly int[] ShapeMaxHealth = { Items.SquareMaxHeath, Items.TriangeMaxHeath, Items.PentagonMaxHeath, Items.HexagonMaxHeath };
    static readonly int[] ShapeExp = { Items.SquareExp, Items.TriangeExp, Items.PentagonExp, Items.HexagonExp };

    /// <summary>
    /// Set in Awake to the latest manager.
    /// </summary>
    public static GameManager instance;
    /// <summary>At least 9: the leaderboard lists ten names.</summary>
    public static int enemyCount = 9;

    public SpriteRenderer tankPrefab;
    public SpriteRenderer bulletPrefab;
    /// <summary>Square, triangle, pentagon and hexagon.</summary>
    public SpriteRenderer[] shapePrefabs;
    public HealthBar healthBarPrefab;
    public NameScore nameScorePrefab;
    public Transform nameCanvas;
    /// <summary>One sprite per GunTypes value.</summary>
    public Sprite[] weaponPrefabs;
    public GunDetail[] gunDetails;
    public ParallaxObjects[] parallaxLayers;
    public LeaderboardPanel leaderboardPanel;
    /// <summary>
    /// Shapes come in repeating blocks of ten, so the default 60 gives 30 squares, 18 triangles, 6
    /// pentagons and 6 hexagons.
    /// </summary>
    public int shapeCount = 60;

    [HideInInspector]
    public List<Player> allPlayers = new List<Player>();
    [HideInInspector]
    public PlayerControl myPlayer;
    [HideInInspector]
    public List<int> levelLimits = new List<int>();
    [HideInInspector]
    public GameState gameState = GameState.Menu;
    [HideInInspector]
    public List<Shape> shapes = new List<Shape>();

    public class Shape
    {
        /// <summary>0 square, 1 triangle, 2 pentagon, 3 hexagon.</summary>
        public int kind;
        public StaticEnemyObj stats;
        public SpriteRenderer sprite;
    }

    class Bullet
    {
        public Vector2 position;
        public BulletObj obj;
        public Player owner;
        public SpriteRenderer sprite;
    }

    /// <summary>
    /// Bullets in flight; MoveBullets walks it backwards so removing one keeps the remaining
    /// indexes valid.
    /// </summary>
    List<Bullet> bullets = new List<Bullet>();
    /// <summary>
    /// Spent bullets waiting for reuse; Fire pops from here before instantiating a new sprite.
    /// </summary>
    Stack<Bullet> freeBullets = new Stack<Bullet>();
    HealthContainer healthContainer;
    NameScoreContainer nameScoreContainer;

    void Awake()
    {
        instance = this;
        // Limits grow by 20 per level: 40, 60, 80 and so on, one hundred entries in all.
        for (int i = 0; i < 100; i++)
            levelLimits.Add(40 + 20 * i);
    }

    void Start()
    {
        myPlayer = new PlayerControl();
        myPlayer.Name = Items.lastUsedName;
        allPlayers.Add(myPlayer);
        // Names cycle through the nine EnemyNames, so a tenth opponent would repeat the first
        // name.
        for (int i = 0; i < enemyCount; i++)
            allPlayers.Add(new EnemyControl { Name = EnemyNames[i % EnemyNames.Length] });
        foreach (Player player in allPlayers)
        {
            player.sprite = Instantiate(tankPrefab);
            player.sprite.sprite = weaponPrefabs[(int)GunTypes.defaultGun];
        }
        for (int i = 0; i < shapeCount; i++)
        {
            // Half squares, then triangles, pentagons and hexagons.
            int kind = i % 10 < 5 ? 0 : i % 10 < 8 ? 1 : i % 10 < 9 ? 2 : 3;
            var shape = new Shape { kind = kind, sprite = Instantiate(shapePrefabs[kind]) };
            SpawnShape(shape);
            shapes.Add(shape);
        }
        healthContainer = new HealthContainer(healthBarPrefab, 20);
        // Both counts are enemyCount + 1, one per player including the human.
        nameScoreContainer = new NameScoreContainer(nameScorePrefab, enemyCount + 1, enemyCount + 1, nameCanvas);
        GuiControl.instance.nameInputField.text = Items.lastUsedName;
    }

    /// <summary>The start menu's play button.</summary>
    public void Play()
    {
        // The typed name is saved to Items so Start prefills the field with it next time.
        Items.lastUsedName = GuiControl.instance.nameInputField.text;
        myPlayer.Name = Items.lastUsedName;
        GuiControl.instance.playerNameTxt.text = Items.lastUsedName;
        GuiControl.instance.SetUpMenuOnStart(false);
        StartMatch();
    }

    /// <summary>The replay menu's button.</summary>
    public void Replay()
    {
        GuiControl.instance.SetUpMenuOnReplay(false);
        StartMatch();
    }

    void StartMatch()
    {
        // Only the human's stats are reset here; each opponent goes through ResetEnemy instead.
        myPlayer.SetPlayerStartValues();
        myPlayer.Position = new Vector2(MapSize / 2, MapSize / 2);
        myPlayer.MoveVector = Vector2.zero;
        // Clears the last hitter left over from the previous match.
        myPlayer.LastHitID = -1;
        myPlayer.sprite.sprite = weaponPrefabs[(int)GunTypes.defaultGun];
        foreach (Player player in allPlayers)
        {
            if (player != myPlayer) ResetEnemy(player);
        }
        // Bullets still flying from the previous match are hidden and returned to the pool.
        foreach (Bullet bullet in bullets)
        {
            bullet.sprite.gameObject.SetActive(false);
            freeBullets.Push(bullet);
        }
        bullets.Clear();
        gameState = GameState.InGame;
    }

    void ResetEnemy(Player enemy)
    {
        enemy.myStats.ResetPlayerStats();
        enemy.myStats.ChanegGunType(GunTypes.defaultGun);
        enemy.sprite.sprite = weaponPrefabs[(int)GunTypes.defaultGun];
        enemy.MoveVector = Vector2.zero;
        enemy.LastHitID = -1;
        // Opponents re-aim from the human's current position, which StartMatch sets before calling
        // this.
        enemy.RestartEnemyTargeting(myPlayer.Position);
    }

    void SpawnShape(Shape shape)
    {
        shape.stats = new[] { Items.SeSquare, Items.SeTriange, Items.SePentagon, Items.SeHexagon }[shape.kind];
        // A random spot at least one unit from every edge of the map.
        shape.sprite.transform.position = new Vector3(Random.Range(1f, MapSize - 1), Random.Range(1f, MapSize - 1), 0);
    }

    void Update()
    {
        // The label container is opened and closed every frame; outside a match no labels are
        // requested between the two calls.
        nameScoreContainer.Start();
        if (gameState == GameState.InGame)
            UpdateMatch();
        nameScoreContainer.End();
        leaderboardPanel.MyUpdate();
        foreach (ParallaxObjects layer in parallaxLayers)
            layer.GetForce(myPlayer.parallaxForce);
    }

    void UpdateMatch()
    {
        foreach (Player player in allPlayers)
        {
            // Dead players are skipped entirely: no movement, no firing and no label.
            if (player.isDead) continue;
            player.MyUpdate();
            var enemy = player as EnemyControl;
            // An opponent with neither a player target nor a shape target is given the nearest
            // shape.
            if (enemy != null && enemy.target == null && enemy.staticTarget == null)
                enemy.staticTarget = NearestShape(player.Position);
            player.sprite.transform.position = player.Position;
            player.sprite.transform.localEulerAngles = new Vector3(0, 0, player.ForwardAngle);
            // The flag is cleared right after firing, so one request fires one volley.
            if (player.TrySpawningBullet)
            {
                Fire(player);
                player.TrySpawningBullet = false;
            }
            NameScore label = nameScoreContainer.GetObject();
            label.SetName(player.Name);
            label.transform.position = player.Position + new Vector2(0, 0.6f);
        }
        // Bullets move after every player has moved and fired, so new bullets travel in the same
        // frame.
        MoveBullets();
        healthContainer.Start();
        // Deaths are settled only after all bullets, so several hits in one frame all count before
        // Kill runs.
        foreach (Player player in allPlayers)
        {
            if (player.myStats.live <= 0)
                Kill(player);
            else if (player.myStats.live < player.myStats.maxLive)
                ShowHealth(player.Position, player.myStats.live / player.myStats.maxLive);
        }
        foreach (Shape shape in shapes)
        {
            if (shape.stats.live < ShapeMaxHealth[shape.kind])
                ShowHealth(shape.sprite.transform.position, shape.stats.live / ShapeMaxHealth[shape.kind]);
        }
        healthContainer.End();
    }

    Transform NearestShape(Vector2 position)
    {
        Shape nearest = null;
        foreach (Shape shape in shapes)
        {
            // Squared distances are enough for comparing; with the strict less-than, the earlier
            // shape wins a tie.
            if (nearest == null || (position - (Vector2)shape.sprite.transform.position).sqrMagnitude < (position - (Vector2)nearest.sprite.transform.position).sqrMagnitude)
                nearest = shape;
        }
        // Null when there are no shapes.
        return nearest?.sprite.transform;
    }

    void ShowHealth(Vector2 position, float ratio)
    {
        HealthBar bar = healthContainer.GetObject();
        // Bars are drawn half a unit below their owner.
        bar.transform.position = position + new Vector2(0, -0.5f);
        bar.SetRatio(ratio);
    }

    /// <summary>
    /// One bullet from each shot point of the gun: the point's offset turned with the tank, flying at
    /// the tank's angle plus 90 degrees (the sprite faces up) plus the point's own angle.
    /// </summary>
    void Fire(Player player)
    {
        BulletObj gun = player.myStats.bulletObj;
        // turn rotates the shot point's offset by the tank's angle; at ForwardAngle 90 the offset
        // (0, 0.4) becomes (-0.4, 0).
        float turn = player.ForwardAngle * Mathf.Deg2Rad;
        // Details are found by gunType rather than by index, so their array order need not follow
        // GunTypes.
        GunDetail detail = System.Array.Find(gunDetails, g => g.gunType == player.myStats.gunType);
        foreach (Transform shotPoint in detail.shotPoints)
        {
            Vector2 offset = shotPoint.localPosition;
            // Example: ForwardAngle 0 and a point angle of 20 give a flight angle of 110 degrees.
            float angle = (player.ForwardAngle + 90 + shotPoint.localEulerAngles.z) * Mathf.Deg2Rad;
            Bullet bullet = freeBullets.Count > 0 ? freeBullets.Pop() : new Bullet { sprite = Instantiate(bulletPrefab) };
            bullet.position = player.Position + new Vector2(offset.x * Mathf.Cos(turn) - offset.y * Mathf.Sin(turn), offset.x * Mathf.Sin(turn) + offset.y * Mathf.Cos(turn));
            // Each bullet gets its own BulletObj copied field by field, so its lifeTime can count
            // down without touching the gun's values.
            bullet.obj = new BulletObj(gun.bulletSpeed, gun.damage, gun.lifeTime, new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)), gun.fireTime, gun.size, gun.moveSpeed, gun.bulletType);
            bullet.owner = player;
            bullet.sprite.transform.localScale = new Vector3(gun.size, gun.size, 1);
            bullet.sprite.gameObject.SetActive(true);
            bullets.Add(bullet);
        }
    }

    void MoveBullets()
    {
        for (int i = bullets.Count - 1; i >= 0; i--)
        {
            Bullet bullet = bullets[i];
            bullet.obj.lifeTime -= Time.deltaTime;
            bullet.position += (Vector2)bullet.obj.direction * bullet.obj.bulletSpeed * Time.deltaTime;
            bullet.sprite.transform.position = bullet.position;
            // When lifeTime has run out, Hit is not tried, so an expiring bullet moves once more
            // but deals no damage.
            if (bullet.obj.lifeTime > 0 && !Hit(bullet)) continue;
            bullet.sprite.gameObject.SetActive(false);
            bullets.RemoveAt(i);
            freeBullets.Push(bullet);
        }
    }

    /// <summary>The first live player other than the shooter, or shape, that the bullet reaches takes its damage.</summary>
    bool Hit(Bullet bullet)
    {
        // reach is a tenth of the bullet's size; a player is struck within bodyScale + reach of
        // the bullet.
        float reach = 0.1f * bullet.obj.size;
        foreach (Player player in allPlayers)
        {
            // Players are checked before shapes and the first match takes the hit, so one bullet
            // damages at most one target.
            if (player == bullet.owner || player.myStats.live <= 0 || Vector2.Distance(player.Position, bullet.position) > player.bodyScale + reach) continue;
            player.TakeDamage(bullet.obj.damage);
            // Recording the shooter's OwnerID lets Kill credit them later.
            player.LastHitID = bullet.owner.OwnerID;
            return true;
        }
        foreach (Shape shape in shapes)
        {
            if (Vector2.Distance(shape.sprite.transform.position, bullet.position) > ShapeReach + reach) continue;
            // Any bullet damages a shape, whoever fired it.
            shape.stats.live -= bullet.obj.damage;
            if (shape.stats.live <= 0)
                ShapeKilled(shape, bullet.owner);
            return true;
        }
        return false;
    }

    void ShapeKilled(Shape shape, Player shooter)
    {
        shooter.EarnExp(ShapeExp[shape.kind]);
        // The shooter also regains the shape's reHealth, capped at maxLive.
        shooter.myStats.live = Mathf.Min(shooter.myStats.maxLive, shooter.myStats.live + shape.stats.reHealth);
        // Opponents chasing this shape drop it before it moves, so they pick the nearest shape
        // again on a later frame.
        foreach (Player player in allPlayers)
        {
            var enemy = player as EnemyControl;
            if (enemy != null && enemy.staticTarget == shape.sprite.transform)
                enemy.staticTarget = null;
        }
        SpawnShape(shape);
    }

    /// <summary>The last shooter to hit the victim earns half its exp; an opponent comes back at once.</summary>
    void Kill(Player victim)
    {
        // If no player's OwnerID matches LastHitID, nobody earns exp, and a victim never credits
        // itself.
        Player killer = allPlayers.Find(player => player.OwnerID == victim.LastHitID);
        if (killer != null && killer != victim)
        {
            // Integer halving: a victim with 45 exp gives the killer 22.
            killer.EarnExp(victim.myStats.totalExp / 2);
            if (killer == myPlayer)
                GuiControl.instance.SetMessageText(victim.Name);
        }
        // The human's death ends the match here; only opponents go on to be reset.
        if (victim == myPlayer)
        {
            GameOver();
            return;
        }
        ResetEnemy(victim);
        victim.IncreaseEnemyType(myPlayer.myStats.level);
    }

    void GameOver()
    {
        gameState = GameState.GameOver;
        // Zeroing parallaxForce keeps the layers still while the replay menu shows.
        myPlayer.parallaxForce = Vector3.zero;
        int score = myPlayer.myStats.totalExp;
        GuiControl.instance.scoreTextonRestartMenu.text = score.ToString();
        // HighScore only ever rises.
        if (score > Items.HighScore)
            Items.HighScore = score;
        GuiControl.instance.SetUpMenuOnReplay(true);
        OpenController.instance.GameOver();
    }
}
