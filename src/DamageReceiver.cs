/*
 * Forwards damage and bullet hits on this collider's object to the host Hitable_Obj given to Init.
 * It also switches the collider between solid and trigger when the host reports a collider change.
 */
using UnityEngine;

public class DamageReceiver : MonoBehaviour {

	public Hitable_Obj Host {
		get {
			return _host;
		}
	}

	private Hitable_Obj _host;
	private Collider2D _col;
	
	void OnDestroy() {
		if(_host != null) {
			_host.OnChangeToColliders -= OnChangeToCollider;
		}
	}
	
	/// <summary>
	/// Must run before any damage or hit call, because those forward to _host.
	/// </summary>
	public void Init(Hitable_Obj host) {
		_host = host;		//Host is for the root parent class.
		_col = GetComponent<Collider2D>();
		_host.OnChangeToColliders += OnChangeToCollider;
	}
	
	void OnChangeToCollider(bool collider) {
		_col.isTrigger = !collider;
	}
	
	public void ReceiveDamage(int amnt, PopTextType pType) {
		_host.Damage(amnt, pType);
	}
	
	public void BulletDamageReceived(Bullet b, Vector3 pos) {
		_host.Hit(b, pos);
	}
}
