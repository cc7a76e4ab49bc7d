/*
 * Turns experience changes stored in UserData into level-ups. The next-level threshold is
 * _nextLevelUp * _nextLevelUpMultiplier * (level + 1). Start reports it through OnExpInit. Each
 * Exp option change compares the stored exp to the threshold, levels up if it is reached,
 * recomputes the threshold and reports through OnExpUpdated. LevelUp subtracts one threshold per
 * level in a loop, so a single large gain can cross several levels, then writes back level,
 * leftover exp and skill points.
 */
using UnityEngine;

public class PlayerExp : MonoBehaviour {

    public event System.Action<int, int> OnExpUpdated;
    public event System.Action<int, int> OnExpInit;

    public static event System.Action<int> OnLevelUp;

    public VFX _levelUpVFX;

    public int _nextLevelUp = 5;
    public int _nextLevelUpMultiplier = 2;

    int _next;

    void Awake()
    {
        UserData.AddOptionListener(DataOptions.Exp, ExpUpdated);
    }

    void OnDestroy()
    {
        UserData.RemoveOptionListener(DataOptions.Exp, ExpUpdated);
    }

    void Start()
    {
        // With the defaults 5 and 2, the threshold at level 0 is 10 and at level 3 is 40.
        _next = _nextLevelUp * _nextLevelUpMultiplier * (UserData.Instance.GetOptionValue(DataOptions.Level) + 1);
        if(OnExpInit != null)
            OnExpInit(UserData.Instance.GetOptionValue(DataOptions.Exp), _next);
    }

    void ExpUpdated()
    {
        if (UserData.Instance.GetOptionValue(DataOptions.Exp) >= _next)
        {
            LevelUp(UserData.Instance.GetOptionValue(DataOptions.Exp));
            _next = _nextLevelUp * _nextLevelUpMultiplier * (UserData.Instance.GetOptionValue(DataOptions.Level) + 1);
        }


        if (OnExpUpdated != null)
            OnExpUpdated(UserData.Instance.GetOptionValue(DataOptions.Exp), _next);
    }

	void LevelUp(int exp)
	{
        int lvl = UserData.Instance.GetOptionValue(DataOptions.Level);
        int amnt = 0;
        do
        {
            // The do-while runs at least once because the caller already checked exp >= _next.
            // Example with defaults at level 0 and 25 exp: 25 - 10 = 15 and level becomes 1; level
            // 1 needs 20, so the loop stops with level 1, 15 exp and 5 points.
            exp -= _nextLevelUp * _nextLevelUpMultiplier * (lvl + 1);
            lvl++;
            // Reaching level 1 or any multiple of 5 grants 5 skill points, every other level grants
            // 1; each level gained here adds its own.
            amnt += (lvl % 5 == 0 || lvl == 1) ? 5 : 1;
        }
        while (exp >= _nextLevelUp * _nextLevelUpMultiplier * (lvl + 1));

		UserData.Instance.OptionSet(DataOptions.Level, lvl, false);
        UserData.Instance.OptionSet(DataOptions.Exp, exp, false);
        UserData.Instance.OptionAdd(DataOptions.SkillPoints, amnt, false);
        if (OnLevelUp != null)
            OnLevelUp(amnt);

        // The level-up effect is parented to the player so it moves with it.
        VFX particle = ParticleFactory.CreateParticle(_levelUpVFX, transform.position, 1, _levelUpVFX.transform.rotation);
        particle.transform.parent = transform;
	}
}
