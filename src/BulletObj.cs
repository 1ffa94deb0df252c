using UnityEngine;

/// <summary>
/// A gun's values: its bullets' speed, damage, life time and size, the seconds between shots, and the
/// tank's thrust with it; direction is a flying bullet's direction.
/// </summary>
public class BulletObj
{
    public float bulletSpeed;
    public float damage;
    public float lifeTime;
    public Vector3 direction;
    public float fireTime;
    public float size;
    public float moveSpeed;
    public int bulletType;

    public BulletObj()
    {
    }

    public BulletObj(float _bulletSpeed, float _damage, float _lifeTime, Vector3 _direction, float _fireTime, float _size, float _moveSpeed, int _bulletType)
    {
        bulletSpeed = _bulletSpeed;
        damage = _damage;
        lifeTime = _lifeTime;
        direction = _direction;
        fireTime = _fireTime;
        size = _size;
        moveSpeed = _moveSpeed;
        bulletType = _bulletType;
    }
}
