/*
 * Fetches cross-promotion data from a Parse backend and builds a list of CrossPromoGameItem,
 * marking the games this device's user already has. Start calls Initialize, which queries the
 * games table by device UDID. On success it may queue a user update and then queries the
 * cross_marketing rows shown on this platform. Parse continuations run off the main thread, so
 * each follow-up step is queued through EventsManager, and the final merge reports through
 * OnCompleteAllRequests. When offline or on failure, saved XML files in persistent storage are
 * loaded instead, and listeners hear back only if that yields games.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using System.Threading.Tasks;
using System.Collections;
using System.IO;

namespace Zalmera{
	public class ParseManagerMT : Singleton<ParseManagerMT>{

		public enum RequestResult{
			NO_EXCEPTION = 0,
			ALL_GAMES_ARE_INSTALLED = 1,
			CONNECTION_ERROR = 2,
			SERVER_ERROR = 3
		}

		public Action<RequestResult> OnCompleteAllRequests;
		public Action<RequestResult> OncompleteMapRequests;

		public General.Store selectedStore;

		/// <summary>
		/// A games row whose game_id equals this value marks the user as registered for this game,
		/// and items with this ID are left out of both tab lists.
		/// </summary>
		private const int GameID = 0; //  0 - 50000001
		private const float GameVersion = 1.0f;

		public string GetLocalDataPath
		{
			get
			{
				return Application.persistentDataPath;
			}
		}

		private int _totalLocalSavedGames;
		private List<CrossPromoGameItem> _gamesList = new List<CrossPromoGameItem>();
		private List<cross_marketing> allGamesList = new List<cross_marketing>();
		private List<games> boughtGamesList = new List<games>();
		/// <summary>
		/// Filled when the games query returns a row for GameID; POST_UpdateUser returns without a
		/// request while it is null.
		/// </summary>
		private games registeredUser = null;

		/// <summary>
		/// Counts successful games-table queries since Initialize; once it passes three, no further
		/// requests are queued.
		/// </summary>
		private int counterRequested = 0;


		public bool IsOnline
		{
			get
			{
				return Application.internetReachability != NetworkReachability.NotReachable;
			}
		}

		public List<CrossPromoGameItem> GetMTGamesList
		{
			get
			{
				List<CrossPromoGameItem> tempList = new List<CrossPromoGameItem>();
				foreach (CrossPromoGameItem item in _gamesList)
				{
					// IDs below 1000 land here and IDs above 1000 in GetMLPGamesList, so an item
					// with ID exactly 1000 appears in neither.
					if (item.gamesIDData.gameID != GameID && item.gamesIDData.gameID < 1000)
					{
						tempList.Add(item);
					}
				}
				return tempList;
			}
		}

		public List<CrossPromoGameItem> GetMLPGamesList
		{
			get
			{
				List<CrossPromoGameItem> tempList = new List<CrossPromoGameItem>();
				foreach (CrossPromoGameItem item in _gamesList)
				{
					if (item.gamesIDData.gameID != GameID && item.gamesIDData.gameID > 1000)
					{
						tempList.Add(item);
					}
				}
				return tempList;
			}
		}

		public CrossPromoGameItem PromoGame
		{
			get
			{
				// Returns the first item in list order that is not installed, or null when the
				// list is empty or every item is installed.
				for (int i = 0; i < _gamesList.Count; i++)
				{
					if (!_gamesList[i].gamesIDData.isInstalled)
					{
						return _gamesList[i];
					}
				}
				return null;
			}
		}

		public string GetGameItemNamePrefix
		{
			get
			{
				return "game_icon_";
			}
		}

		public void Initialize()
		{
			print("### PARSE MANAGER: Start initialization...");

			// Resetting the counter lets a fresh Initialize run the request chain again.
			counterRequested = 0;
			
			GET_BoughtGames();
		}

		private string persistentDataPath;

		void Awake()
		{
			// Set in Awake so the store is already chosen before Start begins the requests that
			// read General.
			General.SelectedStore = selectedStore;

			persistentDataPath = Application.persistentDataPath;
		}

		void Start(){
			Initialize();
		}

		private void LoadLocalData()
		{
			lock (persistentDataPath) 
			{ 
				// The pattern matches the icons' files of both tabs, such as "mtg_mt_game_icon_0.xml".
				string prefix_pattern = "mtg_*" + GetGameItemNamePrefix + "*.xml";

				string[] files = Directory.GetFiles(persistentDataPath, prefix_pattern); 
				// The number of files will be in "files.Length"
				Array.Sort(files);

				// The list is rebuilt purely from the files found, so it ends up empty when no
				// file matches.
				_gamesList.Clear ();

				for (int i = 0; i < files.Length; i++) {
					Debug.Log ("1 " + files[i]);
					// Each file is read whole and deserialized into a Save, which seeds one item.
					var save = Utils.Deserialize<Save> (File.ReadAllText (files[i]));
					CrossPromoGameItem item = new CrossPromoGameItem (save);
					_gamesList.Add (item);
				}
			}
		}

		private void CallbackLocalComputation()
		{
			// This runs on the main thread through EventsManager after both queries have filled
			// allGamesList and boughtGamesList.
			_gamesList = RetrieveGamesList (allGamesList, boughtGamesList);
			if (OnCompleteAllRequests != null)
			{
				if (PromoGame == null)
				{
					OnCompleteAllRequests(RequestResult.ALL_GAMES_ARE_INSTALLED);
				}
				else
				{
					OnCompleteAllRequests(RequestResult.NO_EXCEPTION);
				}
			}
		}

		private List<CrossPromoGameItem> RetrieveGamesList(List<cross_marketing> listAll, List<games> listInstalled)
		{
			List<CrossPromoGameItem> list = new List<CrossPromoGameItem>();
			// Marks an item installed when any bought row shares its game_id. For example, all
			// rows 3 and 7 with bought row 7 give item 7 installed and item 3 not.
			print(listAll.Count + " - " + listInstalled.Count);
			for (int i = 0; i < listAll.Count; i++)
			{
				CrossPromoGameItem crossPromoGameItem = GetNewCrossPromoItem(listAll[i]);
				list.Add(crossPromoGameItem);
				for (int j = 0; j < listInstalled.Count; j++)
				{
					if (listAll[i].game_id == listInstalled[j].game_id)
					{
						crossPromoGameItem.gamesIDData.isInstalled = true;
					}
				}
			}
			return list;
		}

		private void OnConnectionError()
		{
			print("### PARSE MANAGER: No Internet connection");
			LoadLocalData();
			// With no saved files, nothing is reported, so listeners hear nothing at all.
			if (_gamesList.Count > 0 && OnCompleteAllRequests != null)
			{
				OnCompleteAllRequests(RequestResult.CONNECTION_ERROR);
			}
		}

		private void OnError()
		{
			print("### PARSE MANAGER: Server error");
			LoadLocalData();
			if (_gamesList.Count > 0 && OnCompleteAllRequests != null)
			{
				// Reached from Parse continuations on background threads, so the callback is
				// queued onto the main thread rather than invoked directly.
				EventsManager.instance.QueueEvent(new Action(()=>OnCompleteAllRequests(RequestResult.SERVER_ERROR)));
			}
		}

		public  CrossPromoGameItem GetNewCrossPromoItem(cross_marketing cm){

			// Built with a null Save and then filled from the row and its games_id pointer, whose
			// fields are available because the cross_marketing query includes it.
			CrossPromoGameItem crossPromoGameItem = new CrossPromoGameItem(null);

			crossPromoGameItem.crossMarketingData.gameID = cm.game_id;
			crossPromoGameItem.crossMarketingData.serverIconURL = General.GetIconURL(cm);
			crossPromoGameItem.crossMarketingData.dateUpdate = General.GetDateUpdate(cm).ToString();
			crossPromoGameItem.crossMarketingData.bannerPriorityColumn = General.GetPriority();
			crossPromoGameItem.crossMarketingData.serverBigBannerURL = General.GetTopImageURL(cm);
			crossPromoGameItem.crossMarketingData.serverSmallBannerURL = General.GetBannerURL(cm);
			crossPromoGameItem.crossMarketingData.updatedAt = cm.UpdatedAt.ToString();

			crossPromoGameItem.gamesIDData.gameID = cm.games_id.game_id;
			crossPromoGameItem.gamesIDData.schemeURL = cm.games_id.url_scheme;
			crossPromoGameItem.gamesIDData.appID = General.GetAppID(cm.games_id);
			crossPromoGameItem.gamesIDData.typeUpdate = General.GetUpdateType(cm.games_id);
			crossPromoGameItem.gamesIDData.versionUpdate = General.GetVersionUpdate(cm.games_id);

			crossPromoGameItem.gamesIDData.storeURL = General.GetStoreUrl(cm.games_id);

			crossPromoGameItem.gamesIDData.bundleID = General.GetBundle(cm.games_id);

			crossPromoGameItem.gamesIDData.updatedAt = cm.games_id.UpdatedAt.ToString();

			return crossPromoGameItem;
		}

		private void POST_RegisterUser()
		{
			if(!IsOnline)
			{
				OnConnectionError();
			}
			else
			{
				print("### PARSE MANAGER: Register user...");

				games user = new games()
				{
					user_id = General.GetUDID(),
					time_stamp = DateTime.Now,
					game_id = GameID,
					os = General.GetOS(),
					os_version = General.GetOSVersion()
				};

				// The Parse continuation runs off the main thread. The next request is therefore
				// queued back onto the main thread through EventsManager.
				user.SaveAsync().ContinueWith((te) =>
					{
						if (te.IsFaulted || te.IsCanceled)
						{
							// A canceled task may carry no exception, and this message reads its
							// base exception.
							print("### PARSE MANAGER: Error registering user to games table: " + te.Exception.GetBaseException());

							OnError();
						}
						else
						{
							print("### PARSE MANAGER: Registering user was successfully complete!");

							EventsManager.instance.QueueEvent(new Action(()=>GET_BoughtGames()));
						}
					});
			}
		}

		private void POST_UpdateUser()
		{
			if(!IsOnline)
			{
				OnConnectionError();
			}
			else
			{

				// With no matching row, the update is skipped silently and no completion is
				// reported from here.
				if (registeredUser == null)
				{
					return;
				}

				print("### PARSE MANAGER: Update user...");

				registeredUser.time_stamp = DateTime.Now;
				registeredUser.os = General.GetOS();
				registeredUser.os_version = General.GetOSVersion();

				registeredUser.SaveAsync().ContinueWith((te) =>
					{
						if (te.IsFaulted || te.IsCanceled)
						{
							print("### PARSE MANAGER: Error updating user in games table: " + te.Exception.GetBaseException());

							OnError();
						}
						else
						{
							print("### PARSE MANAGER: Updating user was successfully complete!");
						}
					});
			}
		}
			
		private void GET_BoughtGames()
		{
			if(!IsOnline)
			{
				OnConnectionError();
			}
			else
			{
				print("### PARSE MANAGER: Check bought games...");

				ParseQuery<games> query = new ParseQuery<games>()
				                                     .WhereEqualTo("user_id", General.GetUDID());

				query.FindAsync().ContinueWith(tGames =>
					{
						if (tGames.IsFaulted || tGames.IsCanceled)
						{
							print("### PARSE MANAGER: Error getting games table: " + tGames.Exception.GetBaseException());

							OnError();
						}
						else
						{
							bool userIsRegistered = false;

							IEnumerable<games> results = tGames.Result;

							//bought games
							boughtGamesList.Clear();
							// Every returned row counts as bought, including this game's own
							// registration row.
							foreach (games item in results)
							{
								if (item.game_id == GameID)
								{
									userIsRegistered = true;
									registeredUser = item;
								}
								boughtGamesList.Add(item);
							}

							counterRequested++;

							// This allows at most three passes per Initialize; after that the
							// chain stops without calling any completion callback.
							if(counterRequested <= 3)
							{
								if (userIsRegistered)
								{
									EventsManager.instance.QueueEvent(new Action(()=>POST_UpdateUser()));
								}
								EventsManager.instance.QueueEvent(new Action(()=>GET_CrossMarketingItems()));
							}
							else
							{
								print("### PARSE MANAGER: To many requestes, stack overflow...");
							}
						}
					});
			}
		}

		private void GET_CrossMarketingItems()
		{
			if(!IsOnline)
			{
				OnConnectionError();
			}
			else
			{
				print("### PARSE MANAGER: Request all games...");
				// Rows are sorted by the priority column, the games_id pointer is fetched with
				// them, and only rows whose show column for this platform equals 1 are returned.
				ParseQuery<cross_marketing> query = new ParseQuery<cross_marketing>()
				                                                .OrderBy(General.GetPriority())
				                                                .Include("games_id")
				                                                .WhereEqualTo("show" + General.GetPlatform(), 1);

				query.FindAsync().ContinueWith(tCrossPromo =>
					{
						if (tCrossPromo.IsFaulted || tCrossPromo.IsCanceled)
						{

							OnError();
						}
						else
						{

							IEnumerable<cross_marketing> results = tCrossPromo.Result;

							//all games

							allGamesList.Clear();

							foreach (cross_marketing item in results)
							{
								allGamesList.Add(item);
							}

							// CallbackLocalComputation merges allGamesList with boughtGamesList on
							// the main thread, after both have been filled.
							EventsManager.instance.QueueEvent(new Action(()=>CallbackLocalComputation()));

							print("### PARSE MANAGER: All requested are completed.");
						}
					});
			}
		}
	}
}
