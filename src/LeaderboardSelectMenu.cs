/*
 * Form for joining or creating a leaderboard by name and password. Button presses send the trimmed
 * field values to LBManager, whose result events come back as integer codes. Each code becomes a
 * message in _infoLabel and may light an error sprite beside the field at fault. A create status
 * of 3 goes straight on to a join request with the same values. A successful join opens the
 * leaderboard menu only when the static _lbMenuOpen flag is set.
 */
using System;
using UnityEngine;

public class LeaderboardSelectMenu : MonoBehaviour
{
	public UIInput _leaderboard;
    public UIInput _password;
	public UILabel _infoLabel;
    public Button _joinLeaderboard;
	public Button _createLeaderboard;
    public Button _back;
    public UISprite _errLB;
    public UISprite _errPW;

	/// <summary>
	/// Static, so it is shared by every instance and readable through IsOpen.
	/// </summary>
	static bool _lbMenuOpen = false;

	void Awake()
	{
        _createLeaderboard.OnButtonPress += OnCreateClick;
        _joinLeaderboard.OnButtonPress += OnJoinClick;
        LBManager.OnAddPlayerToLBConnect += OnPlayerAddConnect;
        LBManager.OnAddPlayerToLBFailed += OnAddPlayerToLBFailed;
        LBManager.OnAddLeaderboardFailed += OnAddLeaderboardFailed;
        LBManager.OnAddLeaderboardConnect += OnAddLeaderboardConnect;
		MenuSkill.AddMiniMenuListener(MiniMenu.LeaderboardSelectMenu, OnLBMenuOpen);
		MenuSkill.AddMiniMenuListener(MiniMenu.LeaderboardMenu, OnLBOpen);
	}

	/// <summary>
	/// Every enable clears old errors and refills both fields from the saved user data.
	/// </summary>
	void OnEnable()
	{
		_errLB.enabled = false;
		_errPW.enabled = false;
		_infoLabel.text = string.Empty;
		_leaderboard.value = UserData.Instance.LastLeaderboard;
		_password.value = UserData.Instance.LeaderboardPassword;
	}
	void OnDestroy()
	{
        _createLeaderboard.OnButtonPress -= OnCreateClick;
        _joinLeaderboard.OnButtonPress -= OnJoinClick;
        LBManager.OnAddPlayerToLBConnect -= OnPlayerAddConnect;
        LBManager.OnAddPlayerToLBFailed -= OnAddPlayerToLBFailed;
        LBManager.OnAddLeaderboardFailed -= OnAddLeaderboardFailed;
        LBManager.OnAddLeaderboardConnect -= OnAddLeaderboardConnect;
		MenuSkill.RemoveMiniMenuListener(MiniMenu.LeaderboardSelectMenu, OnLBMenuOpen);
		MenuSkill.RemoveMiniMenuListener(MiniMenu.LeaderboardMenu, OnLBOpen);
	}

	/// <summary>
	/// The flag only changes once a player exists, so before that it stays false.
	/// </summary>
	void OnLBMenuOpen(bool open)
	{
		if (UserData.Instance.IsPlayerCreated)
			_lbMenuOpen = open;
	}
	/// <summary>
	/// Whenever the leaderboard menu opens, a request is also made to open the select menu.
	/// </summary>
	void OnLBOpen(bool open)
	{
		if (open)
			MenuSkill.OpenMiniMenu(MiniMenu.LeaderboardSelectMenu, false);
	}
	void OnCreateClick(bool press)
	{
		if (press)
		{
            _errLB.enabled = false;
            _errPW.enabled = false;
			_infoLabel.text = "Creating leaderboard...";
			LBManager.Instance.AddLeaderboard(_leaderboard.value.Trim(), _password.value.Trim());
		}
	}
	void OnJoinClick(bool press)
	{
		if (press)
		{
            _errLB.enabled = false;
            _errPW.enabled = false;
			_infoLabel.text = "Connecting...";
			LBManager.Instance.AddPlayerToLeaderboard(_leaderboard.value.Trim(), _password.value.Trim());
		}
	}
	/// <summary>
	/// Code 1 marks the name and code 2 the password; any other code shows the "Could not connect"
	/// message.
	/// </summary>
	void OnAddPlayerToLBFailed(int error)
	{
		switch (error)
		{
		case 1:
			_infoLabel.text = "Name can't be empty";
            _errLB.enabled = true;
			break;
		case 2:
			_infoLabel.text = "Password can't be empty";
            _errPW.enabled = true;
			break;
		default:
			DisplayCouldNotConnect();
			break;
		}
	}
	/// <summary>
	/// Status 0 means no such board, 1 a wrong password and 3 success. Status 2 and any unlisted
	/// value fall through to the connect message; for example, 2 shows Could not connect to "name".
	/// </summary>
	void OnPlayerAddConnect(int connectStatus)
	{
		switch (connectStatus)
		{
		case 0:
			// Shows the field as typed, spaces included, even though the request used the trimmed
			// value.
			_infoLabel.text = String.Format("\"{0}\" does not exist", _leaderboard.value);
            _errLB.enabled = true;
			break;
		case 1:
			_infoLabel.text = "Password incorrect";
            _errPW.enabled = true;
			break;
		case 3:
			_infoLabel.text = string.Empty;
			if (_lbMenuOpen)
				MenuSkill.OpenMiniMenu(MiniMenu.LeaderboardMenu, true);
			break;
		default:
			DisplayCouldNotConnect();
			break;
		}
	}
	void OnAddLeaderboardFailed(int connectStatus)
	{
		switch (connectStatus)
		{
		case 1:
			_infoLabel.text = "Name can't be empty";
            _errLB.enabled = true;
			break;
		case 2:
			_infoLabel.text = "Password can't be empty";
            _errPW.enabled = true;
			break;
		default:
			_infoLabel.text = "Connection error";
			break;
		}
	}
	/// <summary>
	/// These codes differ from the failed event's: here 0 is an empty name, 1 an empty password, 2
	/// a name already taken and 3 created.
	/// </summary>
	void OnAddLeaderboardConnect(int connectStatus)
	{
		switch (connectStatus)
		{
		case 0:
			_infoLabel.text = "Name can't be empty";
            _errLB.enabled = true;
			break;
		case 1:
			_infoLabel.text = "Password can't be empty";
            _errPW.enabled = true;
			break;
		case 2:
			_infoLabel.text = String.Format("\"{0}\" already exists", _leaderboard.value);
            _errLB.enabled = true;
			break;
		case 3:
			_infoLabel.text = string.Empty;
			// Creating does not join by itself; this second request adds the player, and its
			// result arrives in OnPlayerAddConnect.
			LBManager.Instance.AddPlayerToLeaderboard(_leaderboard.value.Trim(), _password.value.Trim());
			break;
		default:
			_infoLabel.text = "Connection error";
			break;
		}
	}
	void DisplayCouldNotConnect()
	{
		_infoLabel.text = String.Format("Could not connect to \"{0}\"", _leaderboard.value);
	}
	public static bool IsOpen { get { return _lbMenuOpen; } }
}
