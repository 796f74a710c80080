/*
 * Builds a two-column radio browser. Start fills the genre column with a built-in "Video Games"
 * entry plus genres fetched as XML from an online list. Turning on a genre toggle loads its
 * stations into the station column, and turning on a station stores its stream address in
 * preferences and has AudioManager reload. Online stations hold only an id, which is resolved by a
 * further request using the tune-in path kept in SHOUTURL; local stations come from an XML file in
 * the data folder and hold the stream address directly. List items come from pools, so each
 * rebuild clears the pool, rewires listeners and resets the first/last markers.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Net;
using System.Xml;
using Crosstales.Common.Util;
using Crosstales.OnlineCheck;


public class PanelSettings_Window_Radios : PanelSettings
{
	public GameObject VerticalLayOutParent_Genres;
	public GameObject VerticalLayOutParent_Stations;
	public ToggleGroup toggleGroup_Genre;
	public ToggleGroup toggleGroup_Station;

	/// <summary>
	/// Tune-in path taken from the most recent station list that had a tunein element;
	/// _GetURLOfStation builds its request from it.
	/// </summary>
	string SHOUTURL = "";



	override protected void Start ()
	{
		// The column and its pool are emptied before the built-in entry is taken, so that entry
		// becomes the first child.
		VerticalLayOutParent_Genres.transform.DetachChildren();
		PoolManager.instance.ClearPool("RadioList_Genre");
		GameObject il = PoolManager.instance.GetPooledObject("RadioList_Genre");
		il.GetComponent<Toggle>().group = toggleGroup_Genre;
		il.GetComponent<Button_RadioWindow_Genre_Object>().Setup("❤  Video Games", "25", "#3E666E", "#385D64", "62");
		// Removing listeners first keeps a reused pooled item from also firing a handler from its
		// earlier use.
		il.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
		il.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool value) {
			_ChangeStationListLocal(value);
		});
		il.transform.SetParent(VerticalLayOutParent_Genres.transform, false);


		// When offline, only the built-in entry is listed and a network message is shown instead.
		if( Singleton<OnlineCheck>.Instance.isInternetAvailable == false)
		{
			PanelManager.instance.displayMsg("Network",0,3,6f,StringResources.NotConnected, StringResources.NoConnectionOrOffline);	
		}
		else
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				// A null resolver stops the parser from fetching external DTDs or entities
				// referenced by the response.
				doc.XmlResolver = null;
				WebRequest req = WebRequest.Create(_SETURL());

				// The request is synchronous, so Start waits up to 3000 ms here. Any failure goes
				// to the catch and leaves the genres added so far.
				req.Timeout = 3000;
				using (WebResponse resp = req.GetResponse())
				{
					using (System.IO.Stream stream = resp.GetResponseStream())
					{
						doc.Load(stream);
					}
				}

				if (doc.SelectSingleNode("/genrelist/genre") != null)
				{
					foreach (XmlNode item in doc.SelectNodes("/genrelist/genre"))
					{
						int value = 0;
						// Genres whose count isn't an integer or is zero or less are skipped. For
						// example, count="0" adds nothing, while count="12" adds a toggle showing
						// the name and 12. A genre with no count attribute throws, ending the loop
						// through the catch.
						if (int.TryParse(item.Attributes["count"].Value, out value))
						{
							if(value > 0)
							{
								GameObject il2 = PoolManager.instance.GetPooledObject("RadioList_Genre");
								il2.GetComponent<Toggle>().group = toggleGroup_Genre;
								il2.GetComponent<Button_RadioWindow_Genre_Object>().Setup(item.Attributes["name"].Value, item.Attributes["count"].Value,"","","");

								il2.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
								il2.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn) {
									// The closure captures this iteration's item, so each toggle
									// requests its own genre's stations.
									_ChangeGenreList(item.Attributes["name"].Value, isOn);
								});

								il2.transform.SetParent(VerticalLayOutParent_Genres.transform, false);
							}
						}
					}
				}
				else
				{
					Debug.Log($"Getting webradio genres list: Malformed XML file or no children inside");
				}
			}
			catch (System.Exception)
			{
				Debug.Log($"Error while getting webradio genres list");
			}
		}

		// The first and last genre items are marked. With a single item, that one entry gets both
		// markers.
		MixedExplicitAutomaticToggle[] uu = VerticalLayOutParent_Genres.GetComponentsInChildren<MixedExplicitAutomaticToggle>();
		int abc = uu.Length;
		if (abc > 0)
		{
			uu[0].first = true;
			uu[abc - 1].last = true;
		}

		base.Start();
	}

	/// <summary>
	/// Returns the genre-list address, decoded by EncodedTextReader.DecryptString from the two byte
	/// arrays on every call.
	/// </summary>
	private string _SETURL()
	{
		return EncodedTextReader.DecryptString(
			new byte[] { 221, 101, 216, 114, 177, 142, 173, 114, 85, 250, 84, 106, 96, 155, 85, 18, 255, 125, 247, 122, 52, 44, 10, 183, 191, 3, 165, 53, 212, 89, 215, 203, 40, 199, 141, 178, 17, 74, 76, 34, 10, 238, 254, 66, 158, 162, 10, 226, 25, 97, 236, 108, 179, 155, 120, 161, 106, 115, 1, 224, 169, 68, 254, 92 },
			new byte[] { 181, 17, 172, 2, 139, 161, 130, 19, 37, 147, 122, 25, 8, 244, 32, 102, 156, 28, 132, 14, 26, 79, 101, 218, 144, 111, 192, 82, 181, 58, 174, 228, 79, 162, 227, 192, 116, 38, 37, 81, 126, 209, 149, 127, 216, 214, 51, 147, 99, 50, 164, 38, 132, 200, 26, 242, 93, 2, 50, 146, 71, 213, 113, 125 });
	}

	/// <summary>
	/// Decodes the station-list address prefix and appends the argument; _ChangeGenreList passes a
	/// genre name.
	/// </summary>
	private string _RADIOPATH(string StationID)
	{
		return EncodedTextReader.DecryptString(
			new byte[] { 237, 84, 1, 234, 18, 0, 200, 2, 152, 110, 156, 176, 98, 101, 1, 158, 79, 75, 42, 51, 222, 130, 131, 21, 98, 91, 11, 20, 159, 227, 60, 156, 178, 93, 183, 42, 212, 140, 133, 254, 16, 140, 249, 189, 104, 140, 247, 119, 57, 237, 174, 68, 163, 86, 38, 101, 10, 111, 141, 208, 213, 168, 159, 145 },
			new byte[] { 133, 32, 117, 154, 40, 47, 231, 99, 232, 7, 178, 195, 10, 10, 116, 234, 44, 42, 89, 71, 240, 225, 236, 120, 77, 55, 110, 115, 254, 128, 69, 179, 213, 56, 217, 88, 177, 255, 224, 159, 98, 239, 145, 130, 3, 177, 177, 3, 0, 156, 212, 23, 235, 28, 17, 54, 104, 60, 186, 161, 230, 218, 185, 252, 153, 105, 96, 159, 118, 105, 167, 45, 245, 30, 249, 215, 68, 9, 104, 243, 38, 63, 23, 2, 238, 178, 165, 114, 7, 53, 121, 113, 162, 13, 173, 19, 239, 123, 62, 147, 43, 182, 147, 8, 97, 161, 156, 74, 215, 239, 216, 252, 146, 118, 216, 179, 196, 185, 104, 122, 89, 112, 247, 81, 17, 8, 53, 98 }) + StationID;
	}

	/// <summary>
	/// Input is ignored unless PanelManager reports a panel open. Cancel returns to Preferences,
	/// and Home and End select firstObject and lastObject.
	/// </summary>
	protected override void Update()
	{
		if (PanelManager.instance.panelOpened == false)
			return;

		if (GameInput.GetButtonDown("UICancel"))
		{
			PanelManager.instance.openPanel("Preferences");
		}
		else if (GameInput.GetButtonDown("Home"))
		{
			StartCoroutine(_SelectButton(firstObject));
		}
		else if (GameInput.GetButtonDown("End"))
		{
			StartCoroutine(_SelectButton(lastObject));
		}

		string inputString = Input.inputString;
		if (inputString == "")
			return;

		// Only the first character typed this frame counts. Codes 39 to 122 pass, covering digits,
		// letters and some punctuation. For example, 'r' (114) becomes 'R' and selects the first
		// genre, in child order, whose label starts with R.
		char pressedChar = inputString[0];
		int pressedCharASCII = System.Convert.ToInt32(pressedChar);
		if (pressedCharASCII > 38 && pressedCharASCII < 123)
		{
			char upperPressedChar = char.ToUpper(pressedChar);
			foreach (Selectable selectable in GetComponentsInChildren<Selectable>())
			{
				// Only genre items carry this component, so station items are never jump targets.
				Button_RadioWindow_Genre_Object button = selectable.gameObject.GetComponent<Button_RadioWindow_Genre_Object>();
				if (button != null && button.genreName.text.ToUpper().StartsWith(upperPressedChar))
				{
					StartCoroutine(_SelectButton(selectable));
					break;
				}
			}
		}
	}

	/// <summary>
	/// The toggle group also calls this with false when the previous genre switches off, and that
	/// call is ignored.
	/// </summary>
	private void _ChangeGenreList(string genre, bool value)
	{
		if (value == false)
			return;

		// The column is cleared before the network check, so the station list stays empty when
		// offline.
		VerticalLayOutParent_Stations.transform.DetachChildren();
		PoolManager.instance.ClearPool("RadioList_Station");

		if (Singleton<OnlineCheck>.Instance.isInternetAvailable == false)
		{
			PanelManager.instance.displayMsg("Network", 0, 3, 6f, StringResources.NotConnected, StringResources.NoConnectionOrOffline);
			return;
		}

		try
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			WebRequest req = WebRequest.Create(_RADIOPATH(genre));

			// The station list gets 10000 ms, longer than the genre request.
			req.Timeout = 10000;
			using (WebResponse resp = req.GetResponse())
			{
				using (System.IO.Stream stream = resp.GetResponseStream())
				{
					doc.Load(stream);
				}
			}

			// A tunein element and at least one station are both required. Otherwise nothing is
			// listed and SHOUTURL keeps its previous value.
			if (doc.SelectSingleNode("/stationlist/tunein") != null && doc.SelectSingleNode("/stationlist/station") != null)
			{
				SHOUTURL = doc.SelectSingleNode("/stationlist/tunein").Attributes["base"].Value;

				foreach (XmlNode item in doc.SelectNodes("/stationlist/station"))
				{

					string tName = "";
					string tLocation = "";
					string tDesc = "";
					// A missing name, lc or ct attribute becomes an empty string instead of
					// throwing.
					if (item.Attributes["name"] != null)
						tName = item.Attributes["name"].Value;
					if (item.Attributes["lc"] != null)
						tLocation = item.Attributes["lc"].Value;
					if (item.Attributes["ct"] != null)
						tDesc = item.Attributes["ct"].Value;

					GameObject il = PoolManager.instance.GetPooledObject("RadioList_Station");
					// The group is removed while the reused toggle is forced off and reassigned
					// after parenting, so the reset doesn't involve toggleGroup_Station.
					il.GetComponent<Toggle>().group = null;
					UiValueSetter.SetValue(il.GetComponent<Toggle>(), false);

					// Pooled items may still carry markers from an earlier list, so both are
					// cleared; only the real ends are marked again below.
					il.GetComponent<MixedExplicitAutomaticToggle>().first = false;
					il.GetComponent<MixedExplicitAutomaticToggle>().last = false;

					il.GetComponent<Button_RadioWindow_Station_Object>().Setup(tName, tLocation, tDesc);

					il.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
					il.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn) {
						// The id attribute is read only when the toggle turns on, not when the
						// list is built.
						_ChangeSongList(item.Attributes["id"].Value, isOn);
					});

					il.transform.SetParent(VerticalLayOutParent_Stations.transform, false);
					il.GetComponent<Toggle>().group = toggleGroup_Station;

				}

				MixedExplicitAutomaticToggle[] uu = VerticalLayOutParent_Stations.GetComponentsInChildren<MixedExplicitAutomaticToggle>();
				int abc = uu.Length;
				if (abc > 0)
				{
					uu[0].first = true;
					uu[abc - 1].last = true;
				}
			}
			else
			{
				Debug.Log($"Getting radio station list: Malformed XML file or no children inside");
			}
		}
		catch (System.Exception)
		{
			Debug.Log($"Error while getting radio station list");
		}

		// Runs after the try/catch, whether or not the list loaded.
		StartCoroutine(_SelectFocusedButton());
	}

	private void _ChangeStationListLocal(bool value)
	{
		if (value == false)
			return;

		VerticalLayOutParent_Stations.transform.DetachChildren();
		PoolManager.instance.ClearPool("RadioList_Station");

		try
		{
			XmlDocument doc = new XmlDocument();
			// Read from path_Data with no network check. Each Station element needs name,
			// description and stream attributes; a missing name or description throws and stops
			// the list at that item.
			doc.Load(PreferencesManager.instance.path_Data + "RadioStations_VideoGames.xml");

			foreach (XmlNode item in doc.DocumentElement.SelectNodes("Station"))
			{
				GameObject il = PoolManager.instance.GetPooledObject("RadioList_Station");
				il.GetComponent<Toggle>().group = null;
				UiValueSetter.SetValue(il.GetComponent<Toggle>(), false);

				il.GetComponent<MixedExplicitAutomaticToggle>().first = false;
				il.GetComponent<MixedExplicitAutomaticToggle>().last = false;

				// Local stations have no location, so "N/A" is shown.
				il.GetComponent<Button_RadioWindow_Station_Object>().Setup(item.Attributes["name"].Value, "N/A", item.Attributes["description"].Value);

				il.GetComponent<Toggle>().onValueChanged.RemoveAllListeners();
				il.GetComponent<Toggle>().onValueChanged.AddListener(delegate (bool isOn) {
					_ChangeSongListLocal(item.Attributes["stream"].Value, isOn);
				});

				il.transform.SetParent(VerticalLayOutParent_Stations.transform, false);
				il.GetComponent<Toggle>().group = toggleGroup_Station;

			}

			MixedExplicitAutomaticToggle[] uu = VerticalLayOutParent_Stations.GetComponentsInChildren<MixedExplicitAutomaticToggle>();
			int abc = uu.Length;
			if (abc > 0)
			{
				uu[0].first = true;
				uu[abc - 1].last = true;
			}
		}
		catch (System.Exception)
		{
			Debug.Log($"Error while getting video games radio station list");
		}

		StartCoroutine(_SelectFocusedButton());
	}

	/// <summary>
	/// Local entries already hold the stream address and store it directly. A null or empty address
	/// leaves the current radio setting unchanged.
	/// </summary>
	private void _ChangeSongListLocal(string url, bool value)
	{
		if (value == false)
			return;

		if(string.IsNullOrEmpty(url) == false)
		{
			PreferencesManager.instance.mgPrefs.music_radio = url;
			AudioManager.instance.FeedList();
		}
	}

	/// <summary>
	/// The id is resolved to a stream address by a request first. A null result from a failed
	/// lookup changes nothing.
	/// </summary>
	private void _ChangeSongList(string station, bool value)
	{
		if (value == false)
			return;

		string streamURL = _GetURLOfStation(station);
		Debug.Log(streamURL);
		if (streamURL != null)
		{
			PreferencesManager.instance.mgPrefs.music_radio = streamURL;
			AudioManager.instance.FeedList();
		}
	}

	/// <summary>
	/// Requests the tune-in path for the station id and scans the reply line by line. From the
	/// first line containing "http", it returns "http" plus the text up to any next "http". For
	/// example, "File1=httpX" splits into "File1=" and "X" and yields "httpX". Being offline, an
	/// error, a timeout, or no such line gives null.
	/// </summary>
	private string _GetURLOfStation(string station)
	{
		if (Singleton<OnlineCheck>.Instance.isInternetAvailable == false)
		{
			PanelManager.instance.displayMsg("Network", 0, 3, 6f, StringResources.NotConnected, StringResources.NoConnectionOrOffline);
			return null;
		}

		try
		{
			string url = null;
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create("http://yp.shoutcast.com" + SHOUTURL + "?id=" + station);
			// Timeout limits getting the response and ReadWriteTimeout limits reads from the
			// stream, each to 5000 ms.
			request.Timeout = 5000;
			request.ReadWriteTimeout = 5000;
			using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
			using (System.IO.StreamReader sr = new System.IO.StreamReader(response.GetResponseStream(), true))
			{
				while (sr.Peek() >= 0)
				{
					url = sr.ReadLine();

					if (url.Contains("http"))
					{
						var URLParts = url.Split(new[] { "http" }, System.StringSplitOptions.None);

						return "http" + URLParts[1];
					}
				}
			}
			return null;
		}
		catch (System.Exception)
		{
			return null;
		}
	}




	/// <summary>
	/// Slides in horizontally to x = 25 after finishing any slide-out, so that tween's deactivation
	/// can't undo this reactivation.
	/// </summary>
	public override void openPanel()
	{
		base.openPanel();

		DOTween.Complete("panelout");
		this.gameObject.SetActive(true);

		this.gameObject.transform.DOMoveX(25f, 0.3f).SetId("panelin").SetEase(Ease.OutQuart);
	}

	public override void closePanel()
	{
		base.closePanel();

		DOTween.Complete("panelin");

		// Slides out to the negative of PanelOffset.x, so an offset of 800 ends at x = -800, and
		// deactivates only when the tween completes.
		this.gameObject.transform.DOMoveX(PanelOffset.x * -1f, 0.3f).SetId("panelout").SetEase(Ease.InQuart).OnComplete(() => { this.gameObject.SetActive(false); });
	}
}
