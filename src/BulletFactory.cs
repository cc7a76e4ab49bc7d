/*
 * Builds pooled bullets from one main prefab and, based on the caller's StatBonus, attaches pooled
 * split, bounce and enemy-explosion components to them. Awake pre-fills the pools. SetMainBullet
 * must run before any Get call, because GetBullet clones that prefab, and GetMainBullet and
 * GetBulletWeak both go through GetBullet.
 */
using UnityEngine;

public class BulletFactory : MonoBehaviour {
	private static BulletFactory _instance;
	public static BulletFactory Instance {
		get {
			return _instance;
		}
	}

	public BulletBounce _bounce;
	public BulletCreateBullet _splitter;
	public BulletCreateBullet _enemyExplode;
	public Bullet[] _initBullets;

	private void Awake() {
		_instance = this;
		// Each starting bullet prefab gets five instances; the split and bounce pools get twelve
		// each, and the explosion pool five.
		for (int i = 0; i < _initBullets.Length; i++) {
			GameObjectFactory.InitPooledObjects(_initBullets[i].gameObject, 5);
		}
		GameObjectFactory.InitPooledObjects(_splitter.gameObject, 12);
		GameObjectFactory.InitPooledObjects(_bounce.gameObject, 12);
		GameObjectFactory.InitPooledObjects(_enemyExplode.gameObject, 5);
	}

	private Bullet _bullet;
	public void SetMainBullet(Bullet b) {
		_bullet = b;
	}
	
	public Bullet GetMainBullet(StatBonus bonus) {
		Bullet b = GetBullet(bonus);

		// The split stat becomes the child count, so a value of 3 sets CustomCount to 3.
		if (bonus.GetStat(StatType.BulletSplit).Value > 0) {
			BulletCreateBullet bcb = GameObjectFactory.GetObjectInstance(_splitter.gameObject, false).GetComponent<BulletCreateBullet>();
			bcb.Init(b);
			bcb.CustomCount = bonus.GetStat(StatType.BulletSplit).Value;
		}

		if (bonus.GetStat(StatType.BulletBounce).Value > 0) {
			BulletBounce bb = GameObjectFactory.GetObjectInstance(_bounce.gameObject, false).GetComponent<BulletBounce>();
			bb.Init(b);
		}

		return b;
	}

	public Bullet GetBullet(StatBonus bonus) {
		Bullet b = GameObjectFactory.GetObjectInstance(_bullet.gameObject, false).GetComponent<Bullet>();
		b.InitSize();
		b.BonusStats = bonus;
		return b;
	}

	public Bullet GetBulletWeak(StatBonus bonus) {
		Bullet b = GetBullet(bonus);
		b.SetCustomBullet(-1f, 50, -1);
		return b;
	}

	public void EnemyExplode(Vector2 pos, float width, Bullet b) {
		int count = b.BonusStats.GetStat(StatType.EnemyExplodeBullets).Value;
		if (count > 0) {
			BulletCreateBullet bcb = GameObjectFactory.GetObjectInstance(_enemyExplode.gameObject, false).GetComponent<BulletCreateBullet>();
			bcb.Init(b);
			bcb.CustomCount = count;
			// Spawned bullets start half the enemy's width out, so a width of 2 adds an offset of
			// 1.
			bcb.DistanceOffsetAdd = width / 2f;
		}
	}
}
