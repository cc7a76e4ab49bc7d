using UnityEngine;

/// <summary>
/// The plain gun of the familiars and enemies: one bullet straight ahead per trigger pull. With
/// the player's stats, ExtraBulletChance (percent) adds ExtraBulletAmount bullets (at least one),
/// fanned out on alternate sides of the main one.
/// </summary>
public class Gun_Standard : Gun_Abstract
{
	[SerializeField]
	private float _extraBulletAngle = 10f;

	protected override void Fire(Bullet bullet, Vector2 velocity)
	{
		SpawnBullet(bullet, velocity);

		if (Attributes != null && Attributes.GetStat(StatType.ExtraBulletChance).Value > Random.Range(0, 100))
		{
			int amount = Attributes.GetStat(StatType.ExtraBulletAmount).Value;
			if (amount < 1)
				amount = 1;

			for (int i = 0; i < amount; i++)
			{
				// 1st extra at +angle, 2nd at -angle, 3rd at +2*angle, ...
				float angle = _extraBulletAngle * (i / 2 + 1) * (i % 2 == 0 ? 1 : -1);
				SpawnBullet(bullet, Quaternion.Euler(0f, 0f, angle) * velocity);
			}
		}
	}
}
