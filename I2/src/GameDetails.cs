/*
 * Holds descriptive catalog data for one game as plain get/set properties with no validation. The
 * data is text fields plus a dictionary that maps string keys to StringTriple values. The
 * ten-argument constructor sets every field at once. The parameterless constructor leaves every
 * field null for setting one by one.
 */
using System.Collections.Generic;

public class GameDetails
	{	//	INFO BUNDLE
		private string id;
		private string name;
		private string publisher;
		private string developer;
		/// <summary>
		/// The release date is kept as a string, so no date format or parsing is enforced.
		/// </summary>
		private string releaseDate;
		private string region;
		private string language;
		private string rating;
		/// <summary>
		/// Stored by reference, so later changes made through the caller's dictionary also show
		/// through MediaFiles.
		/// </summary>
		private Dictionary<string, StringTriple> mediaFiles;
		private string description;

		public string Id {
			get { return id;  }
			set { id = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string Publisher
		{
			get { return publisher; }
			set { publisher = value; }
		}

		public string Developer
		{
			get { return developer; }
			set { developer = value; }
		}

		public string ReleaseDate
		{
			get { return releaseDate;  }
			set { releaseDate = value; }
		}

		public string Region
		{
			get { return region;  }
			set { region = value; }
		}

		public string Language
		{
			get { return language;  }
			set { language = value; }
		}

		public string Rating
		{
			get { return rating;  }
			set { rating = value; }
		}

		public Dictionary<string, StringTriple> MediaFiles
		{
			get { return mediaFiles; }
			set { mediaFiles = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		// Define the constructor
		public GameDetails(string id, string name,  string publisher,  string developer,  string releaseDate,
		                     string region, string language,  string rating,  Dictionary<string, StringTriple> mediaFiles,
		                     string description)
		{
			this.Id = id;
			this.Name = name;
			this.Publisher = publisher;
			this.Developer = developer;
			this.ReleaseDate = releaseDate;
			this.Region = region;
			this.Language = language;
			this.Rating = rating;
			// Assigns the caller's dictionary itself, so this object and the caller share one
			// instance.
			this.MediaFiles = mediaFiles;
			this.Description = description;
		}

		public GameDetails()
		{
		}
	}
