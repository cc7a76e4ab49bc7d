/*
 * Scatters pooled scenery props along the straight line from this transform to _end for the chosen
 * environment type, with random height, spacing and rotation per prop, and tracks them for Clear.
 * When the type changes, Generate first asks the pool to drop inactive instances of the previous
 * type's props. Only Rocky maps to settings; any other type places nothing.
 */
using UnityEngine;

public class EnvironmentGenerator : MonoBehaviour {
	[System.Serializable]
	public class EnvironmentCustom {
		public Vector2 _heightOffset;
		public Vector2 _distance;
		public Vector2 _xRotation;
		public int _snapToAngle;
		public Vector2 _yRotation = new Vector2(0, 360);
		public Vector2 _zRotation;
		public Renderer[] _objects;
	}

	[System.Serializable]
	public class Environment {
		public Vector2 _heightOffset;
		public Vector2 _distance;
		public Vector2 _xRotation;
		public int _snapToAngle;
		public Space _space = Space.Self;
		public bool _offsetZ = true;
		public Vector2 _yRotation = new Vector2(0, 360);
		public Vector2 _zRotation;
		public Renderer[] _objects;
	}

	[SerializeField]
	private Transform _end;
	[SerializeField]
	private Environment _rocky;

	private EnvironmentType _lastEnvironment = EnvironmentType.None;
	private BetterList<Renderer> _spawnedObjs = new BetterList<Renderer>();

	public void Generate(EnvironmentType eType) {
		// Must run before _lastEnvironment is overwritten, since it compares against the previous
		// type.
		RemoveInactiveInstances(eType);
		Environment env = GetEnvironment(eType);
		_lastEnvironment = eType;
		int layer = gameObject.layer;

		if (env != null && env._objects.Length > 0) {
			float lastOffset = 0;
			float totalOffset = 0;
			float total = Vector3.Distance(transform.position, _end.position);
			Vector3 direction = (_end.position - transform.position).normalized;
			bool offsetZ = true;
			Transform parent = transform;

			// The check happens before each placement, so the last prop can land past _end.
			while (totalOffset < total) {
				Vector3 heightOffset = Vector3.up * Random.Range(env._heightOffset.x, env._heightOffset.y);
				Renderer spawnObj = env._objects[Random.Range(0, env._objects.Length)];
				Renderer rend = GameObjectFactory.GetObjectInstance(spawnObj.gameObject, true).GetComponent<Renderer>();

				if (!rend.gameObject.activeSelf) {
					Debug.Log("Inactive", rend.gameObject);
				}

				rend.gameObject.layer = layer;
				rend.transform.parent = parent;
				rend.transform.rotation = spawnObj.transform.rotation;

				rend.transform.Rotate(new Vector3(Random.Range(env._xRotation.x, env._xRotation.y), 0f, 0f), env._space);

				float angleY = Random.Range(env._yRotation.x, env._yRotation.y);
				if (env._snapToAngle > 0) {
					// With a snap of 90 and a roll of 130, 130/90 rounds to 1, giving 90 degrees.
					angleY = Mathf.Round(angleY / env._snapToAngle) * env._snapToAngle;
				}
				rend.transform.Rotate(new Vector3(0f, angleY, 0f), env._space);

				rend.transform.Rotate(new Vector3(0f, 0f, Random.Range(env._zRotation.x, env._zRotation.y)), env._space);

				// Props alternate forward and back by their own z extent, zig-zagging across the
				// line.
				if (env._offsetZ) {
					heightOffset += Vector3.forward * (offsetZ ? rend.bounds.extents.z : rend.bounds.extents.z * -1f);
					offsetZ = !offsetZ;
				}


				float currOffset = rend.bounds.extents.x;
				// Each gap is this prop's half-width, plus the previous one's, plus a random
				// distance. Extents 1 then 2 with a distance of 0.5 place props at 1.5 and 5.
				totalOffset += Mathf.Abs(currOffset + lastOffset + Random.Range(env._distance.x, env._distance.y));
				rend.transform.position = transform.position + totalOffset * direction + heightOffset;
				lastOffset = currOffset;

				_spawnedObjs.Add(rend);
			}
		}
	}

	public void Clear() {
		for (int i = 0; i < _spawnedObjs.size; i++) {
			_spawnedObjs[i].gameObject.SetActive(false);
		}
		_spawnedObjs.Clear();
	}

	public void RemoveInactiveInstances(EnvironmentType newEnv) {
		if (newEnv != _lastEnvironment) {
			// Nothing is removed on the first generation, because None maps to no settings.
			Environment env = GetEnvironment(_lastEnvironment);
			if (env != null) {
				for (int i = 0; i < env._objects.Length; i++) {
					GameObjectFactory.RemoveInactiveInstances(env._objects[i].gameObject);
				}
			}
		}
	}

	private Environment GetEnvironment(EnvironmentType type) {
		switch (type) {
			case EnvironmentType.Rocky:
				return _rocky;
			default:
				return null;
		}
	}
}
