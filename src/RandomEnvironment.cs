/*
 * Generates a random EnvironmentType on start, choosing an index among all the enum's declared
 * names.
 */
using System;
using UnityEngine;

public class RandomEnvironment : MonoBehaviour {
	private void Start() {
		int length = Enum.GetNames(typeof(EnvironmentType)).Length;
		int rand = UnityEngine.Random.Range(0, length);
		GetComponent<EnvironmentController>().Generate((EnvironmentType)rand);
	}
}
