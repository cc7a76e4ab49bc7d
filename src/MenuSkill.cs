using System;
using UnityEngine;

/// <summary>
/// Router for the mini menus. Each menu is a prefab in Resources named after its MiniMenu value,
/// with a MenuSkill on its root. LoadMiniMenu creates it once per scene, so a menu opened after a
/// level load is set up from the saved data as it is then. Listeners are kept per MiniMenu value,
/// so they may subscribe before their menu is loaded. Fades run on a TimeDelay, which keeps
/// counting while the game is paused.
/// </summary>
public class MenuSkill : MonoBehaviour {
	#region Static
	private static readonly int NUM_MENUS = Enum.GetValues(typeof(MiniMenu)).Length;
	private static MenuSkill[] _menus = new MenuSkill[NUM_MENUS];
	private static Action<bool>[] _listeners = new Action<bool>[NUM_MENUS];
	private static bool _initialized = false;

	/// <summary>
	/// Once per run: every open menu closes when a level starts loading.
	/// </summary>
	public static void Init() {
		if(!_initialized) {
			_initialized = true;
			Messenger<Levels>.AddListener(Messages.LEVEL_LOAD_START, OnLevelLoadStart);
		}
	}

	/// <summary>
	/// Creates the menu from its Resources prefab, hidden, unless this scene already has it.
	/// </summary>
	public static void LoadMiniMenu(MiniMenu miniMenu) {
		int i = (int)miniMenu;
		if(_menus[i] == null) {
			GameObject menuObj = (GameObject)Instantiate(Resources.Load(miniMenu.ToString()));

			_menus[i] = menuObj.GetComponent<MenuSkill>();
			_menus[i]._miniMenu = miniMenu;
			NGUITools.SetActive(menuObj, false);
		}
	}

	/// <summary>
	/// A menu not loaded yet is loaded on opening. Asking for the state a menu is already in does
	/// nothing; otherwise the fade starts and the menu's listeners get the new state.
	/// </summary>
	public static void OpenMiniMenu(MiniMenu miniMenu, bool open) {
		if(open) {
			LoadMiniMenu(miniMenu);
		}

		int i = (int)miniMenu;
		MenuSkill menu = _menus[i];
		if(menu != null && menu._isOpen != open) {
			// Activated before the listeners run, so listeners inside the menu have woken.
			if(open) {
				NGUITools.SetActive(menu.gameObject, true);
			}
			menu.Fade(open);

			if(_listeners[i] != null) {
				_listeners[i](open);
			}
		}
	}

	public static void AddMiniMenuListener(MiniMenu miniMenu, Action<bool> listener) {
		_listeners[(int)miniMenu] += listener;
	}

	public static void RemoveMiniMenuListener(MiniMenu miniMenu, Action<bool> listener) {
		_listeners[(int)miniMenu] -= listener;
	}

	private static void OnLevelLoadStart(Levels level) {
		for(int i = 0; i < NUM_MENUS; i++) {
			if(_menus[i] != null && _menus[i]._isOpen) {
				OpenMiniMenu((MiniMenu)i, false);
			}
		}
	}
	#endregion

	public event Action OnShowStart;
	public event Action OnComplete;

	[SerializeField]
	private float _fadeTime = 0.25f;
	//Closes this menu; menus that close themselves (player name) leave it empty
	[SerializeField]
	private Button _btnClose;

	private MiniMenu _miniMenu;
	private bool _isOpen = false;
	private TimeDelay _tdFade;

	#region Monobehavior Callbacks
	private void Awake() {
		_tdFade = TimerManager.AddTimerCallBack<TimeDelay>(FadeComplete, gameObject);

		if(_btnClose != null) {
			_btnClose.OnButtonPress += OnCloseBtn;
		}
	}

	private void OnDestroy() {
		if(_btnClose != null) {
			_btnClose.OnButtonPress -= OnCloseBtn;
		}
	}
	#endregion

	private void OnCloseBtn(bool press) {
		if(press) {
			OpenMiniMenu(_miniMenu, false);
		}
	}

	private void Fade(bool open) {
		_isOpen = open;
		_tdFade.StartDelay(_fadeTime);

		if(OnShowStart != null) {
			OnShowStart();
		}
	}

	/// <summary>
	/// A closed menu is switched off once its fade is done.
	/// </summary>
	private void FadeComplete() {
		if(OnComplete != null) {
			OnComplete();
		}

		if(!_isOpen) {
			NGUITools.SetActive(gameObject, false);
		}
	}

	/// <summary>
	/// 1 is hidden and 0 is shown. Before any fade the timer counts as complete, so a closed menu
	/// reads 1.
	/// </summary>
	public float FadePercent {
		get { return _isOpen ? 1f - _tdFade.g_percentComplete : _tdFade.g_percentComplete; }
	}

	public bool Opening {
		get { return _isOpen; }
	}
}
