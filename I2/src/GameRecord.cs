/*
 * Models one game entry as mutable properties. Thirteen of them (the Is* flags other than
 * IsInstalled, plus Description) raise a matching delegate field with the new value, and only when
 * the value really changes. The constructors and CreateCopy build records through these setters.
 * Clone instead makes a shallow copy that keeps the subscribers and the selection. NameComparer
 * orders records by Name without regard to case.
 */
using System.Collections.Generic;

public class GameRecord
{
	/// <summary>
	/// Each delegate starts null, so setters raise nothing until a caller assigns one. Each is
	/// invoked only by its matching setter below.
	/// </summary>
	public BoolHandler HiddenChanged;
	public EnabledHandler VerifiedChanged;
	public ActiveHandler OwnedChanged;
	public BoolHandler RecommendedChanged;
	public VisibleHandler CompletedChanged;
	public BoolHandler LockedChanged;
	public ValueHandler PinnedChanged;
	public ChangedHandler ArchivedChanged;
	public FlagHandler PrivateChanged;
	public ToggleHandler ScannedChanged;
	public VisibilityHandler BackedUpChanged;
	public StringHandler DescriptionChanged;
	public BoolHandler SelectedChanged;
	
	private string title;
	private string platform;
	private string name;
	private string publisher;
	/// <summary>
	/// IsInstalled has no change delegate, unlike the notifying flags that follow.
	/// </summary>
	private bool isInstalled;
	private string genre;
	private string region;
	private string language;
	private string rating;
	private string notes;
	private string summary;
	
	public string Title
	{
		get { return title;  }
		set { title = value; }
	}

	public string Platform
	{
		get { return platform;  }
		set { platform = value; }
	}

	public string Name
	{
		get { return name;  }
		set { name = value; }
	}

	public string Publisher
	{
		get { return publisher;  }
		set { publisher = value; }
	}

	public bool IsInstalled
	{
		get { return isInstalled;  }
		set { isInstalled = value; }
	}

	public string Genre
	{
		get { return genre;  }
		set { genre = value; }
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

	public string Notes
	{
		get { return notes;  }
		set { notes = value; }
	}

	public string Summary
	{
		get { return summary;  }
		set { summary = value; }
	}

	private bool isHidden;
	public bool IsHidden
	{
		get { return isHidden; }
		set {
			// The value is compared before storing, so assigning the current value raises nothing.
			// The delegate runs after the field is updated, so a handler that reads IsHidden sees
			// the new value.
			if (isHidden != value) {
				isHidden = value;
				if (HiddenChanged != null) { HiddenChanged(isHidden); }
			}
		}
	}

	private bool isOwned;

	public bool IsOwned
	{
		get { return isOwned; }
		set {
			if (isOwned != value) {
				isOwned = value;
				if (OwnedChanged != null) { OwnedChanged(isOwned); }
			}
		}
	}

	private bool isCompleted;

	public bool IsCompleted
	{
		get { return isCompleted; }
		set {
			if (isCompleted != value) {
				isCompleted = value;
				if (CompletedChanged != null) { CompletedChanged(isCompleted); }
			}
		}
	}

	private bool isRecommended;

	public bool IsRecommended
	{
		get { return isRecommended; }
		set {
			if (isRecommended != value) {
				isRecommended = value;
				if (RecommendedChanged != null) { RecommendedChanged(isRecommended); }
			}
		}
	}

	private bool isLocked;

	public bool IsLocked
	{
		get { return isLocked; }
		set {
			if (isLocked != value) {
				isLocked = value;
				if (LockedChanged != null) { LockedChanged(isLocked); }
			}
		}
	}

	private bool isVerified;
	
	public bool IsVerified
	{
		get { return isVerified; }
		set {
			if (isVerified != value) {
				isVerified = value;
				if (VerifiedChanged != null) { VerifiedChanged(isVerified); }
			}
		}
	}
	
	private bool isPinned;

	public bool IsPinned
	{
		get { return isPinned; }
		set {
			if (isPinned != value) {
				isPinned = value;
				if (PinnedChanged != null) { PinnedChanged(isPinned); }
			}
		}
	}

	private bool isArchived;
	
	public bool IsArchived
	{
		get { return isArchived; }
		set {
			if (isArchived != value) {
				isArchived = value;
				if (ArchivedChanged != null) { ArchivedChanged(isArchived); }
			}
		}
	}
	
	private bool isPrivate;
	
	public bool IsPrivate
	{
		get { return isPrivate; }
		set {
			if (isPrivate != value) {
				isPrivate = value;
				if (PrivateChanged != null) { PrivateChanged(isPrivate); }
			}
		}
	}
	
	private bool isScanned;

	public bool IsScanned
	{
		get { return isScanned; }
		set {
			if (isScanned != value) {
				isScanned = value;
				if (ScannedChanged != null) { ScannedChanged(isScanned); }
			}
		}
	}
	
	private bool isBackedUp;

	public bool IsBackedUp
	{
		get { return isBackedUp; }
		set {
			if (isBackedUp != value) {
				isBackedUp = value;
				if (BackedUpChanged != null) { BackedUpChanged(isBackedUp); }
			}
		}
	}
	
	/// <summary>
	/// IsSelected is the only notifying property left out of both constructors and CreateCopy, so
	/// those copies start unselected.
	/// </summary>
	private bool isSelected;

	public bool IsSelected
	{
		get { return isSelected; }
		set {
			if (isSelected != value) {
				isSelected = value;
				if (SelectedChanged != null) { SelectedChanged(isSelected); }
			}
		}
	}
	
	private string description;

	public string Description
	{
		get { return description; }
		set {
			// String != compares contents, so assigning equal text held in another string instance
			// raises nothing.
			if (description != value) {
				description = value;
				if (DescriptionChanged != null) { DescriptionChanged(description); }
			}
		}
	}

	/// <summary>
	/// One shared comparer instance, e.g. for List&lt;GameRecord&gt;.Sort(GameRecord.Default).
	/// </summary>
	public static readonly NameComparer Default = new NameComparer();
	public class NameComparer : IComparer<GameRecord>
	{
		public int Compare(GameRecord x, GameRecord y)
		{
		// With ignoreCase true, "zelda" and "Zelda" compare as 0. A null Name sorts before any
		// text, two null Names are equal, and a null record throws NullReferenceException.
		return string.Compare(x.Name, y.Name, true);
		}
	}

	private GameRecord original;

	public GameRecord()
	{
	}
	
	/// <summary>
	/// Flags go through their notifying setters, but no delegate can be attached yet during
	/// construction, so building a record raises no events.
	/// </summary>
	public GameRecord (string title, string description, string platform, string name, string publisher, bool installed, string genre, bool locked,
						string region, string language, bool recommended, bool verified, bool pinned, bool archived, bool isPrivate, bool backedUp, bool scanned,
						bool hidden, bool owned, bool completed, string rating, string notes, string summary)
	{
		this.Title = title;
		this.Description = description;
		this.Platform = platform;
		this.Name = name;
		this.Publisher = publisher;
		this.IsInstalled = installed;
		this.Genre = genre;
		this.IsLocked = locked;
		this.Region = region;
		this.Language = language;
		this.IsRecommended = recommended;
		this.IsVerified = verified;
		this.IsPinned = pinned;
		this.IsArchived = archived;
		this.IsPrivate = isPrivate;
		this.IsBackedUp = backedUp;
		this.IsScanned = scanned;
		this.IsHidden = hidden;
		this.IsOwned = owned;
		this.IsCompleted = completed;
		this.Rating = rating;
		this.Notes = notes;
		this.Summary = summary;
	}
	
	/// <summary>
	/// Copies every property except IsSelected and the delegate fields, reading through other's
	/// getters, so a null other throws NullReferenceException.
	/// </summary>
	public GameRecord(GameRecord other)
	{
		Title = other.Title;
		Description = other.Description;
		Platform = other.Platform;
		Name = other.Name;
		Publisher = other.Publisher;
		IsInstalled = other.IsInstalled;
		Genre = other.Genre;
		IsLocked = other.IsLocked;
		Region = other.Region;
		Language = other.Language;
		IsRecommended = other.IsRecommended;
		IsVerified = other.IsVerified;
		IsPinned = other.IsPinned;
		IsArchived = other.IsArchived;
		IsPrivate = other.IsPrivate;
		IsBackedUp = other.IsBackedUp;
		IsScanned = other.IsScanned;
		IsHidden = other.IsHidden;
		IsOwned = other.IsOwned;
		IsCompleted = other.IsCompleted;
		Rating = other.Rating;
		Notes = other.Notes;
		Summary = other.Summary;
	}

	public GameRecord Clone()
	{
		// MemberwiseClone makes a shallow copy of the same runtime type. Delegate fields and
		// string references are shared, so flag changes on the clone notify the original's
		// subscribers, and a FlaggedGameRecord keeps its flag.
		return ((GameRecord) this.MemberwiseClone());
	}
	
	public GameRecord CreateCopy()
	{
		// Unlike Clone, this builds a fresh plain GameRecord with no delegates attached and
		// IsSelected false, even when called on a FlaggedGameRecord.
		return new GameRecord(Title, Description, Platform, Name, Publisher, IsInstalled, Genre, IsLocked, Region, Language, IsRecommended, IsVerified, IsPinned, IsArchived, IsPrivate, IsBackedUp, IsScanned, IsHidden, IsOwned, IsCompleted, Rating, Notes, Summary);
	}
}
