/*
 * Exposes two inspector-set strings through static properties; LBManager appends them before
 * hashing passwords and score data. Each returns an empty string until an instance has run Awake,
 * and the last instance to wake supplies the values.
 */
using UnityEngine;

public class LBOptions : MonoBehaviour
{

    private static LBOptions _instance;

    public string _optionsM = "hey";
    public string _getM = "hey";

    void Awake()
    {
        _instance = this;
    }

    public static string Options
    {
        get
        {
            if (_instance != null)
                return _instance._optionsM;
            return string.Empty;
        }
    }

    public static string GetData
    {
        get
        {
            if (_instance != null)
                return _instance._getM;
            return string.Empty;
        }
    }

}
