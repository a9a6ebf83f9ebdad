/*
 * Thin singleton over the native game-services plugin, covering sign-in, leaderboards and
 * achievements. Leaderboard and achievement IDs are set per platform in the inspector, but the
 * convenience methods read only the Android arrays. ReportScore(int) and ShowLeaderboardUI use the
 * first Android leaderboard ID. ReportPointProgress sends one value to the first five Android
 * achievement IDs. Every plugin call is asynchronous, and its callback only logs success or
 * failure.
 */
using UnityEngine;
using System.Collections;
using VoxelBusters.NativePlugins;
using System.Collections.Generic;

public class GameServiceManager : MonoBehaviour {
	
/// <summary>
/// Assigned in Awake, so it is null until this component has woken.
/// </summary>
public static GameServiceManager instance { get; private set; }

	#region iOS_ID
	[Header("Leaderboard Properties")]
	[SerializeField]
	private	string[]	leaderboardID_iOS					= new string[0];
	#endregion

	#region Android_ID
	[SerializeField]
	private		string[]	leaderBoardID_android				= new string[0];
	#endregion
	
	/// <summary>
	/// Holds the leaderboard most recently built by CreateLeaderboard and is replaced on every
	/// call.
	/// </summary>
	private		Leaderboard	_curLeaderboard;
	
	#region iOS_ID
	[Header("Achievement Properties")]
	[Space (10f)]
	[SerializeField]
	private		string[]	achievementIDList_iOS				= new string[0];
	#endregion
	#region Android_ID
	[SerializeField]
	private		string[]	achievementIDList_android			= new string[0];
	#endregion

	void Awake(){
		instance = this;
	}

	/// <summary>
	/// Login is called only when the plugin already reports the local user as authenticated, one
	/// second after Start begins; a user who is not authenticated is not prompted here.
	/// </summary>
	IEnumerator Start () {
		if(IsAuthenticated())
		{
			yield return new WaitForSeconds(1);
			Login();
		}
	}
	
	public bool IsAvailableGameService ()
	{
		return NPBinding.GameServices.IsAvailable ();
	}
	
	
	// Method used to get the status of authentication
	public bool IsAuthenticated ()
	{
		return NPBinding.GameServices.LocalUser.IsAuthenticated;
	}
	
	
	// Method used to initiate the authentication request for local player.
	public void Login ()
	{
		// On success the callback logs the local user's string form; otherwise it logs a plain
		// failure message.
		NPBinding.GameServices.LocalUser.Authenticate((bool _success) => { 
			if(_success)
			{
				Debug.Log("Login Success : " + NPBinding.GameServices.LocalUser.ToString());
			}
			else
				Debug.Log ("Login Fail");
		});
	}
	
	//===============================================
	//				LEADERBOARD
	//===============================================
	private Leaderboard CreateLeaderboard (string _leaderboardID)
	{
		_curLeaderboard					= NPBinding.GameServices.CreateLeaderboard (_leaderboardID);
		// Limits each load of this leaderboard to 20 entries.
		_curLeaderboard.MaxResults		= 20;
		return _curLeaderboard;
	}
	
	
	/// <summary>
	/// leaderBoardID_android needs at least one entry; if it is empty, indexing it throws
	/// IndexOutOfRangeException.
	/// </summary>
	public void ReportScore (int score)
	{
		ReportScore(leaderBoardID_android[0], score);
	}

	public void ReportScore (string _leaderboardID, int score)
	{
		// The lambda captures score and _leaderboardID, so the log names exactly what was sent.
		NPBinding.GameServices.ReportScore (_leaderboardID, score, (bool _status) => {
			// "ReportScore" is an asynchronous function. Update your application after getting a response.
			if (_status)
				Debug.Log (string.Format ("Successfully reported score={0} to leaderboard with ID={1}.", score, _leaderboardID));
			else
				Debug.Log(string.Format("Failed to report score to leaderboard with ID={0}.", _leaderboardID));
		});
	}
	
	public void ShowLeaderboardUI (eLeaderboardTimeScope timeScope)
	{
		// Opens the same first Android leaderboard for the given time scope; the callback runs
		// when the UI is closed.
		NPBinding.GameServices.ShowLeaderboardUI(leaderBoardID_android[0], timeScope, () => { 
			Debug.Log ("Close Leader Board ============= ");
		});
	}
	
	
	//===============================================
	//				ACHIEVEMENT
	//===============================================

	private Achievement CreateAchievement (string _achievementID)
	{
		Achievement _achievement		= NPBinding.GameServices.CreateAchievement (_achievementID);
		return _achievement;
	}

	/// <summary>
	/// achievementIDList_android must hold at least five IDs. With fewer, the first missing index
	/// throws after the earlier reports have already gone out. For example, with three IDs, indices
	/// 0 to 2 are reported and index 3 throws.
	/// </summary>
	public void ReportPointProgress (int point)
	{
		ReportProgress(achievementIDList_android[0], point);
		ReportProgress(achievementIDList_android[1], point);
		ReportProgress(achievementIDList_android[2], point);
		ReportProgress(achievementIDList_android[3], point);
		ReportProgress(achievementIDList_android[4], point);
	}

	public void ReportProgress (string _achievementID, int point)
	{
		// point is passed to the plugin as the achievement's progress value.
		NPBinding.GameServices.ReportProgress (_achievementID, point, (bool _status) => {
			// "ReportProgress" is an asynchronous function. Update your application after getting a response.
			if (_status)
				Debug.Log (string.Format ("Successfully reported points={0} to achievement with ID={1}.", point, _achievementID));
			else
				Debug.Log(string.Format("Failed to report progress of achievement with ID={0}.", _achievementID));
		});
	}

	public void ShowAchievementsUI ()
	{
		NPBinding.GameServices.ShowAchievementsUI(() => { 
			Debug.Log ("Close Achievements ============= ");
		});
	}
}
