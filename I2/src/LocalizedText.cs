/// <summary>
/// Exposes each piece of user-interface text as a read-only static string property whose getter
/// looks it up through LocalizationHelper.GetTranslation by a fixed resource key. Every getter
/// passes the same trailing argument values, so the properties differ only in their key. Most keys
/// come from nameof and equal the property name. The rest are string literals spelled differently
/// from the name: with an underscore, a leading underscore or a lowercase first letter. Nothing is
/// stored, so each read makes a fresh call, and the class holds no state and needs no setup order
/// of its own.
/// </summary>
public static class LocalizedText
{
  /// <summary>
  /// The =&gt; body makes a get-only property with no backing field, so this call runs again on
  /// every read. The string is whatever the helper returns at that moment, and any caching or
  /// switching of language is left to the helper. nameof is resolved at compile time to the text
  /// "ActiveGroup", so the key follows the property name. Renaming the property with a refactoring
  /// tool also renames the key, and the lookup then matches the resource entry only if that entry
  /// is renamed to the same spelling.
  /// </summary>
  public static string ActiveGroup => LocalizationHelper.GetTranslation(nameof (ActiveGroup), true, 0, true, false, null, null, true);
  /// <summary>
  /// The seven arguments after the key are the same literal constants in every property here.
  /// Editing them on one line changes the lookup for that text alone. A change meant for all texts
  /// has to be repeated on each property to keep them in step.
  /// </summary>
  public static string ActiveSystem => LocalizationHelper.GetTranslation(nameof (ActiveSystem), true, 0, true, false, null, null, true);
  /// <summary>
  /// Members follow the ordinal character-code order of their keys, not plain alphabetical order. A
  /// new property is easiest to find later if it goes where its key sorts, for example after the
  /// last key that compares lower byte by byte.
  /// </summary>
  public static string Add => LocalizationHelper.GetTranslation(nameof (Add), true, 0, true, false, null, null, true);
  public static string AddSmartGroup => LocalizationHelper.GetTranslation(nameof (AddSmartGroup), true, 0, true, false, null, null, true);
  public static string AddSystem => LocalizationHelper.GetTranslation(nameof (AddSystem), true, 0, true, false, null, null, true);
  public static string All => LocalizationHelper.GetTranslation(nameof (All), true, 0, true, false, null, null, true);
  public static string AlternativeLanguage => LocalizationHelper.GetTranslation(nameof (AlternativeLanguage), true, 0, true, false, null, null, true);
  public static string AlternativeRegion => LocalizationHelper.GetTranslation(nameof (AlternativeRegion), true, 0, true, false, null, null, true);
  /// <summary>
  /// Inside this class the simple name Application resolves to this property, not to any type of
  /// the same name. Code added here that needs such a type must qualify it fully.
  /// </summary>
  public static string Application => LocalizationHelper.GetTranslation(nameof (Application), true, 0, true, false, null, null, true);
  public static string AreYouSure => LocalizationHelper.GetTranslation(nameof (AreYouSure), true, 0, true, false, null, null, true);
  /// <summary>
  /// Singular and plural forms are separate keys with separate properties. This class applies no
  /// rule for counts or plurals, so choosing between Art and Arts is left to whoever reads them.
  /// </summary>
  public static string Art => LocalizationHelper.GetTranslation(nameof (Art), true, 0, true, false, null, null, true);
  public static string Arts => LocalizationHelper.GetTranslation(nameof (Arts), true, 0, true, false, null, null, true);
  /// <summary>
  /// The helper's result is returned unchanged. This class does no formatting or insertion of
  /// values, so any such work on this message happens outside it.
  /// </summary>
  public static string ArtsUpdated => LocalizationHelper.GetTranslation(nameof (ArtsUpdated), true, 0, true, false, null, null, true);
  public static string Attention => LocalizationHelper.GetTranslation(nameof (Attention), true, 0, true, false, null, null, true);
  public static string Available => LocalizationHelper.GetTranslation(nameof (Available), true, 0, true, false, null, null, true);
  public static string AvailableGamesOnServer => LocalizationHelper.GetTranslation(nameof (AvailableGamesOnServer), true, 0, true, false, null, null, true);
  public static string AvailableSystems => LocalizationHelper.GetTranslation(nameof (AvailableSystems), true, 0, true, false, null, null, true);
  public static string AvailableVariables => LocalizationHelper.GetTranslation(nameof (AvailableVariables), true, 0, true, false, null, null, true);
  /// <summary>
  /// The key is the single word "Cancel", produced by nameof exactly as the property is spelled,
  /// capital letter included.
  /// </summary>
  public static string Cancel => LocalizationHelper.GetTranslation(nameof (Cancel), true, 0, true, false, null, null, true);
  public static string CatverNotFound => LocalizationHelper.GetTranslation(nameof (CatverNotFound), true, 0, true, false, null, null, true);
  public static string ChooseItemsToExport => LocalizationHelper.GetTranslation(nameof (ChooseItemsToExport), true, 0, true, false, null, null, true);
  public static string Command => LocalizationHelper.GetTranslation(nameof (Command), true, 0, true, false, null, null, true);
  public static string Compatibility => LocalizationHelper.GetTranslation(nameof (Compatibility), true, 0, true, false, null, null, true);
  public static string ConfigEmu => LocalizationHelper.GetTranslation(nameof (ConfigEmu), true, 0, true, false, null, null, true);
  public static string Confirmation => LocalizationHelper.GetTranslation(nameof (Confirmation), true, 0, true, false, null, null, true);
  public static string ConnectionTimedOut => LocalizationHelper.GetTranslation(nameof (ConnectionTimedOut), true, 0, true, false, null, null, true);
  /// <summary>
  /// Contains and ContainsNot are two independent keys. The negated text is not built from the
  /// positive one, so each needs its own entry in the translation source.
  /// </summary>
  public static string Contains => LocalizationHelper.GetTranslation(nameof (Contains), true, 0, true, false, null, null, true);
  public static string ContainsNot => LocalizationHelper.GetTranslation(nameof (ContainsNot), true, 0, true, false, null, null, true);
  public static string Copy => LocalizationHelper.GetTranslation(nameof (Copy), true, 0, true, false, null, null, true);
  public static string Cover => LocalizationHelper.GetTranslation(nameof (Cover), true, 0, true, false, null, null, true);
  public static string Covers => LocalizationHelper.GetTranslation(nameof (Covers), true, 0, true, false, null, null, true);
  public static string CoversUpdated => LocalizationHelper.GetTranslation(nameof (CoversUpdated), true, 0, true, false, null, null, true);
  public static string Dark => LocalizationHelper.GetTranslation(nameof (Dark), true, 0, true, false, null, null, true);
  public static string Database => LocalizationHelper.GetTranslation(nameof (Database), true, 0, true, false, null, null, true);
  public static string DatabaseCreationSuspended => LocalizationHelper.GetTranslation(nameof (DatabaseCreationSuspended), true, 0, true, false, null, null, true);
  public static string DatabaseImported => LocalizationHelper.GetTranslation(nameof (DatabaseImported), true, 0, true, false, null, null, true);
  public static string DatabaseReadFileError => LocalizationHelper.GetTranslation(nameof (DatabaseReadFileError), true, 0, true, false, null, null, true);
  public static string DatabaseSaved => LocalizationHelper.GetTranslation(nameof (DatabaseSaved), true, 0, true, false, null, null, true);
  public static string DatabaseValuesOverwritten => LocalizationHelper.GetTranslation(nameof (DatabaseValuesOverwritten), true, 0, true, false, null, null, true);
  public static string DbEdit => LocalizationHelper.GetTranslation(nameof (DbEdit), true, 0, true, false, null, null, true);
  /// <summary>
  /// The key "DbUpdate" is a prefix of the underscore keys that follow, but each is looked up on
  /// its own. This class does no grouping or fallback from a longer key to a shorter one.
  /// </summary>
  public static string DbUpdate => LocalizationHelper.GetTranslation(nameof (DbUpdate), true, 0, true, false, null, null, true);
  /// <summary>
  /// This key is a literal because it differs from the property name.
  /// nameof(DbUpdateCreatingEntries) would give "DbUpdateCreatingEntries", which lacks the
  /// underscore in "DbUpdate_CreatingEntries". Replacing the literal with nameof would therefore
  /// change the lookup. Renaming the property leaves the key untouched.
  /// </summary>
  public static string DbUpdateCreatingEntries => LocalizationHelper.GetTranslation("DbUpdate_CreatingEntries", true, 0, true, false, null, null, true);
  public static string DbUpdateListingMameGames => LocalizationHelper.GetTranslation("DbUpdate_ListingMameGames", true, 0, true, false, null, null, true);
  /// <summary>
  /// Like the two lines around it, the property name here is the key with its underscore removed.
  /// The key string, not the name, has to match the resource entry.
  /// </summary>
  public static string DbUpdateListingUserFiles => LocalizationHelper.GetTranslation("DbUpdate_ListingUserFiles", true, 0, true, false, null, null, true);
  public static string DbUpdateMerging => LocalizationHelper.GetTranslation("DbUpdate_Merging", true, 0, true, false, null, null, true);
  public static string Delete => LocalizationHelper.GetTranslation(nameof (Delete), true, 0, true, false, null, null, true);
  public static string Description => LocalizationHelper.GetTranslation(nameof (Description), true, 0, true, false, null, null, true);
  public static string Details => LocalizationHelper.GetTranslation(nameof (Details), true, 0, true, false, null, null, true);
  public static string DisplayItemsMarkedHidden => LocalizationHelper.GetTranslation(nameof (DisplayItemsMarkedHidden), true, 0, true, false, null, null, true);
  public static string DisplayMissingItems => LocalizationHelper.GetTranslation(nameof (DisplayMissingItems), true, 0, true, false, null, null, true);
  /// <summary>
  /// Displayed sorts after DisplayMissingItems because ordering is by character code. Lowercase 'e'
  /// is 101, while uppercase 'M' is 77 and 'I' is 73, so "Displaye" sorts after both "DisplayM" and
  /// "DisplayI".
  /// </summary>
  public static string Displayed => LocalizationHelper.GetTranslation(nameof (Displayed), true, 0, true, false, null, null, true);
  public static string DoYouWantMgalaxyToDownloadFiles => LocalizationHelper.GetTranslation(nameof (DoYouWantMgalaxyToDownloadFiles), true, 0, true, false, null, null, true);
  public static string DoYouWantToCopyYourGroupFiles => LocalizationHelper.GetTranslation(nameof (DoYouWantToCopyYourGroupFiles), true, 0, true, false, null, null, true);
  public static string DoYouWantToCopyYourUserFiles => LocalizationHelper.GetTranslation(nameof (DoYouWantToCopyYourUserFiles), true, 0, true, false, null, null, true);
  /// <summary>
  /// Done follows the three DoYouWant keys because 'n' (110) is greater than 'Y' (89), which comes
  /// right after "Do" in those keys.
  /// </summary>
  public static string Done => LocalizationHelper.GetTranslation(nameof (Done), true, 0, true, false, null, null, true);
  public static string DownloadQuotaOver => LocalizationHelper.GetTranslation(nameof (DownloadQuotaOver), true, 0, true, false, null, null, true);
  public static string DownloadRetroarchCore => LocalizationHelper.GetTranslation(nameof (DownloadRetroarchCore), true, 0, true, false, null, null, true);
  /// <summary>
  /// The property's own name appears only in its declaration. The key comes from nameof, so nothing
  /// here ties the text to any particular use.
  /// </summary>
  public static string Duplicate => LocalizationHelper.GetTranslation(nameof (Duplicate), true, 0, true, false, null, null, true);
  public static string Emulator => LocalizationHelper.GetTranslation(nameof (Emulator), true, 0, true, false, null, null, true);
  public static string EmulatorNotOfficial => LocalizationHelper.GetTranslation(nameof (EmulatorNotOfficial), true, 0, true, false, null, null, true);
  public static string EmulatorSet => LocalizationHelper.GetTranslation(nameof (EmulatorSet), true, 0, true, false, null, null, true);
  public static string Emulators => LocalizationHelper.GetTranslation(nameof (Emulators), true, 0, true, false, null, null, true);
  public static string EmulatorsUsedOnly => LocalizationHelper.GetTranslation(nameof (EmulatorsUsedOnly), true, 0, true, false, null, null, true);
  public static string Enable => LocalizationHelper.GetTranslation(nameof (Enable), true, 0, true, false, null, null, true);
  public static string EnterText => LocalizationHelper.GetTranslation(nameof (EnterText), true, 0, true, false, null, null, true);
  public static string ErrorConnectingToDatabase => LocalizationHelper.GetTranslation(nameof (ErrorConnectingToDatabase), true, 0, true, false, null, null, true);
  public static string EssentialFileReadError => LocalizationHelper.GetTranslation(nameof (EssentialFileReadError), true, 0, true, false, null, null, true);
  public static string Executable => LocalizationHelper.GetTranslation(nameof (Executable), true, 0, true, false, null, null, true);
  /// <summary>
  /// Export and the Exporting properties below are separate keys that share a stem. Each one is a
  /// separate lookup, and adding another exported kind means adding both a property and a matching
  /// entry.
  /// </summary>
  public static string Export => LocalizationHelper.GetTranslation(nameof (Export), true, 0, true, false, null, null, true);
  public static string ExportingArts => LocalizationHelper.GetTranslation(nameof (ExportingArts), true, 0, true, false, null, null, true);
  public static string ExportingCovers => LocalizationHelper.GetTranslation(nameof (ExportingCovers), true, 0, true, false, null, null, true);
  public static string ExportingDatabase => LocalizationHelper.GetTranslation(nameof (ExportingDatabase), true, 0, true, false, null, null, true);
  public static string ExportingFavorites => LocalizationHelper.GetTranslation(nameof (ExportingFavorites), true, 0, true, false, null, null, true);
  public static string ExportingLogos => LocalizationHelper.GetTranslation(nameof (ExportingLogos), true, 0, true, false, null, null, true);
  public static string ExportingMedia => LocalizationHelper.GetTranslation(nameof (ExportingMedia), true, 0, true, false, null, null, true);
  public static string ExportingRoms => LocalizationHelper.GetTranslation(nameof (ExportingRoms), true, 0, true, false, null, null, true);
  public static string ExportingScreenshots => LocalizationHelper.GetTranslation(nameof (ExportingScreenshots), true, 0, true, false, null, null, true);
  public static string ExportingVideos => LocalizationHelper.GetTranslation(nameof (ExportingVideos), true, 0, true, false, null, null, true);
  public static string Extensions => LocalizationHelper.GetTranslation(nameof (Extensions), true, 0, true, false, null, null, true);
  public static string Extra => LocalizationHelper.GetTranslation(nameof (Extra), true, 0, true, false, null, null, true);
  /// <summary>
  /// The getter is just this call, so an exception thrown by the helper propagates out of the
  /// property read. Code that reads this text while already handling an error therefore relies on
  /// the lookup succeeding.
  /// </summary>
  public static string FatalError => LocalizationHelper.GetTranslation(nameof (FatalError), true, 0, true, false, null, null, true);
  public static string Favorite => LocalizationHelper.GetTranslation(nameof (Favorite), true, 0, true, false, null, null, true);
  public static string FavoriteSet => LocalizationHelper.GetTranslation(nameof (FavoriteSet), true, 0, true, false, null, null, true);
  public static string Favorites => LocalizationHelper.GetTranslation(nameof (Favorites), true, 0, true, false, null, null, true);
  public static string FileCopyErrorExportCancelled => LocalizationHelper.GetTranslation(nameof (FileCopyErrorExportCancelled), true, 0, true, false, null, null, true);
  public static string FileName => LocalizationHelper.GetTranslation(nameof (FileName), true, 0, true, false, null, null, true);
  /// <summary>
  /// The literal key "Filter_verb" has an underscore and a lowercase "verb", while the property is
  /// FilterVerb. nameof would produce "FilterVerb" and look up a different entry. The key sorts
  /// after "FileName" because, after "Fil", 'e' (101) is lower than 't' (116).
  /// </summary>
  public static string FilterVerb => LocalizationHelper.GetTranslation("Filter_verb", true, 0, true, false, null, null, true);
  public static string FirstStepGetTextualData => LocalizationHelper.GetTranslation(nameof (FirstStepGetTextualData), true, 0, true, false, null, null, true);
  public static string Genre => LocalizationHelper.GetTranslation(nameof (Genre), true, 0, true, false, null, null, true);
  public static string GenreInfosUpdated => LocalizationHelper.GetTranslation(nameof (GenreInfosUpdated), true, 0, true, false, null, null, true);
  public static string GetFullHistory => LocalizationHelper.GetTranslation(nameof (GetFullHistory), true, 0, true, false, null, null, true);
  public static string GetFullHistoryOrSynopsisOnly => LocalizationHelper.GetTranslation(nameof (GetFullHistoryOrSynopsisOnly), true, 0, true, false, null, null, true);
  public static string GetPremium => LocalizationHelper.GetTranslation(nameof (GetPremium), true, 0, true, false, null, null, true);
  public static string GetSynopsisOnly => LocalizationHelper.GetTranslation(nameof (GetSynopsisOnly), true, 0, true, false, null, null, true);
  public static string GroupSystemDelete => LocalizationHelper.GetTranslation(nameof (GroupSystemDelete), true, 0, true, false, null, null, true);
  public static string Help => LocalizationHelper.GetTranslation(nameof (Help), true, 0, true, false, null, null, true);
  public static string Helper => LocalizationHelper.GetTranslation(nameof (Helper), true, 0, true, false, null, null, true);
  public static string Hidden => LocalizationHelper.GetTranslation(nameof (Hidden), true, 0, true, false, null, null, true);
  /// <summary>
  /// As with Art and Arts, Hour and Hours are independent keys. Picking the form for a count of one
  /// or more is outside this class.
  /// </summary>
  public static string Hour => LocalizationHelper.GetTranslation(nameof (Hour), true, 0, true, false, null, null, true);
  public static string Hours => LocalizationHelper.GetTranslation(nameof (Hours), true, 0, true, false, null, null, true);
  public static string Import => LocalizationHelper.GetTranslation(nameof (Import), true, 0, true, false, null, null, true);
  public static string InitGroupHelpMessage => LocalizationHelper.GetTranslation(nameof (InitGroupHelpMessage), true, 0, true, false, null, null, true);
  public static string InitHelpMessage => LocalizationHelper.GetTranslation(nameof (InitHelpMessage), true, 0, true, false, null, null, true);
  public static string InstallUpdateError => LocalizationHelper.GetTranslation(nameof (InstallUpdateError), true, 0, true, false, null, null, true);
  /// <summary>
  /// IsInferiorTo and IsSuperiorTo use nameof keys with no underscore. They are distinct from the
  /// underscore-prefixed "_Is" and "_IsNot" keys at the end of the class, even though the names
  /// overlap.
  /// </summary>
  public static string IsInferiorTo => LocalizationHelper.GetTranslation(nameof (IsInferiorTo), true, 0, true, false, null, null, true);
  public static string IsSuperiorTo => LocalizationHelper.GetTranslation(nameof (IsSuperiorTo), true, 0, true, false, null, null, true);
  public static string Keyword => LocalizationHelper.GetTranslation(nameof (Keyword), true, 0, true, false, null, null, true);
  public static string Language => LocalizationHelper.GetTranslation(nameof (Language), true, 0, true, false, null, null, true);
  /// <summary>
  /// The number and unit belong only to the key text. This class reads no size and applies no
  /// limit, so changing a numeric limit elsewhere does not change this key, and changing this key
  /// does not change any limit.
  /// </summary>
  public static string LimitSize640px => LocalizationHelper.GetTranslation(nameof (LimitSize640px), true, 0, true, false, null, null, true);
  public static string LoadingFiles => LocalizationHelper.GetTranslation(nameof (LoadingFiles), true, 0, true, false, null, null, true);
  public static string Logo => LocalizationHelper.GetTranslation(nameof (Logo), true, 0, true, false, null, null, true);
  public static string Logos => LocalizationHelper.GetTranslation(nameof (Logos), true, 0, true, false, null, null, true);
  public static string LogosUpdated => LocalizationHelper.GetTranslation(nameof (LogosUpdated), true, 0, true, false, null, null, true);
  public static string Main => LocalizationHelper.GetTranslation(nameof (Main), true, 0, true, false, null, null, true);
  public static string MameDatabase => LocalizationHelper.GetTranslation(nameof (MameDatabase), true, 0, true, false, null, null, true);
  /// <summary>
  /// This literal key ends in "_1", and the property drops the underscore. Keeping the underscore
  /// form matters because nameof would give "MameDbBuildRequirement1", which is a different key.
  /// </summary>
  public static string MameDbBuildRequirement1 => LocalizationHelper.GetTranslation("MameDbBuildRequirement_1", true, 0, true, false, null, null, true);
  public static string MameDbBuildRequirement2 => LocalizationHelper.GetTranslation("MameDbBuildRequirement_2", true, 0, true, false, null, null, true);
  /// <summary>
  /// The numbered step keys are separate properties. Nothing here counts or iterates them, so
  /// adding a step means adding both a property and its entry.
  /// </summary>
  public static string MameDbCreationSteps1 => LocalizationHelper.GetTranslation("MameDbCreationSteps_1", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps2 => LocalizationHelper.GetTranslation("MameDbCreationSteps_2", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps3 => LocalizationHelper.GetTranslation("MameDbCreationSteps_3", true, 0, true, false, null, null, true);
  /// <summary>
  /// The letter suffix is part of both the key "…_3b" and the property name. By ordinal order it
  /// sits between "…_3" and "…_4": "…_3" is a prefix of "…_3b", and '3' (51) is lower than '4'
  /// (52).
  /// </summary>
  public static string MameDbCreationSteps3b => LocalizationHelper.GetTranslation("MameDbCreationSteps_3b", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps4 => LocalizationHelper.GetTranslation("MameDbCreationSteps_4", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps5 => LocalizationHelper.GetTranslation("MameDbCreationSteps_5", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps6 => LocalizationHelper.GetTranslation("MameDbCreationSteps_6", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps7 => LocalizationHelper.GetTranslation("MameDbCreationSteps_7", true, 0, true, false, null, null, true);
  public static string MameDbImportWarning => LocalizationHelper.GetTranslation(nameof (MameDbImportWarning), true, 0, true, false, null, null, true);
  public static string MameGamesData => LocalizationHelper.GetTranslation(nameof (MameGamesData), true, 0, true, false, null, null, true);
  public static string MameGamesExclusion => LocalizationHelper.GetTranslation(nameof (MameGamesExclusion), true, 0, true, false, null, null, true);
  /// <summary>
  /// The literal keys here keep "Text" capitalised after the underscore. The property drops only
  /// the underscore, giving the names ending in Text1 and Text2.
  /// </summary>
  public static string MameGamesExclusionText1 => LocalizationHelper.GetTranslation("MameGamesExclusion_Text1", true, 0, true, false, null, null, true);
  public static string MameGamesExclusionText2 => LocalizationHelper.GetTranslation("MameGamesExclusion_Text2", true, 0, true, false, null, null, true);
  /// <summary>
  /// Maximized sorts before MaximumThreadsNumberReached because the sixth characters compare as 'i'
  /// (105) against 'u' (117).
  /// </summary>
  public static string Maximized => LocalizationHelper.GetTranslation(nameof (Maximized), true, 0, true, false, null, null, true);
  public static string MaximumThreadsNumberReached => LocalizationHelper.GetTranslation(nameof (MaximumThreadsNumberReached), true, 0, true, false, null, null, true);
  public static string Media => LocalizationHelper.GetTranslation(nameof (Media), true, 0, true, false, null, null, true);
  public static string MediaDataUpdate => LocalizationHelper.GetTranslation(nameof (MediaDataUpdate), true, 0, true, false, null, null, true);
  public static string MediaUpdated => LocalizationHelper.GetTranslation(nameof (MediaUpdated), true, 0, true, false, null, null, true);
  public static string Medias => LocalizationHelper.GetTranslation(nameof (Medias), true, 0, true, false, null, null, true);
  public static string Medium => LocalizationHelper.GetTranslation(nameof (Medium), true, 0, true, false, null, null, true);
  public static string Members => LocalizationHelper.GetTranslation(nameof (Members), true, 0, true, false, null, null, true);
  public static string Minimized => LocalizationHelper.GetTranslation(nameof (Minimized), true, 0, true, false, null, null, true);
  public static string Minute => LocalizationHelper.GetTranslation(nameof (Minute), true, 0, true, false, null, null, true);
  public static string Minutes => LocalizationHelper.GetTranslation(nameof (Minutes), true, 0, true, false, null, null, true);
  public static string Miscellaneous => LocalizationHelper.GetTranslation(nameof (Miscellaneous), true, 0, true, false, null, null, true);
  public static string Missing => LocalizationHelper.GetTranslation(nameof (Missing), true, 0, true, false, null, null, true);
  public static string MoveToRecycleBin => LocalizationHelper.GetTranslation(nameof (MoveToRecycleBin), true, 0, true, false, null, null, true);
  public static string MoviesUpdated => LocalizationHelper.GetTranslation(nameof (MoviesUpdated), true, 0, true, false, null, null, true);
  public static string Name => LocalizationHelper.GetTranslation(nameof (Name), true, 0, true, false, null, null, true);
  public static string NewMGalaxyVersionDownload => LocalizationHelper.GetTranslation(nameof (NewMGalaxyVersionDownload), true, 0, true, false, null, null, true);
  public static string No => LocalizationHelper.GetTranslation(nameof (No), true, 0, true, false, null, null, true);
  public static string NoConnectionOrOffline => LocalizationHelper.GetTranslation(nameof (NoConnectionOrOffline), true, 0, true, false, null, null, true);
  public static string None => LocalizationHelper.GetTranslation(nameof (None), true, 0, true, false, null, null, true);
  public static string Normal => LocalizationHelper.GetTranslation(nameof (Normal), true, 0, true, false, null, null, true);
  public static string NotMameApplication => LocalizationHelper.GetTranslation(nameof (NotMameApplication), true, 0, true, false, null, null, true);
  public static string NotUsed => LocalizationHelper.GetTranslation(nameof (NotUsed), true, 0, true, false, null, null, true);
  public static string Notification => LocalizationHelper.GetTranslation(nameof (Notification), true, 0, true, false, null, null, true);
  public static string NplayersNotFound => LocalizationHelper.GetTranslation(nameof (NplayersNotFound), true, 0, true, false, null, null, true);
  /// <summary>
  /// nameof(OK) yields exactly "OK" with both letters uppercase. The key is passed in the case
  /// written here, so any different casing would make it a different string.
  /// </summary>
  public static string OK => LocalizationHelper.GetTranslation(nameof (OK), true, 0, true, false, null, null, true);
  public static string Open => LocalizationHelper.GetTranslation(nameof (Open), true, 0, true, false, null, null, true);
  public static string OpenDestinationFolder => LocalizationHelper.GetTranslation(nameof (OpenDestinationFolder), true, 0, true, false, null, null, true);
  public static string OpenInExplorer => LocalizationHelper.GetTranslation(nameof (OpenInExplorer), true, 0, true, false, null, null, true);
  public static string OpenLogsFolder => LocalizationHelper.GetTranslation(nameof (OpenLogsFolder), true, 0, true, false, null, null, true);
  public static string Original => LocalizationHelper.GetTranslation(nameof (Original), true, 0, true, false, null, null, true);
  public static string OutputScreen => LocalizationHelper.GetTranslation(nameof (OutputScreen), true, 0, true, false, null, null, true);
  public static string Overview => LocalizationHelper.GetTranslation(nameof (Overview), true, 0, true, false, null, null, true);
  public static string OverviewInfosUpdated => LocalizationHelper.GetTranslation(nameof (OverviewInfosUpdated), true, 0, true, false, null, null, true);
  public static string Password => LocalizationHelper.GetTranslation(nameof (Password), true, 0, true, false, null, null, true);
  /// <summary>
  /// Inside this class the simple name Path means this property. Code added here that needs a type
  /// named Path, such as the one in System.IO, must write the namespace in full.
  /// </summary>
  public static string Path => LocalizationHelper.GetTranslation(nameof (Path), true, 0, true, false, null, null, true);
  public static string PathDefined => LocalizationHelper.GetTranslation(nameof (PathDefined), true, 0, true, false, null, null, true);
  public static string PathNotDefinedOrInvalid => LocalizationHelper.GetTranslation(nameof (PathNotDefinedOrInvalid), true, 0, true, false, null, null, true);
  /// <summary>
  /// This literal key has an underscore before "Emus", so it sorts after "PathNotDefinedOrInvalid":
  /// '_' is 95 and 'O' is 79. nameof would drop the underscore and look up a different entry.
  /// </summary>
  public static string PathNotDefinedEmus => LocalizationHelper.GetTranslation("PathNotDefined_Emus", true, 0, true, false, null, null, true);
  public static string PathNotDefinedRoms => LocalizationHelper.GetTranslation("PathNotDefined_Roms", true, 0, true, false, null, null, true);
  public static string PermanentlyDelete => LocalizationHelper.GetTranslation(nameof (PermanentlyDelete), true, 0, true, false, null, null, true);
  public static string PermanentlyDeleteConfirmation => LocalizationHelper.GetTranslation(nameof (PermanentlyDeleteConfirmation), true, 0, true, false, null, null, true);
  public static string PermanentlyDeleteHidden => LocalizationHelper.GetTranslation(nameof (PermanentlyDeleteHidden), true, 0, true, false, null, null, true);
  public static string PermanentlyDeleteHiddenConfirmation => LocalizationHelper.GetTranslation(nameof (PermanentlyDeleteHiddenConfirmation), true, 0, true, false, null, null, true);
  public static string Pick => LocalizationHelper.GetTranslation(nameof (Pick), true, 0, true, false, null, null, true);
  public static string Players => LocalizationHelper.GetTranslation(nameof (Players), true, 0, true, false, null, null, true);
  public static string PlayersInfosUpdated => LocalizationHelper.GetTranslation(nameof (PlayersInfosUpdated), true, 0, true, false, null, null, true);
  public static string PreLaunch => LocalizationHelper.GetTranslation(nameof (PreLaunch), true, 0, true, false, null, null, true);
  public static string PreferredLanguage => LocalizationHelper.GetTranslation(nameof (PreferredLanguage), true, 0, true, false, null, null, true);
  public static string PreferredRegion => LocalizationHelper.GetTranslation(nameof (PreferredRegion), true, 0, true, false, null, null, true);
  public static string PrevDatabaseErased => LocalizationHelper.GetTranslation(nameof (PrevDatabaseErased), true, 0, true, false, null, null, true);
  public static string Preview => LocalizationHelper.GetTranslation(nameof (Preview), true, 0, true, false, null, null, true);
  /// <summary>
  /// Process is a member name here, so any type with that name has to be written with its namespace
  /// inside this class.
  /// </summary>
  public static string Process => LocalizationHelper.GetTranslation(nameof (Process), true, 0, true, false, null, null, true);
  public static string Quit => LocalizationHelper.GetTranslation(nameof (Quit), true, 0, true, false, null, null, true);
  public static string Ready => LocalizationHelper.GetTranslation(nameof (Ready), true, 0, true, false, null, null, true);
  public static string RefToMissingRomsDeleted => LocalizationHelper.GetTranslation(nameof (RefToMissingRomsDeleted), true, 0, true, false, null, null, true);
  public static string Refresh => LocalizationHelper.GetTranslation(nameof (Refresh), true, 0, true, false, null, null, true);
  public static string Release => LocalizationHelper.GetTranslation(nameof (Release), true, 0, true, false, null, null, true);
  public static string ReleaseInfosUpdated => LocalizationHelper.GetTranslation(nameof (ReleaseInfosUpdated), true, 0, true, false, null, null, true);
  /// <summary>
  /// The key is a single resource text. This class performs no removal or other action; it only
  /// returns the string for the name.
  /// </summary>
  public static string RemoveRefToMissingRoms => LocalizationHelper.GetTranslation(nameof (RemoveRefToMissingRoms), true, 0, true, false, null, null, true);
  public static string RemoveTaggedProperty => LocalizationHelper.GetTranslation(nameof (RemoveTaggedProperty), true, 0, true, false, null, null, true);
  public static string Rename => LocalizationHelper.GetTranslation(nameof (Rename), true, 0, true, false, null, null, true);
  public static string ReplacePreviousData => LocalizationHelper.GetTranslation(nameof (ReplacePreviousData), true, 0, true, false, null, null, true);
  public static string Requirement => LocalizationHelper.GetTranslation(nameof (Requirement), true, 0, true, false, null, null, true);
  public static string Reset => LocalizationHelper.GetTranslation(nameof (Reset), true, 0, true, false, null, null, true);
  public static string ResetConfirmation => LocalizationHelper.GetTranslation(nameof (ResetConfirmation), true, 0, true, false, null, null, true);
  public static string ResetFiltering => LocalizationHelper.GetTranslation(nameof (ResetFiltering), true, 0, true, false, null, null, true);
  public static string ResetRules => LocalizationHelper.GetTranslation(nameof (ResetRules), true, 0, true, false, null, null, true);
  public static string ResumeDatabaseUpdate => LocalizationHelper.GetTranslation(nameof (ResumeDatabaseUpdate), true, 0, true, false, null, null, true);
  public static string RevealInExplorer => LocalizationHelper.GetTranslation(nameof (RevealInExplorer), true, 0, true, false, null, null, true);
  public static string Reverse => LocalizationHelper.GetTranslation(nameof (Reverse), true, 0, true, false, null, null, true);
  public static string Rom => LocalizationHelper.GetTranslation(nameof (Rom), true, 0, true, false, null, null, true);
  public static string RomFolderEmpty => LocalizationHelper.GetTranslation(nameof (RomFolderEmpty), true, 0, true, false, null, null, true);
  public static string Roms => LocalizationHelper.GetTranslation(nameof (Roms), true, 0, true, false, null, null, true);
  public static string RomsDataUpdate => LocalizationHelper.GetTranslation(nameof (RomsDataUpdate), true, 0, true, false, null, null, true);
  public static string Rules => LocalizationHelper.GetTranslation(nameof (Rules), true, 0, true, false, null, null, true);
  public static string RunwayWillNowQuit => LocalizationHelper.GetTranslation(nameof (RunwayWillNowQuit), true, 0, true, false, null, null, true);
  public static string SameAsSelected => LocalizationHelper.GetTranslation(nameof (SameAsSelected), true, 0, true, false, null, null, true);
  public static string Save => LocalizationHelper.GetTranslation(nameof (Save), true, 0, true, false, null, null, true);
  public static string Screenshot => LocalizationHelper.GetTranslation(nameof (Screenshot), true, 0, true, false, null, null, true);
  public static string Screenshots => LocalizationHelper.GetTranslation(nameof (Screenshots), true, 0, true, false, null, null, true);
  public static string ScreenshotsUpdated => LocalizationHelper.GetTranslation(nameof (ScreenshotsUpdated), true, 0, true, false, null, null, true);
  public static string Script => LocalizationHelper.GetTranslation(nameof (Script), true, 0, true, false, null, null, true);
  /// <summary>
  /// Second and Seconds are not adjacent because capital 'S' (83) in "SecondStep…" sorts before
  /// lowercase 's' (115) in "Seconds". SecondStepGetImagesMovies therefore falls between them.
  /// </summary>
  public static string Second => LocalizationHelper.GetTranslation(nameof (Second), true, 0, true, false, null, null, true);
  public static string SecondStepGetImagesMovies => LocalizationHelper.GetTranslation(nameof (SecondStepGetImagesMovies), true, 0, true, false, null, null, true);
  public static string Seconds => LocalizationHelper.GetTranslation(nameof (Seconds), true, 0, true, false, null, null, true);
  public static string SelectDirectoryForArchive => LocalizationHelper.GetTranslation(nameof (SelectDirectoryForArchive), true, 0, true, false, null, null, true);
  public static string SelectDuplicateItemsThatContainKeyword => LocalizationHelper.GetTranslation(nameof (SelectDuplicateItemsThatContainKeyword), true, 0, true, false, null, null, true);
  public static string SelectDuplicateItemsThatDontContainKeyword => LocalizationHelper.GetTranslation(nameof (SelectDuplicateItemsThatDontContainKeyword), true, 0, true, false, null, null, true);
  public static string SelectItemsThatContainKeyword => LocalizationHelper.GetTranslation(nameof (SelectItemsThatContainKeyword), true, 0, true, false, null, null, true);
  public static string Selected => LocalizationHelper.GetTranslation(nameof (Selected), true, 0, true, false, null, null, true);
  public static string SeriousServerProblem => LocalizationHelper.GetTranslation(nameof (SeriousServerProblem), true, 0, true, false, null, null, true);
  public static string Server => LocalizationHelper.GetTranslation(nameof (Server), true, 0, true, false, null, null, true);
  public static string Settings => LocalizationHelper.GetTranslation(nameof (Settings), true, 0, true, false, null, null, true);
  public static string ShowPreview => LocalizationHelper.GetTranslation(nameof (ShowPreview), true, 0, true, false, null, null, true);
  public static string SmartGroups => LocalizationHelper.GetTranslation(nameof (SmartGroups), true, 0, true, false, null, null, true);
  public static string Start => LocalizationHelper.GetTranslation(nameof (Start), true, 0, true, false, null, null, true);
  public static string State => LocalizationHelper.GetTranslation(nameof (State), true, 0, true, false, null, null, true);
  public static string StopSuspend => LocalizationHelper.GetTranslation(nameof (StopSuspend), true, 0, true, false, null, null, true);
  public static string SubmittedGames => LocalizationHelper.GetTranslation(nameof (SubmittedGames), true, 0, true, false, null, null, true);
  public static string SupportedExtensions => LocalizationHelper.GetTranslation(nameof (SupportedExtensions), true, 0, true, false, null, null, true);
  public static string SwitchFilenamesDescriptions => LocalizationHelper.GetTranslation(nameof (SwitchFilenamesDescriptions), true, 0, true, false, null, null, true);
  public static string Synopsis => LocalizationHelper.GetTranslation(nameof (Synopsis), true, 0, true, false, null, null, true);
  /// <summary>
  /// Inside this class the simple name System resolves to this property rather than the System
  /// namespace. Any new code here that names that namespace must start with global::System.
  /// </summary>
  public static string System => LocalizationHelper.GetTranslation(nameof (System), true, 0, true, false, null, null, true);
  public static string SystemNotExistsOnServer => LocalizationHelper.GetTranslation(nameof (SystemNotExistsOnServer), true, 0, true, false, null, null, true);
  public static string SystemNotOfficial => LocalizationHelper.GetTranslation(nameof (SystemNotOfficial), true, 0, true, false, null, null, true);
  public static string Systems => LocalizationHelper.GetTranslation(nameof (Systems), true, 0, true, false, null, null, true);
  public static string Tagged => LocalizationHelper.GetTranslation(nameof (Tagged), true, 0, true, false, null, null, true);
  public static string TaggedSet => LocalizationHelper.GetTranslation(nameof (TaggedSet), true, 0, true, false, null, null, true);
  public static string Texts => LocalizationHelper.GetTranslation(nameof (Texts), true, 0, true, false, null, null, true);
  public static string Theme => LocalizationHelper.GetTranslation(nameof (Theme), true, 0, true, false, null, null, true);
  public static string TooManyUnknownGames => LocalizationHelper.GetTranslation(nameof (TooManyUnknownGames), true, 0, true, false, null, null, true);
  public static string Total => LocalizationHelper.GetTranslation(nameof (Total), true, 0, true, false, null, null, true);
  public static string Update => LocalizationHelper.GetTranslation(nameof (Update), true, 0, true, false, null, null, true);
  public static string UpdateEverything => LocalizationHelper.GetTranslation(nameof (UpdateEverything), true, 0, true, false, null, null, true);
  public static string UpdateRomDataFirst => LocalizationHelper.GetTranslation(nameof (UpdateRomDataFirst), true, 0, true, false, null, null, true);
  public static string UpdateSelectedGames => LocalizationHelper.GetTranslation(nameof (UpdateSelectedGames), true, 0, true, false, null, null, true);
  public static string UpdatingDataFor => LocalizationHelper.GetTranslation(nameof (UpdatingDataFor), true, 0, true, false, null, null, true);
  /// <summary>
  /// UseDatabase, UseScript and Used show the ordinal order after "Use": 'D' (68), then 'S' (83),
  /// then 'd' (100).
  /// </summary>
  public static string UseDatabase => LocalizationHelper.GetTranslation(nameof (UseDatabase), true, 0, true, false, null, null, true);
  public static string UseScript => LocalizationHelper.GetTranslation(nameof (UseScript), true, 0, true, false, null, null, true);
  public static string Used => LocalizationHelper.GetTranslation(nameof (Used), true, 0, true, false, null, null, true);
  public static string UsefulSlowDiskAccess => LocalizationHelper.GetTranslation(nameof (UsefulSlowDiskAccess), true, 0, true, false, null, null, true);
  public static string UserSystemDelete => LocalizationHelper.GetTranslation(nameof (UserSystemDelete), true, 0, true, false, null, null, true);
  public static string UserSystemIsGroupMember => LocalizationHelper.GetTranslation(nameof (UserSystemIsGroupMember), true, 0, true, false, null, null, true);
  /// <summary>
  /// UserSystems sorts after UserSystemIsGroupMember because 's' (115) is greater than 'I' (73) at
  /// the first point where the keys differ.
  /// </summary>
  public static string UserSystems => LocalizationHelper.GetTranslation(nameof (UserSystems), true, 0, true, false, null, null, true);
  /// <summary>
  /// Username follows UserSystems because 'n' (110) is greater than 'S' (83) in the fifth position,
  /// even though plain alphabetical order would put it first.
  /// </summary>
  public static string Username => LocalizationHelper.GetTranslation(nameof (Username), true, 0, true, false, null, null, true);
  public static string UsernamePasswordWrong => LocalizationHelper.GetTranslation(nameof (UsernamePasswordWrong), true, 0, true, false, null, null, true);
  public static string ValidArtFolder => LocalizationHelper.GetTranslation(nameof (ValidArtFolder), true, 0, true, false, null, null, true);
  public static string ValidCoverFolder => LocalizationHelper.GetTranslation(nameof (ValidCoverFolder), true, 0, true, false, null, null, true);
  public static string ValidImageFolder => LocalizationHelper.GetTranslation(nameof (ValidImageFolder), true, 0, true, false, null, null, true);
  public static string ValidLogoFolder => LocalizationHelper.GetTranslation(nameof (ValidLogoFolder), true, 0, true, false, null, null, true);
  public static string ValidMameApp => LocalizationHelper.GetTranslation(nameof (ValidMameApp), true, 0, true, false, null, null, true);
  public static string ValidMediumFolder => LocalizationHelper.GetTranslation(nameof (ValidMediumFolder), true, 0, true, false, null, null, true);
  public static string ValidMovieFolder => LocalizationHelper.GetTranslation(nameof (ValidMovieFolder), true, 0, true, false, null, null, true);
  public static string ValidRomFolder => LocalizationHelper.GetTranslation(nameof (ValidRomFolder), true, 0, true, false, null, null, true);
  public static string ValidScreenshotFolder => LocalizationHelper.GetTranslation(nameof (ValidScreenshotFolder), true, 0, true, false, null, null, true);
  public static string Vertical => LocalizationHelper.GetTranslation(nameof (Vertical), true, 0, true, false, null, null, true);
  public static string Video => LocalizationHelper.GetTranslation(nameof (Video), true, 0, true, false, null, null, true);
  public static string Videos => LocalizationHelper.GetTranslation(nameof (Videos), true, 0, true, false, null, null, true);
  public static string VisibilitySet => LocalizationHelper.GetTranslation(nameof (VisibilitySet), true, 0, true, false, null, null, true);
  public static string WhatDoYouWantToDo => LocalizationHelper.GetTranslation(nameof (WhatDoYouWantToDo), true, 0, true, false, null, null, true);
  public static string WhyUpgradeToPremium => LocalizationHelper.GetTranslation(nameof (WhyUpgradeToPremium), true, 0, true, false, null, null, true);
  public static string Yes => LocalizationHelper.GetTranslation(nameof (Yes), true, 0, true, false, null, null, true);
  /// <summary>
  /// The digit stays in the key exactly as written, since nameof copies the identifier text. This
  /// is the last property keyed by nameof; the literal keys after it all start with characters that
  /// sort above 'Z'.
  /// </summary>
  public static string Your1yearLicenceExpiredOn => LocalizationHelper.GetTranslation(nameof (Your1yearLicenceExpiredOn), true, 0, true, false, null, null, true);
  /// <summary>
  /// The key "_Default" has a leading underscore that the property name lacks, so nameof(Default)
  /// would look up "Default" instead. The underscore keys sort after every uppercase-led key
  /// because '_' is 95, above 'Z' (90) and below 'a' (97).
  /// </summary>
  public static string Default => LocalizationHelper.GetTranslation("_Default", true, 0, true, false, null, null, true);
  public static string Interface => LocalizationHelper.GetTranslation("_Interface", true, 0, true, false, null, null, true);
  /// <summary>
  /// "_Is" is a prefix of "_IsNot", so it sorts first. It also sorts after "_Interface" because 's'
  /// (115) is greater than 'n' (110).
  /// </summary>
  public static string Is => LocalizationHelper.GetTranslation("_Is", true, 0, true, false, null, null, true);
  public static string IsNot => LocalizationHelper.GetTranslation("_IsNot", true, 0, true, false, null, null, true);
  public static string Option => LocalizationHelper.GetTranslation("_Option", true, 0, true, false, null, null, true);
  /// <summary>
  /// Only a plain simple name Select inside this class would refer to the property. The key keeps
  /// its leading underscore, so it and the property name differ by that one character.
  /// </summary>
  public static string Select => LocalizationHelper.GetTranslation("_Select", true, 0, true, false, null, null, true);
  /// <summary>
  /// This key starts with a lowercase letter, while the property name is capitalised, so nameof
  /// would give a key that differs in its first character. It comes last because 'm' (109) is
  /// greater than every uppercase letter and '_'.
  /// </summary>
  public static string MGalaxyPremiumLicensedTo => LocalizationHelper.GetTranslation("mGalaxyPremiumLicensedTo", true, 0, true, false, null, null, true);
}
