/*
 * Tracks one object's status effects, keeping a separate list for each StatusEffect value and
 * raising events when an affector is added, refreshed or stopped. Affect appends to the list for
 * the affector's kind. StopAffect removes an affector and reports whether any affector of that
 * kind is still active. CancelAllAffects stops every timer first and then completes every
 * affector.
 */
using System;
using System.Collections.Generic;

public class Hitable_ObjStatus {
	/// <summary>
	/// One list per enum name; enum values are cast to int to index the array, so they must run
	/// from 0 to this count minus 1.
	/// </summary>
	public static readonly int NUM_STATUSES = Enum.GetNames(typeof(StatusEffect)).Length;
	
	public event Action<StatusAffector> OnStatusActivated;
	public event Action<StatusAffector, bool> OnStatusComplete;
	public event Action<StatusAffector> OnStatusRefresh;
	
	private BetterList<StatusAffector>[] _statuses;
	
	public Hitable_ObjStatus() {
		_statuses = new BetterList<StatusAffector>[NUM_STATUSES];
		
		for(int a = 0; a < _statuses.Length; a++) {
			_statuses[a] = new BetterList<StatusAffector>();
		}
	}
	
	public void CancelAllAffects() {
		for(int a = 0; a < _statuses.Length; a++) {
			for(int b = 0; b < _statuses[a].size; b++) {
				_statuses[a][b].CancelAffect();				//Stops all timers on statuses, so they won't call callback of StopAffect
			}
			
			//Very odd case of calling the Complete statement
			while(_statuses[a].size > 0) {
				_statuses[a][0].Complete();
			}
		}
	}
	
	public void Affect(StatusAffector affect) {
		_statuses[(int)affect.StatusEffect].Add(affect);
		
		if(OnStatusActivated != null) {
			OnStatusActivated(affect);
		}
	}
	
	public void Refresh(StatusEffect effect) {
		// The size is read once, so the loop covers only the affectors present when it starts.
		int size = _statuses[(int)effect].size;
		for(int a = 0; a < size; a++) {
			_statuses[(int)effect][a].Refresh();
			
			if(OnStatusRefresh != null) {
				OnStatusRefresh(_statuses[(int)effect][a]);
			}
		}
	}
	
	public void StopAffect(StatusAffector affect) {
		
		_statuses[(int)affect.StatusEffect].Remove(affect);
		
		if(OnStatusComplete != null) {
			// The flag is true when no affector of this kind remains active after the removal.
			OnStatusComplete(affect, !CheckStatusActive(affect.StatusEffect));
		}
	}
	
	public bool CheckStatusActive(StatusEffect effect) {
		int i = (int)effect;
		
		for(int a = 0; a < _statuses[i].size; a++) {
			if(_statuses[i][a].IsActive == true) {
				return true;
			}
		}
		
		return false;
	}
	
	public StatusAffector GetStatus(StatusEffect effect) {
		// Returns the affector at index 0 of that kind's list, so at least one must be present.
		return _statuses[(int)effect][0];
	}
}
