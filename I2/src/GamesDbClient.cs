/*
 * Talks to a remote game catalog over HTTP through WebClient. Login posts credentials and keeps
 * the returned session ID. SearchGame appends that ID to each query and pulls a media URL, CRC and
 * file extension out of the text response. DownloadMedia saves a found URL to a file. Responses
 * are parsed by finding quoted attributes such as Session="..." with 1-based string helpers.
 * sessionId stays null until Login runs.
 */
using System;
using System.Net;
using System.Web;

public class GamesDbClient
	{
		// APIs
		public const string ProductGuidOne = "PRODUCT_GUID_ONE";
		public const string ProductGuidTwo = "PRODUCT_GUID_TWO";
		public const string ProductGuidThree = "PRODUCT_GUID_THREE";

		private string sessionId;
		public int userType;
		/// <summary>
		/// Static, so failures are counted across all instances, and nothing shown resets the
		/// count. Failures one to ten are swallowed and the eleventh throws.
		/// </summary>
		static int searchFailures = 0;
		public static bool TraceEnabled = false;
		public static bool CacheEnabled;

		public GamesDbClient()
		{
		}

		public bool Login(SearchSource source, string user, string apiKey, string product)
		{
			//	Perform the authentication
			WebClient client = new WebClient();
			string response = "";
			// Cleared first, so a failed or unparsable login leaves it empty and the method
			// returns false.
			sessionId = "";

			//Use post to login.
			client.Headers["Content-Type"] = "application/x-www-form-urlencoded";
			// user and apiKey are URL-encoded, while product is appended as given.
			string post_data = "user=" + HttpUtility.UrlEncode(user) + "&api=" + HttpUtility.UrlEncode(apiKey) + "&product=" + product;
			try 
			{
				response = client.UploadString("https://api.gamecatalog.example/login.aspx", post_data);
				
		
				//	Extract the session ID
				int idx = InStr(response, "Session=\"");
				// InStr returns 0 when the text is missing. For a response starting
				// Session="ab12", idx is 1, then 10 after skipping the 9-character prefix, and the
				// value read up to the next quote is "ab12".
				if (idx > 0)
				{
					idx += Len("Session=\"");
					// A quote right after the prefix means an empty value, which is skipped so
					// sessionId stays empty.
					if ((Mid(response, idx, 1)) != "\"")
					{
						response = Mid(response, idx);
						sessionId = Mid(response, 1, InStr(response, "\"") - 1);
					}
				}
			}
			catch(Exception)
			{
			}
			// UserType is parsed only after a session was found. This parse sits outside the try,
			// so non-numeric text makes int.Parse throw FormatException to the caller.
			if (sessionId != "")
			{
				//	Extract the "UserType".
				int idx = InStr(response,"UserType=\"");
				if (idx > 0)
				{
					idx += "UserType=\"".Length;
					if ((Mid(response, idx, 1)) != "\"")
					{
						response = Mid(response, idx);
						userType = int.Parse(Mid(response, 1, InStr(response, "\"")-1));
					}
				}

				client.Dispose();
				return true;
			}
			client.Dispose();

			return false;
		}

		/// <summary>
		/// Saves info.Url to path. On failure the client is disposed and the exception is thrown on
		/// to the caller.
		/// </summary>
		public void DownloadMedia(DownloadInfo info, string path)
		{
			//	Setup the webclient
			WebClient client = new WebClient();

			try 
			{
				//	Attempt to download the file.
				client.DownloadFile(info.Url, path);
			}
			catch(Exception error)
			{
				client.Dispose();
				throw error;
			}

			client.Dispose();
		}

		public DownloadInfo SearchGame(string fileName, string media, string system)
		{
			string response = "";
		
			// While the failure count is ten or less, a network error leaves response empty. The
			// parsing below then finds nothing and returns a DownloadInfo with Found false.
			try 
			{
				// Only fileName is URL-encoded; system, media and sessionId go into the query as
				// given.
				response = DownloadText("https://api.gamecatalog.example/search.aspx?search=" + HttpUtility.UrlEncode(fileName) + "&system=" + system + "&media=" + media + "&sessionid=" + sessionId);
			}
			catch(Exception)
			{
				searchFailures++;
				if (searchFailures > 10)
				{
					throw new Exception("Error Performing Search");
				}
			}

			DownloadInfo info = new DownloadInfo();
			string url = "";
			
			// Extract URL
			int idx = InStr(response,"URL=\"");
			if (idx > 0)
			{
				idx += "URL=\"".Length;
				if ((Mid(response, idx, 1)) != "\"")
				{
					response = Mid(response, idx);
					url = Mid(response, 1, InStr(response, "\"")-1);
				}
			}
			
			// CRC and extension are filled in only when a URL was found. For a URL ending in
			// /box.png the extension is png. With no dot, InStrRev returns 0 and the whole URL
			// becomes the extension.
			if(url != "")
			{
				info.Url = url;
				info.Found = true;

				// This search covers only the text from the URL value onward, so a CRC attribute
				// placed before URL in the response is not seen.
				idx = InStr(response,"CRC=\"");
				if (idx > 0)
				{
					idx += "CRC=\"".Length;
					if ((Mid(response, idx, 1)) != "\"")
					{
						response = Mid(response, idx);
						info.Crc = Mid(response, 1, InStr(response, "\"")-1);
					}
				}
			
				//	Break down the path to get the extension.  We should use this instead of the extension provided
				// by the API as the extension in the path can be more accurate.
				string extension = Mid(url, InStrRev(url, ".")+1);

				//	Set the extension
				info.Extension = extension;
			}

			return info;
		}

		/// <summary>
		/// Returns the raw response body and disposes the client on both the success and the error
		/// path. Errors go on to SearchGame's catch.
		/// </summary>
		private string DownloadText(string url)
		{
			WebClient client = new WebClient();

			string result = "";

			try 
			{
				result = client.DownloadString(url);
		
				client.Dispose();
				client = null;

				return result;
			}
			catch(Exception error)
			{
				client.Dispose();
				client = null;
				throw error;
			}

		}

		public struct MediaFileGroup
		{
			public string Label;
			public string[] Files;
		}

		public enum SearchSource
		{
			emumovies
		}

		public struct GameInfo
		{
			public string Title;
			public string Platform;
			public MediaFileGroup[] MediaGroups;
		}

		/// <summary>
		/// Returned by SearchGame. Found is true only when a non-empty URL was extracted; otherwise
		/// the other fields stay null.
		/// </summary>
		public struct DownloadInfo
		{
			public bool Found;
			public string Crc;
			public string Url;
			public string Extension;
		}

		private int InStr(string text, string value)
		{
			// A 1-based wrapper over IndexOf: 0 means not found, and n means the match starts at
			// character n.
			return text.IndexOf(value) + 1;
		}

		private int InStrRev(string text, string value)
		{
			return text.LastIndexOf(value) + 1;
		}

		private int Len(string text)
		{
			return text.Length;
		}

		/// <summary>
		/// Converts a 1-based start to Substring's 0-based index. A missing closing quote gives
		/// length -1 here, which throws ArgumentOutOfRangeException.
		/// </summary>
		private string Mid(string source, int start, int length)
		{
			return source.Substring(start-1, length);
		}

		private string Mid(string source, int start)
		{
			return source.Substring(start-1);
		}

	}
