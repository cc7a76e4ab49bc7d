/*
 * Empty component: both Awake and OnDestroy do nothing.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;

public class ColliderOnDispose : MonoBehaviour
{
    private void Awake()
    {
    }

    private void OnDestroy()
    {
    }
}
