/*
 * Logs the player in to Facebook and then to Parse with the Facebook token, loads the player's and
 * friends' profiles, pictures and Parse "GameData" rows, and keeps the player's row in step with
 * local progress. Control runs from Login to FacebookLoggedIn, which requests the own profile and
 * starts LoginToParse; that coroutine requests the friend list, loads or creates the player's row
 * and pushes local progress. GotFacebookProfiles handles both profile responses, fills player and
 * friends, and then loads the friends' rows. PlayerProgressed and PlayerEndlessed do nothing until
 * player.gameData is set, and GetTopTimes and GetTopEndlessScores build leaderboards from whatever
 * rows have loaded.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

using UnityEngine;

using Facebook;
using Parse;
using SimpleJSON;

public class Backend : MonoBehaviour
{
	// Instance management:
	private static Backend _instance;
	/// <summary>
	/// Falls back to a scene search when Awake has not yet set the field, and returns null if no
	/// Backend exists.
	/// </summary>
	public static Backend instance
	{
		get
		{
			if(_instance == null)
			{
				_instance = GameObject.FindObjectOfType<Backend>();
			}
			
			return _instance;
		}
	}
	
	/// <summary>
	/// Keeping one Backend alive across scene loads lets the logged-in player and friends lists
	/// persist between menus and levels.
	/// </summary>
	void Awake()
	{
		if(_instance == null)
		{
			//If I am the first instance, keep me alive across scenes
			_instance = this;
			DontDestroyOnLoad(this.gameObject);
		}
		else
		{
			//If a Singleton already exists and you find
			//another reference in scene, destroy it!
			DestroyImmediate(this.gameObject);
		}
	}

	/// <summary>
	/// Passed to FB.Login as the requested permission list.
	/// </summary>
	public string permissions = "public_profile,user_friends,email";
	/// <summary>
	/// Graph fields for the own /me request; the picture size makes the response carry the url and
	/// width that PopulateUser reads.
	/// </summary>
	public string ownFields = "id,first_name,gender,birthday,email,picture.width(80).height(80)";
	public string friendFields = "installed,id,first_name,picture.width(80).height(80)";

	/// <summary>
	/// Logout replaces player with a fresh User; friends is filled by PopulateUser and cleared on
	/// logout.
	/// </summary>
	public User player = new User();
	public List<User> friends = new List<User>();

	/// <summary>
	/// gameData is the Parse "GameData" row holding progress, best times and endless scores under
	/// the EncodeLevel and EncodeEndless keys, and stays null until it is loaded.
	/// </summary>
	public class User
	{
		public string FBId;
		public string name;
		public string email;
		public string gender;
		public string birthday;
		public Texture2D picture;
		
		public ParseObject gameData;
	}
	
	/// <summary>
	/// When already logged in, the SDK call is skipped and the callback gets null, which
	/// FacebookLoggedIn treats as success.
	/// </summary>
	public void Login()
	{
		if(!FB.IsLoggedIn)
		{
			Debug.Log("Logging in to Facebook");
			FB.Login(permissions, FacebookLoggedIn);
		}
		else
		{
			FacebookLoggedIn(null);
		}
	}

	/// <summary>
	/// Does nothing unless logged in to Facebook; the Parse logout is started but not awaited
	/// before the UI is reset and the user data dropped.
	/// </summary>
	public void Logout()
	{
		if(FB.IsLoggedIn)
		{
			if(ParseUser.CurrentUser != null)
			{
				Debug.Log("Logging out from Parse");
				ParseUser.LogOutAsync();
			}

			Debug.Log("Logging out from Facebook");
			FB.Logout();
			
			UIManagerMenu.instance.SetFacebookButtons(false);

			if(UIManagerMenu.instance.EpisodePanel.activeSelf)
			{
				UIManagerMenu.instance.EpisodePanel.GetComponent<EpisodePanel>().Refresh();
			}
			UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");

			player = new User();
			friends.Clear();
		}
	}

	public void ToggleLogin()
	{
		if(!FB.IsLoggedIn)
		{
			Login();
		}
		else
		{
			Logout();
		}
	}

	/// <summary>
	/// A null result means success. Otherwise the JSON text is read: is_logged_in equal to "true"
	/// turns the result into null, and any other value with no Error replaces the result with one
	/// carrying an error message. For example, text with is_logged_in "false" and Error null takes
	/// the failure branch and hides the loading mask. A parse exception is logged and the result is
	/// left as it was.
	/// </summary>
	void FacebookLoggedIn(FBResult result)
	{
		if(result != null)
	    {
			try
			{
				JSONNode json = JSON.Parse(result.Text);

				Debug.Log ( "is_logged_in = " + (string)json["is_logged_in"]);

				if((string)json["is_logged_in"] == "true")
				{
					result = null;

					Debug.Log ( "result = " + result);
				}
				else if(result.Error == null)
				{	
					// me have error
					Debug.Log("result.Error = " + result.Error);

					// set new result for error handling
					result = new FBResult(String.Empty, "Something went wrong while mockup-signin");
				}
			} catch (Exception e) {
		        Debug.LogError("Exception: Something went wrong while mockup-signin: " + e.Message);
		    }
			
		}

		if(result == null || result.Error == null || result.Error.Length == 0)
		{

			Debug.Log("Logged in to Facebook");
			// The credit reward is paid only while the stored flag is 0 and the flag is then set
			// to 1, so later logins pay nothing more.
			int rewardClaimed = PlayerPrefs.GetInt("isFacebookRewardClaimed", 0);
			if (rewardClaimed == 0) {
				PlayerProgression.Credits += 5000;
				BellariaUtils.SavePlayerData();
				UIManagerMenu.instance.UpdateStats();
				PlayerPrefs.SetInt("isFacebookRewardClaimed", 1);
			}

			// The profile request and the Parse login run side by side; GotFacebookProfiles tells
			// the two responses apart by their id.
			FB.API("/me?fields=" + ownFields, HttpMethod.GET, GotFacebookProfiles);
    
			StartCoroutine(LoginToParse());
		}
		else
		{
			UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
			Debug.LogError("Failed to log in to Facebook. Error: " + result.Error);
		}
	}
	
	/// <summary>
	/// Unity coroutines can't await tasks, so each Parse task is polled once per frame. The friend
	/// list is requested only after the Parse login succeeds, and local progress is pushed only
	/// once the player's row has been found or created.
	/// </summary>
	IEnumerator LoginToParse()
	{
		Debug.Log("Logging in to Parse");
		Task<ParseUser> loginTask = ParseFacebookUtils.LogInAsync(FB.UserId, FB.AccessToken, DateTime.Now);
		
		while(!loginTask.IsCompleted)
		{
			yield return null;
		}
		
		if(!loginTask.IsFaulted && !loginTask.IsCanceled)
		{
			// The friends loading mask is shown only when Feisbuuk.SilentLogin is false.
			if(!Feisbuuk.SilentLogin)
			{
				UIManagerMenu.instance.SetLoadingMask(true, "Facebook.GetFriends");
			}
			
			Debug.Log("Logged in to Parse");
			FB.API("/me/friends?limit=500&fields=" + friendFields, HttpMethod.GET, GotFacebookProfiles);
			
			// The ^ and $ anchors make the regex match the whole id, not an id that merely
			// contains it.
			Task<ParseObject> gameDataTask = ParseObject.GetQuery("GameData").WhereMatches("FBId", "^" + FB.UserId + "$").FirstOrDefaultAsync();
			while(!gameDataTask.IsCompleted)
			{
				yield return null;
			}
			
			if(!gameDataTask.IsFaulted && !gameDataTask.IsCanceled)
			{
				Debug.Log("Got my leaderboard entry. Existing: " + (gameDataTask.Result != null));
				
				if(gameDataTask.Result != null)
				{
					player.gameData = gameDataTask.Result;
				}
				else
				{
					// A new row is made only when none matched, and only then is UploadUserInfo
					// run.
					player.gameData = new ParseObject("GameData");
					UploadUserInfo();
				}
				
				// PlayerProgressed(true) walks every unlocked checkpoint and also checks each
				// available episode's endless score.
				PlayerProgressed(true);
				PlayerEndlessed(true);
				
				UIManagerMenu.instance.SetFacebookButtons(true);
				UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
			}
			else
			{
				Debug.LogError("Failed to get my leaderboard entry. Error: " + gameDataTask.Exception);
				UIManagerMenu.instance.SetFacebookButtons(false);
				UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
			}
		}
		else
		{
			Debug.LogError("Failed to log in to Parse. Error: " + loginTask.Exception);
			UIManagerMenu.instance.SetFacebookButtons(false);
			UIManagerMenu.instance.SetLoadingMask(false, "Facebook.Processing");
		}
	}
	
	/// <summary>
	/// Serves both the /me and /me/friends responses. A top-level id equal to FB.UserId marks the
	/// own profile; any other response is read as a friend list under "data", and friends' rows are
	/// loaded only after every entry is added.
	/// </summary>
	void GotFacebookProfiles(FBResult result)
	{
		if(result.Error != null && result.Error.Length > 0)
		{
			Debug.LogError("Failed to get Facebook profile(s). Error: " + result.Error);
			return;
		}
		
		try
		{
			JSONNode json = JSON.Parse(result.Text);
			
			if((string)json["id"] == FB.UserId)
			{
				Debug.Log("Got player");
				PopulateUser(json);
			}
			else
			{
				JSONArray dataList = json["data"].AsArray;

				Debug.Log("Got " + dataList.Count + " friends");
				for(int i = 0; i < dataList.Count; i++)
				{
					PopulateUser(dataList[i]);
				}
				
				StartCoroutine(GetFriendsGameData());
			}
		}
		catch(Exception ex)
		{
			Debug.LogError("Failed to parse Facebook profile. Error: " + ex);
		}
	}
	
	/// <summary>
	/// The own id fills the existing player object, and any other id becomes a new User added to
	/// friends. Empty fields leave earlier values in place, and a picture fetch starts only when a
	/// url is present.
	/// </summary>
	User PopulateUser(JSONNode data)
	{
		string fbId = data["id"];
		
		User user;
		if(fbId == FB.UserId)
		{
			user = player;
		}
		else
		{
			user = new User();
			friends.Add(user);
		}
		user.FBId = fbId;
		
		if(!string.IsNullOrEmpty(data["first_name"]))
		{
			user.name = data["first_name"];
		}
		
		if(!string.IsNullOrEmpty(data["email"]))
		{
			user.email = data["email"];
		}
		
		if(!string.IsNullOrEmpty(data["gender"]))
		{
			user.gender = data["gender"];
		}
		if(!string.IsNullOrEmpty(data["birthday"]))
		{
			user.birthday = data["birthday"];
		}
		
		JSONNode picture = data["picture"]["data"];
		
		if(!string.IsNullOrEmpty(picture["url"]))
		{
			// AsInt gives 0 when the width is missing, and FetchPicture then uses 80.
			StartCoroutine(FetchPicture(user, picture["url"], picture["width"].AsInt));
		}
		
		return user;
	}
	
	/// <summary>
	/// Polls the request once per frame. On success it makes a size by size texture, which
	/// LoadImageIntoTexture resizes to the downloaded image, and it sets the picture on the User
	/// passed in. On failure the picture stays unset.
	/// </summary>
	IEnumerator FetchPicture(User user, string url, int size)
	{
		// Fetch the picture
		WWW fetchPicture = new WWW(url);
		
		while(!fetchPicture.isDone)
		{
			yield return null;
		}
		
		if(string.IsNullOrEmpty(fetchPicture.error))
		{
			if(size == 0)
			{
				size = 80;
			}
			user.picture = new Texture2D(size, size);
			fetchPicture.LoadImageIntoTexture(user.picture);
		}
		else
		{
			Debug.LogError("Failed to fetch picture for " + user.FBId + ". Error: " + fetchPicture.error);
		}
		
		fetchPicture.Dispose();
	}
	
	/// <summary>
	/// A single WhereContainedIn query fetches every friend's row, and GetUser matches each row
	/// back to its friend. Friends with no row keep a null gameData, so GetTopTime leaves them out.
	/// </summary>
	IEnumerator GetFriendsGameData()
	{
		var friendIds = new string[friends.Count];
		for(int i = 0; i < friends.Count; i++)
		{
			friendIds[i] = friends[i].FBId;
		}
		
		Task<IEnumerable<ParseObject>> friendsDataTask = ParseObject.GetQuery("GameData").WhereContainedIn("FBId", friendIds).FindAsync();
		
		while(!friendsDataTask.IsCompleted)
		{
			yield return null;
		}
		
		if(!friendsDataTask.IsCanceled && !friendsDataTask.IsFaulted)
		{
			foreach(ParseObject entry in friendsDataTask.Result)
			{
				var fbId = entry.Get<string>("FBId");
				var friend = GetUser(fbId);
				
				if(friend != null)
				{
					friend.gameData = entry;
				}
				else
				{
					Debug.LogError("Unknown friend: " + fbId);
				}
			}
			
			UIManagerMenu.instance.SetFacebookData();
		}
		else
		{
			Debug.LogError("Failed to fetch friends data. Error: " + friendsDataTask.Exception);
		}
	}

	/// <summary>
	/// Checks the player first and then friends in list order, so the first match wins; returns
	/// null when nothing matches.
	/// </summary>
	User GetUser(string fbId)
	{
		if(player.FBId == fbId)
		{
			return player;
		}
		
		for(int i = 0; i < friends.Count; i++)
		{
			if(friends[i].FBId == fbId)
			{
				return friends[i];
			}
		}
		
		return null;
	}
	
	public void PlayerProgressed()
	{
		PlayerProgressed(false);
	}
	
	/// <summary>
	/// With updateAll false, only the current checkpoint's time is checked and GameInfo's position
	/// is used. With updateAll true, episodes are walked from 1 while Available and checkpoints
	/// while Unlocked, stopping at the first that isn't, so the position ends at the last reachable
	/// one. A save is issued only if some value changed.
	/// </summary>
	public void PlayerProgressed(bool updateAll)
	{
		if(player.gameData != null)
		{
			bool needSave = false;
			
			int currentEpisode = 0;
			int currentCheckpoint = 0;
			if(!updateAll)
			{
				currentEpisode = GameInfo.CurrentEpisode;
				currentCheckpoint = GameInfo.CurrentCheckpoint;
				if(CheckUpdateLevelEntry(GameInfo.CurrentEpisode, GameInfo.CurrentCheckpoint))
				{
					needSave = true;
				}
			}
			else
			{
				for(int episodeNumber = 1; episodeNumber <= PlayerProgression.Episodes.Count; episodeNumber++)
				{
					FreakData.Episode episode = PlayerProgression.Episodes[episodeNumber - 1];
					if(episode.Available)
					{
						currentEpisode = episodeNumber;
						
						for(int checkpointNumber = 1; checkpointNumber <= episode.Checkpoints.Count; checkpointNumber++)
						{
							if(episode.Checkpoints[checkpointNumber - 1].Unlocked)
							{
								currentCheckpoint = checkpointNumber;
								if(CheckUpdateLevelEntry(episodeNumber, checkpointNumber))
								{
									needSave = true;
								}
							}
							else
							{
								break;
							}
						}
						
						if(CheckUpdateEndlessEntry(episodeNumber))
						{
							needSave = true;
						}
					}
					else
					{
						break;
					}
				}
			}
			
			// The -1 defaults make any real position count as ahead on a row that has none. For
			// example, stored 2/5 with current 2/3 is not written, but current 3/1 is.
			var oldEpisode = player.gameData.ContainsKey("episode") ? player.gameData.Get<int>("episode") : -1;
			var oldCheckpoint = player.gameData.ContainsKey("checkpoint") ? player.gameData.Get<int>("checkpoint") : -1;
			if(
				(currentEpisode > oldEpisode) ||
				(currentEpisode == oldEpisode && currentCheckpoint > oldCheckpoint)
			)
			{
				needSave = true;
				player.gameData["episode"] = currentEpisode;
				player.gameData["checkpoint"] = currentCheckpoint;
			}

			if(needSave)
			{
				Debug.Log("Updating progress");
				// Each save also sets FBId and an ACL that only the current Parse user can write
				// but anyone can read, which lets friends' queries read this row.
				player.gameData["FBId"] = FB.UserId;
				player.gameData.ACL = new ParseACL(ParseUser.CurrentUser) { PublicReadAccess = true, PublicWriteAccess = false };

				// The save is not awaited; its continuation only logs the outcome.
				player.gameData.SaveAsync().ContinueWith(t =>
				{
					if(t.IsFaulted || t.IsCanceled)
					{
						Debug.LogWarning("Failed to upload my leaderboard entry. Error: " + t.Exception);
					}
					else
					{
						Debug.Log("Updated leaderboard entry");
					}
				});
			}
		}
	}

	/// <summary>
	/// Checks the current episode's endless score only when updateAll is false.
	/// </summary>
	public void PlayerEndlessed(bool updateAll=false)
	{
		if(player.gameData != null)
		{
			bool needSave = false;
			
			if(!updateAll && CheckUpdateEndlessEntry(GameInfo.CurrentEpisode))
			{
				needSave = true;
			}

			if(needSave)
			{
				Debug.Log("Updating progress");
				player.gameData["FBId"] = FB.UserId;
				player.gameData.ACL = new ParseACL(ParseUser.CurrentUser) { PublicReadAccess = true, PublicWriteAccess = false };
				
				player.gameData.SaveAsync().ContinueWith(t =>
				{
					if(t.IsFaulted || t.IsCanceled)
					{
						Debug.LogWarning("Failed to upload my leaderboard entry. Error: " + t.Exception);
					}
					else
					{
						Debug.Log("Updated leaderboard entry");
					}
				});
			}
		}
	}

	/// <summary>
	/// Episode and checkpoint are 1-based. A BestTime of 0 or less counts as no time. A missing
	/// stored value defaults to 1e9, so any real time wins, and a new time must be lower by more
	/// than 0.001 to replace the stored one. For example, 41.2 against a stored 41.2005 differs by
	/// -0.0005, so nothing is written.
	/// </summary>
	bool CheckUpdateLevelEntry(int episode, int checkpoint)
	{
		bool updated = false;
		
		CheckpointData level = PlayerProgression.Episodes[episode - 1].Checkpoints[checkpoint - 1];
		
		if(level.BestTime > 0.0f)
		{
			var entry = EncodeLevel(episode, checkpoint);
			
			var oldTime = player.gameData.ContainsKey(entry) ? player.gameData.Get<float>(entry) : 1000000000.0f;

			if(level.BestTime - oldTime < - 0.001f)
			{
				updated = true;
				player.gameData[entry] = level.BestTime;
			}
		}
		
		return updated;
	}

	/// <summary>
	/// Higher scores are better. The 0.001 default means any score above it is written to a row
	/// that has none, and equal scores are never rewritten.
	/// </summary>
	bool CheckUpdateEndlessEntry(int episode)
	{
		bool updated = false;
		
		float score = PlayerProgression.Episodes[episode - 1].EndlessScore;
		
		if(score > 0.0f)
		{
			var entry = EncodeEndless(episode);
			
			var oldValue = player.gameData.ContainsKey(entry) ? player.gameData.Get<float>(entry) : 0.001f;
			
			if(score > oldValue)
			{
				updated = true;
				player.gameData[entry] = score;
			}
		}
		
		return updated;
	}

	/// <summary>
	/// Builds the row column names: episode 3 and checkpoint 2 give "e3_c2", and EncodeEndless(3)
	/// gives "e3_endless".
	/// </summary>
	public static string EncodeLevel(int episode, int checkpoint)
	{
		return string.Format("e{0}_c{1}", episode, checkpoint);
	}

	public static string EncodeEndless(int episode)
	{
		return string.Format("e{0}_endless", episode);
	}

	/// <summary>
	/// Orders by ascending time, and a null other counts as smaller.
	/// </summary>
	public class TopTime : IComparable<TopTime>
	{
		public User user;
		public float time;
		
		public int CompareTo(TopTime other)
		{
			if(other == null)
			{
				return 1;
			}
			
			return this.time.CompareTo(other.time);
		}
	}

	public class EndlessScore : IComparable<EndlessScore>
	{
		public User user;
		public float score;
		
		public int CompareTo(EndlessScore other)
		{
			if(other == null)
			{
				return 1;
			}
			
			return this.score.CompareTo(other.score);
		}
	}

	/// <summary>
	/// Takes the player and then each friend, skipping anyone without a row or without this entry,
	/// and sorts so the fastest time comes first. Returns an empty list when nobody has the entry.
	/// </summary>
	public List<TopTime> GetTopTimes(int episode, int checkpoint)
	{
		List<TopTime> times = new List<TopTime>();
		
		var entry = EncodeLevel(episode, checkpoint);
		TopTime result = GetTopTime(player, entry);
		if(result != null)
		{
			times.Add(result);
		}
		
		for(int i = 0; i < friends.Count; i++)
		{
			result = GetTopTime(friends[i], entry);
			if(result != null)
			{
				times.Add(result);
			}
		}
		
		times.Sort();
		
		return times;
	}
	
	public List<EndlessScore> GetTopEndlessScores(int episode)
	{
		List<EndlessScore> scores = new List<EndlessScore>();
		
		var entry = EncodeEndless(episode);
		EndlessScore score = GetTopEndlessScore(player, entry);
		if(score != null)
		{
			scores.Add(score);
		}
		
		for(int i = 0; i < friends.Count; i++)
		{
			score = GetTopEndlessScore(friends[i], entry);
			if(score != null)
			{
				scores.Add(score);
			}
		}
		
		// An ascending sort followed by Reverse puts the highest score first.
		scores.Sort();
		scores.Reverse();
		
		return scores;
	}
	
	TopTime GetTopTime(User user, string levelEntry)
	{
		if(user.gameData != null)
		{
			if(user.gameData.ContainsKey(levelEntry))
			{
				return new TopTime()
				{
					user = user,
					time = user.gameData.Get<float>(levelEntry)
				};
			}
		}
		
		return null;
	}
	
	EndlessScore GetTopEndlessScore(User user, string levelEntry)
	{
		if(user.gameData != null)
		{
			if(user.gameData.ContainsKey(levelEntry))
			{
				return new EndlessScore()
				{
					user = user,
					score = user.gameData.Get<float>(levelEntry)
				};
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Runs only when a new GameData row was created. It reads the Android ID through JNI; if that
	/// throws, the error is logged, value stays null and nothing is uploaded. Otherwise it fetches
	/// the first UserInfo row whose FBId or stored Android ID matches, creating one if none does,
	/// writes the player's profile fields to it and saves without awaiting.
	/// </summary>
	void UploadUserInfo()
	{
		string key = null;
		string value = null;

		key = "id_androidId";
		
		try
		{   
		    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");          
		    AndroidJavaObject currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");                  
		    AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");                  
		    AndroidJavaClass secure = new AndroidJavaClass ("android.provider.Settings$Secure");                  
		    value = secure.CallStatic<string>("getString", contentResolver, "android_id");
		}
		catch(Exception ex)
		{   
			Debug.LogError("Failed to fetch Android id. Error: " + ex);
		}

		// key is always set just above, so in practice this checks whether the Android ID was
		// read.
		if(!string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
		{
			Debug.Log("Fetching user info");

			// Try fetching by player id
			var queryById = ParseObject.GetQuery("UserInfo").WhereMatches("FBId", "^" + player.FBId + "$");

			// Or by Android Id
			var queryByAndroidId = ParseObject.GetQuery("UserInfo").WhereMatches(key, "^" + value + "$");

			// Combine into final query
			var query = ParseObject.GetQuery("UserInfo").Or(new ParseQuery<ParseObject>[] {queryById, queryByAndroidId});

			query.FirstOrDefaultAsync().ContinueWith(t =>
			{
				if(!t.IsCanceled && !t.IsFaulted)
				{
					Debug.Log("Fetched user info. Existing: " + (t.Result != null));
					// Reusing a matched row means this device or Facebook id updates the existing
					// row instead of adding another.
					ParseObject userInfo = (t.Result != null) ? t.Result : new ParseObject("UserInfo");
					
					// Flood info with Android id
					userInfo[key] = value;
					userInfo["FBId"] = player.FBId;
					
					userInfo["name"] = player.name;
					userInfo["email"] = player.email;
					userInfo["gender"] = player.gender;
					userInfo["birthday"] = player.birthday;
					
					Debug.Log("Updating user info");					
					userInfo.SaveAsync().ContinueWith(u =>
					{
						if(!u.IsCanceled && !u.IsFaulted)
						{
							Debug.Log("User info updated");					
						}
						else
						{
							Debug.LogError("Failed to update user info. Error: " + u.Exception);
						}
					});
				}
				else
				{
					Debug.LogError("Failed to fetch user info. Error: " + t.Exception);
				}
			});
		}
	}
}
