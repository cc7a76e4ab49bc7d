/*
 * Draws an aim line from the familiar's gun spawn point and keeps it in step with the player. The
 * component stays disabled until PlayerBehaviour raises OnFamiliarSet. InitLine then creates its
 * own LineRenderer from the _line object and hooks the player's reset and dispose events to show
 * or hide it. Each Update raycasts along the spawn point's forward and ends the line at the hit
 * point or at _length. It also stretches and scrolls the line's texture.
 */
using UnityEngine;

[RequireComponent(typeof(PlayerBehaviour))]
public class AimLine : MonoBehaviour
{
	/// <summary>
	/// Offset wraps once past 9 either way, keeping the texture offset bounded as it scrolls.
	/// </summary>
	private const int LOOP = -9;
	private const float DEPTH = -1f;
	
	public LineRenderer _line;

	public float _length = 100f;
	public float _offsetMoveSpeed = .1f;

	private Transform _startPos;
	private LineRenderer _lineController;
	private Material _mat;
	private PlayerBehaviour _player;
	private bool _isInit;
	
	private void Awake()
	{
		_player = GetComponent<PlayerBehaviour>();
		_player.OnFamiliarSet += InitLine;
		
		// Update reads _startPos and _lineController, so it must not run until InitLine has set
		// them.
		enabled = false;
	}
	
	private void OnDestroy()
	{
		_player.OnFamiliarSet -= InitLine;
		
		// The reset and dispose handlers were only subscribed if InitLine ran.
		if(_isInit)
		{
			_player.OnObjectReset -= OnObjReset;
			_player.OnObjectDisposed -= OnObjDisposed;
		}
	}
	
	private void InitLine(PlayerFamiliar familiar)
	{
		// Only the first OnFamiliarSet is used; later familiars leave the start point on the first
		// gun's spawn point.
		if(!_isInit)
		{
			enabled = true;
			_isInit = true;
			_startPos = familiar.Gun.SpawnPoint;
			_player.OnObjectReset += OnObjReset;
			_player.OnObjectDisposed += OnObjDisposed;
			
			// Renderer.material returns this renderer's own material instance, so scaling and
			// scrolling it leaves other lines untouched.
			_lineController = ((GameObject)Instantiate(_line.gameObject)).GetComponent<LineRenderer>();
			_mat = _lineController.material;
			
			UpdateMats(_length);
		}
	}
	
	private void Update()
	{
		Vector2 dir = _startPos.forward;
		Vector2 pos = _startPos.position;
		
		RaycastHit2D hit = Physics2D.Raycast(pos, dir, _length, LayerSelector._bulletLMHitable);
		
		if(hit)
		{
			// dir is reused as the end point; with pos (0,0) and a hit at (3,4), the texture scale
			// becomes 5.
			dir = hit.point;
			UpdateMats(Vector2.Distance(pos, dir));
		}
		else
		{
			dir = pos + dir * _length;
			UpdateMats(_length);
		}
		
		// update line controller
		_lineController.SetPosition(0, new Vector3(pos.x, pos.y, DEPTH));
		_lineController.SetPosition(1, new Vector3(dir.x, dir.y, DEPTH));
		
		UpdateOffset();
	}
	
	private void OnObjReset()
	{
		_lineController.enabled = true;
	}

	private void OnObjDisposed()
	{
		_lineController.enabled = false;
	}
	
	private void UpdateOffset()
	{
		// The scroll is driven by the player delta time, e.g. speed .1 moves the offset .1 per
		// unit of that time.
		_mat.mainTextureOffset += Vector2.right * _offsetMoveSpeed * GameDelta.g_playerDTime;
		if(_mat.mainTextureOffset.x < LOOP || _mat.mainTextureOffset.x > -LOOP)
		{
			_mat.mainTextureOffset = new Vector2(_mat.mainTextureOffset.x % LOOP, _mat.mainTextureOffset.y);
		}
	}
	
	private void UpdateMats(float len)
	{
		// Horizontal tiling equals the line length, so a 5-unit line repeats the texture 5 times.
		_mat.mainTextureScale = new Vector2(len, _mat.mainTextureScale.y);
	}
}
