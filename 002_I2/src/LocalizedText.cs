/// <summary>
/// Every property re-runs the lookup on each read and keeps nothing, so a label read after the
/// language changes reflects the new table. The class has no per-language state of its own. Callers
/// that store the returned string keep the old text until they read the property again.
/// </summary>
public static class LocalizedText
{
  /// <summary>
  /// Most properties pass nameof of themselves, so the property name is the table key. Renaming
  /// such a property silently changes the key it looks up, and every language table must then carry
  /// the new key. The trailing arguments are identical on every line of this class, so all labels
  /// are resolved the same way.
  /// </summary>
  public static string ActiveGroup => TextResolver.GetText(nameof (ActiveGroup), true, 0, true, false, null, null, true);
  public static string ActiveSystem => TextResolver.GetText(nameof (ActiveSystem), true, 0, true, false, null, null, true);
  public static string Add => TextResolver.GetText(nameof (Add), true, 0, true, false, null, null, true);
  public static string AddSmartGroup => TextResolver.GetText(nameof (AddSmartGroup), true, 0, true, false, null, null, true);
  public static string AddSystem => TextResolver.GetText(nameof (AddSystem), true, 0, true, false, null, null, true);
  public static string All => TextResolver.GetText(nameof (All), true, 0, true, false, null, null, true);
  public static string AlternativeLanguage => TextResolver.GetText(nameof (AlternativeLanguage), true, 0, true, false, null, null, true);
  public static string AlternativeRegion => TextResolver.GetText(nameof (AlternativeRegion), true, 0, true, false, null, null, true);
  /// <summary>
  /// Inside this class, the unqualified name Application binds to this property rather than to any
  /// type of that name. Code added to the class body has to qualify such types fully.
  /// </summary>
  public static string Application => TextResolver.GetText(nameof (Application), true, 0, true, false, null, null, true);
  public static string AreYouSure => TextResolver.GetText(nameof (AreYouSure), true, 0, true, false, null, null, true);
  public static string Art => TextResolver.GetText(nameof (Art), true, 0, true, false, null, null, true);
  public static string Arts => TextResolver.GetText(nameof (Arts), true, 0, true, false, null, null, true);
  public static string ArtsUpdated => TextResolver.GetText(nameof (ArtsUpdated), true, 0, true, false, null, null, true);
  public static string Attention => TextResolver.GetText(nameof (Attention), true, 0, true, false, null, null, true);
  public static string Available => TextResolver.GetText(nameof (Available), true, 0, true, false, null, null, true);
  public static string AvailableGamesOnServer => TextResolver.GetText(nameof (AvailableGamesOnServer), true, 0, true, false, null, null, true);
  public static string AvailableSystems => TextResolver.GetText(nameof (AvailableSystems), true, 0, true, false, null, null, true);
  public static string AvailableVariables => TextResolver.GetText(nameof (AvailableVariables), true, 0, true, false, null, null, true);
  public static string Cancel => TextResolver.GetText(nameof (Cancel), true, 0, true, false, null, null, true);
  public static string CatverNotFound => TextResolver.GetText(nameof (CatverNotFound), true, 0, true, false, null, null, true);
  public static string ChooseItemsToExport => TextResolver.GetText(nameof (ChooseItemsToExport), true, 0, true, false, null, null, true);
  public static string Command => TextResolver.GetText(nameof (Command), true, 0, true, false, null, null, true);
  public static string Compatibility => TextResolver.GetText(nameof (Compatibility), true, 0, true, false, null, null, true);
  public static string ConfigEmu => TextResolver.GetText(nameof (ConfigEmu), true, 0, true, false, null, null, true);
  public static string Confirmation => TextResolver.GetText(nameof (Confirmation), true, 0, true, false, null, null, true);
  public static string ConnectionTimedOut => TextResolver.GetText(nameof (ConnectionTimedOut), true, 0, true, false, null, null, true);
  public static string Contains => TextResolver.GetText(nameof (Contains), true, 0, true, false, null, null, true);
  public static string ContainsNot => TextResolver.GetText(nameof (ContainsNot), true, 0, true, false, null, null, true);
  public static string Copy => TextResolver.GetText(nameof (Copy), true, 0, true, false, null, null, true);
  public static string Cover => TextResolver.GetText(nameof (Cover), true, 0, true, false, null, null, true);
  public static string Covers => TextResolver.GetText(nameof (Covers), true, 0, true, false, null, null, true);
  public static string CoversUpdated => TextResolver.GetText(nameof (CoversUpdated), true, 0, true, false, null, null, true);
  public static string Dark => TextResolver.GetText(nameof (Dark), true, 0, true, false, null, null, true);
  public static string Database => TextResolver.GetText(nameof (Database), true, 0, true, false, null, null, true);
  public static string DatabaseCreationSuspended => TextResolver.GetText(nameof (DatabaseCreationSuspended), true, 0, true, false, null, null, true);
  public static string DatabaseImported => TextResolver.GetText(nameof (DatabaseImported), true, 0, true, false, null, null, true);
  public static string DatabaseReadFileError => TextResolver.GetText(nameof (DatabaseReadFileError), true, 0, true, false, null, null, true);
  public static string DatabaseSaved => TextResolver.GetText(nameof (DatabaseSaved), true, 0, true, false, null, null, true);
  public static string DatabaseValuesOverwritten => TextResolver.GetText(nameof (DatabaseValuesOverwritten), true, 0, true, false, null, null, true);
  public static string DbEdit => TextResolver.GetText(nameof (DbEdit), true, 0, true, false, null, null, true);
  public static string DbUpdate => TextResolver.GetText(nameof (DbUpdate), true, 0, true, false, null, null, true);
  /// <summary>
  /// From here the key is written as a literal because it contains an underscore, which a C#
  /// property name here drops. The property can be renamed freely, but the string must stay in step
  /// with the text tables.
  /// </summary>
  public static string DbUpdateCreatingEntries => TextResolver.GetText("DbUpdate_CreatingEntries", true, 0, true, false, null, null, true);
  public static string DbUpdateListingMameGames => TextResolver.GetText("DbUpdate_ListingMameGames", true, 0, true, false, null, null, true);
  public static string DbUpdateListingUserFiles => TextResolver.GetText("DbUpdate_ListingUserFiles", true, 0, true, false, null, null, true);
  public static string DbUpdateMerging => TextResolver.GetText("DbUpdate_Merging", true, 0, true, false, null, null, true);
  public static string Delete => TextResolver.GetText(nameof (Delete), true, 0, true, false, null, null, true);
  public static string Description => TextResolver.GetText(nameof (Description), true, 0, true, false, null, null, true);
  public static string Details => TextResolver.GetText(nameof (Details), true, 0, true, false, null, null, true);
  public static string DisplayItemsMarkedHidden => TextResolver.GetText(nameof (DisplayItemsMarkedHidden), true, 0, true, false, null, null, true);
  public static string DisplayMissingItems => TextResolver.GetText(nameof (DisplayMissingItems), true, 0, true, false, null, null, true);
  public static string Displayed => TextResolver.GetText(nameof (Displayed), true, 0, true, false, null, null, true);
  public static string DoYouWantMgalaxyToDownloadFiles => TextResolver.GetText(nameof (DoYouWantMgalaxyToDownloadFiles), true, 0, true, false, null, null, true);
  public static string DoYouWantToCopyYourGroupFiles => TextResolver.GetText(nameof (DoYouWantToCopyYourGroupFiles), true, 0, true, false, null, null, true);
  public static string DoYouWantToCopyYourUserFiles => TextResolver.GetText(nameof (DoYouWantToCopyYourUserFiles), true, 0, true, false, null, null, true);
  public static string Done => TextResolver.GetText(nameof (Done), true, 0, true, false, null, null, true);
  public static string DownloadQuotaOver => TextResolver.GetText(nameof (DownloadQuotaOver), true, 0, true, false, null, null, true);
  public static string DownloadRetroarchCore => TextResolver.GetText(nameof (DownloadRetroarchCore), true, 0, true, false, null, null, true);
  public static string Duplicate => TextResolver.GetText(nameof (Duplicate), true, 0, true, false, null, null, true);
  public static string Emulator => TextResolver.GetText(nameof (Emulator), true, 0, true, false, null, null, true);
  public static string EmulatorNotOfficial => TextResolver.GetText(nameof (EmulatorNotOfficial), true, 0, true, false, null, null, true);
  public static string EmulatorSet => TextResolver.GetText(nameof (EmulatorSet), true, 0, true, false, null, null, true);
  public static string Emulators => TextResolver.GetText(nameof (Emulators), true, 0, true, false, null, null, true);
  public static string EmulatorsUsedOnly => TextResolver.GetText(nameof (EmulatorsUsedOnly), true, 0, true, false, null, null, true);
  public static string Enable => TextResolver.GetText(nameof (Enable), true, 0, true, false, null, null, true);
  public static string EnterText => TextResolver.GetText(nameof (EnterText), true, 0, true, false, null, null, true);
  public static string ErrorConnectingToDatabase => TextResolver.GetText(nameof (ErrorConnectingToDatabase), true, 0, true, false, null, null, true);
  public static string EssentialFileReadError => TextResolver.GetText(nameof (EssentialFileReadError), true, 0, true, false, null, null, true);
  public static string Executable => TextResolver.GetText(nameof (Executable), true, 0, true, false, null, null, true);
  public static string Export => TextResolver.GetText(nameof (Export), true, 0, true, false, null, null, true);
  public static string ExportingArts => TextResolver.GetText(nameof (ExportingArts), true, 0, true, false, null, null, true);
  public static string ExportingCovers => TextResolver.GetText(nameof (ExportingCovers), true, 0, true, false, null, null, true);
  public static string ExportingDatabase => TextResolver.GetText(nameof (ExportingDatabase), true, 0, true, false, null, null, true);
  public static string ExportingFavorites => TextResolver.GetText(nameof (ExportingFavorites), true, 0, true, false, null, null, true);
  public static string ExportingLogos => TextResolver.GetText(nameof (ExportingLogos), true, 0, true, false, null, null, true);
  public static string ExportingMedia => TextResolver.GetText(nameof (ExportingMedia), true, 0, true, false, null, null, true);
  public static string ExportingRoms => TextResolver.GetText(nameof (ExportingRoms), true, 0, true, false, null, null, true);
  public static string ExportingScreenshots => TextResolver.GetText(nameof (ExportingScreenshots), true, 0, true, false, null, null, true);
  public static string ExportingVideos => TextResolver.GetText(nameof (ExportingVideos), true, 0, true, false, null, null, true);
  public static string Extensions => TextResolver.GetText(nameof (Extensions), true, 0, true, false, null, null, true);
  public static string Extra => TextResolver.GetText(nameof (Extra), true, 0, true, false, null, null, true);
  public static string FatalError => TextResolver.GetText(nameof (FatalError), true, 0, true, false, null, null, true);
  public static string Favorite => TextResolver.GetText(nameof (Favorite), true, 0, true, false, null, null, true);
  public static string FavoriteSet => TextResolver.GetText(nameof (FavoriteSet), true, 0, true, false, null, null, true);
  public static string Favorites => TextResolver.GetText(nameof (Favorites), true, 0, true, false, null, null, true);
  public static string FileCopyErrorExportCancelled => TextResolver.GetText(nameof (FileCopyErrorExportCancelled), true, 0, true, false, null, null, true);
  public static string FileName => TextResolver.GetText(nameof (FileName), true, 0, true, false, null, null, true);
  /// <summary>
  /// The key carries a "_verb" suffix, which separates it from any other key spelled Filter. The
  /// property name no longer shows that suffix, so search the tables for the literal, not the
  /// property name.
  /// </summary>
  public static string FilterVerb => TextResolver.GetText("Filter_verb", true, 0, true, false, null, null, true);
  public static string FirstStepGetTextualData => TextResolver.GetText(nameof (FirstStepGetTextualData), true, 0, true, false, null, null, true);
  public static string Genre => TextResolver.GetText(nameof (Genre), true, 0, true, false, null, null, true);
  public static string GenreInfosUpdated => TextResolver.GetText(nameof (GenreInfosUpdated), true, 0, true, false, null, null, true);
  public static string GetFullHistory => TextResolver.GetText(nameof (GetFullHistory), true, 0, true, false, null, null, true);
  public static string GetFullHistoryOrSynopsisOnly => TextResolver.GetText(nameof (GetFullHistoryOrSynopsisOnly), true, 0, true, false, null, null, true);
  public static string GetPremium => TextResolver.GetText(nameof (GetPremium), true, 0, true, false, null, null, true);
  public static string GetSynopsisOnly => TextResolver.GetText(nameof (GetSynopsisOnly), true, 0, true, false, null, null, true);
  public static string GroupSystemDelete => TextResolver.GetText(nameof (GroupSystemDelete), true, 0, true, false, null, null, true);
  public static string Help => TextResolver.GetText(nameof (Help), true, 0, true, false, null, null, true);
  public static string Helper => TextResolver.GetText(nameof (Helper), true, 0, true, false, null, null, true);
  public static string Hidden => TextResolver.GetText(nameof (Hidden), true, 0, true, false, null, null, true);
  /// <summary>
  /// Singular and plural forms are separate keys: Hour and Hours here, and likewise Minute and
  /// Minutes, Second and Seconds. This class does not choose between them, so the caller picks the
  /// form that fits the number.
  /// </summary>
  public static string Hour => TextResolver.GetText(nameof (Hour), true, 0, true, false, null, null, true);
  public static string Hours => TextResolver.GetText(nameof (Hours), true, 0, true, false, null, null, true);
  public static string Import => TextResolver.GetText(nameof (Import), true, 0, true, false, null, null, true);
  public static string InitGroupHelpMessage => TextResolver.GetText(nameof (InitGroupHelpMessage), true, 0, true, false, null, null, true);
  public static string InitHelpMessage => TextResolver.GetText(nameof (InitHelpMessage), true, 0, true, false, null, null, true);
  public static string InstallUpdateError => TextResolver.GetText(nameof (InstallUpdateError), true, 0, true, false, null, null, true);
  public static string IsInferiorTo => TextResolver.GetText(nameof (IsInferiorTo), true, 0, true, false, null, null, true);
  public static string IsSuperiorTo => TextResolver.GetText(nameof (IsSuperiorTo), true, 0, true, false, null, null, true);
  public static string Keyword => TextResolver.GetText(nameof (Keyword), true, 0, true, false, null, null, true);
  public static string Language => TextResolver.GetText(nameof (Language), true, 0, true, false, null, null, true);
  public static string LimitSize640px => TextResolver.GetText(nameof (LimitSize640px), true, 0, true, false, null, null, true);
  public static string LoadingFiles => TextResolver.GetText(nameof (LoadingFiles), true, 0, true, false, null, null, true);
  public static string Logo => TextResolver.GetText(nameof (Logo), true, 0, true, false, null, null, true);
  public static string Logos => TextResolver.GetText(nameof (Logos), true, 0, true, false, null, null, true);
  public static string LogosUpdated => TextResolver.GetText(nameof (LogosUpdated), true, 0, true, false, null, null, true);
  public static string Main => TextResolver.GetText(nameof (Main), true, 0, true, false, null, null, true);
  public static string MameDatabase => TextResolver.GetText(nameof (MameDatabase), true, 0, true, false, null, null, true);
  /// <summary>
  /// The numbered keys use an underscore before the digit, while the properties do not. Both the
  /// numbered requirement lines and the numbered step lines must keep this literal spelling.
  /// </summary>
  public static string MameDbBuildRequirement1 => TextResolver.GetText("MameDbBuildRequirement_1", true, 0, true, false, null, null, true);
  public static string MameDbBuildRequirement2 => TextResolver.GetText("MameDbBuildRequirement_2", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps1 => TextResolver.GetText("MameDbCreationSteps_1", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps2 => TextResolver.GetText("MameDbCreationSteps_2", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps3 => TextResolver.GetText("MameDbCreationSteps_3", true, 0, true, false, null, null, true);
  /// <summary>
  /// The key "3b" sits between steps 3 and 4 in name only. Nothing in this class orders the steps,
  /// so any caller that shows them in sequence decides where this one goes.
  /// </summary>
  public static string MameDbCreationSteps3b => TextResolver.GetText("MameDbCreationSteps_3b", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps4 => TextResolver.GetText("MameDbCreationSteps_4", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps5 => TextResolver.GetText("MameDbCreationSteps_5", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps6 => TextResolver.GetText("MameDbCreationSteps_6", true, 0, true, false, null, null, true);
  public static string MameDbCreationSteps7 => TextResolver.GetText("MameDbCreationSteps_7", true, 0, true, false, null, null, true);
  public static string MameDbImportWarning => TextResolver.GetText(nameof (MameDbImportWarning), true, 0, true, false, null, null, true);
  public static string MameGamesData => TextResolver.GetText(nameof (MameGamesData), true, 0, true, false, null, null, true);
  public static string MameGamesExclusion => TextResolver.GetText(nameof (MameGamesExclusion), true, 0, true, false, null, null, true);
  /// <summary>
  /// Literal keys with an underscore suffix, the same pattern as the database update keys above.
  /// </summary>
  public static string MameGamesExclusionText1 => TextResolver.GetText("MameGamesExclusion_Text1", true, 0, true, false, null, null, true);
  public static string MameGamesExclusionText2 => TextResolver.GetText("MameGamesExclusion_Text2", true, 0, true, false, null, null, true);
  public static string Maximized => TextResolver.GetText(nameof (Maximized), true, 0, true, false, null, null, true);
  public static string MaximumThreadsNumberReached => TextResolver.GetText(nameof (MaximumThreadsNumberReached), true, 0, true, false, null, null, true);
  public static string Media => TextResolver.GetText(nameof (Media), true, 0, true, false, null, null, true);
  public static string MediaDataUpdate => TextResolver.GetText(nameof (MediaDataUpdate), true, 0, true, false, null, null, true);
  public static string MediaUpdated => TextResolver.GetText(nameof (MediaUpdated), true, 0, true, false, null, null, true);
  public static string Medias => TextResolver.GetText(nameof (Medias), true, 0, true, false, null, null, true);
  public static string Medium => TextResolver.GetText(nameof (Medium), true, 0, true, false, null, null, true);
  public static string Members => TextResolver.GetText(nameof (Members), true, 0, true, false, null, null, true);
  public static string Minimized => TextResolver.GetText(nameof (Minimized), true, 0, true, false, null, null, true);
  public static string Minute => TextResolver.GetText(nameof (Minute), true, 0, true, false, null, null, true);
  public static string Minutes => TextResolver.GetText(nameof (Minutes), true, 0, true, false, null, null, true);
  public static string Miscellaneous => TextResolver.GetText(nameof (Miscellaneous), true, 0, true, false, null, null, true);
  public static string Missing => TextResolver.GetText(nameof (Missing), true, 0, true, false, null, null, true);
  public static string MoveToRecycleBin => TextResolver.GetText(nameof (MoveToRecycleBin), true, 0, true, false, null, null, true);
  public static string MoviesUpdated => TextResolver.GetText(nameof (MoviesUpdated), true, 0, true, false, null, null, true);
  /// <summary>
  /// Name is a plain static property here, so inside this class it hides any inherited or outer
  /// member of the same name.
  /// </summary>
  public static string Name => TextResolver.GetText(nameof (Name), true, 0, true, false, null, null, true);
  public static string NewMGalaxyVersionDownload => TextResolver.GetText(nameof (NewMGalaxyVersionDownload), true, 0, true, false, null, null, true);
  public static string No => TextResolver.GetText(nameof (No), true, 0, true, false, null, null, true);
  public static string NoConnectionOrOffline => TextResolver.GetText(nameof (NoConnectionOrOffline), true, 0, true, false, null, null, true);
  public static string None => TextResolver.GetText(nameof (None), true, 0, true, false, null, null, true);
  public static string Normal => TextResolver.GetText(nameof (Normal), true, 0, true, false, null, null, true);
  public static string NotMameApplication => TextResolver.GetText(nameof (NotMameApplication), true, 0, true, false, null, null, true);
  public static string NotUsed => TextResolver.GetText(nameof (NotUsed), true, 0, true, false, null, null, true);
  public static string Notification => TextResolver.GetText(nameof (Notification), true, 0, true, false, null, null, true);
  public static string NplayersNotFound => TextResolver.GetText(nameof (NplayersNotFound), true, 0, true, false, null, null, true);
  /// <summary>
  /// The key is the two-letter "OK" exactly as spelled by nameof. Lookups match this casing, so a
  /// table entry spelled differently would not be the one returned here.
  /// </summary>
  public static string OK => TextResolver.GetText(nameof (OK), true, 0, true, false, null, null, true);
  public static string Open => TextResolver.GetText(nameof (Open), true, 0, true, false, null, null, true);
  public static string OpenDestinationFolder => TextResolver.GetText(nameof (OpenDestinationFolder), true, 0, true, false, null, null, true);
  public static string OpenInExplorer => TextResolver.GetText(nameof (OpenInExplorer), true, 0, true, false, null, null, true);
  public static string OpenLogsFolder => TextResolver.GetText(nameof (OpenLogsFolder), true, 0, true, false, null, null, true);
  public static string Original => TextResolver.GetText(nameof (Original), true, 0, true, false, null, null, true);
  public static string OutputScreen => TextResolver.GetText(nameof (OutputScreen), true, 0, true, false, null, null, true);
  public static string Overview => TextResolver.GetText(nameof (Overview), true, 0, true, false, null, null, true);
  public static string OverviewInfosUpdated => TextResolver.GetText(nameof (OverviewInfosUpdated), true, 0, true, false, null, null, true);
  public static string Password => TextResolver.GetText(nameof (Password), true, 0, true, false, null, null, true);
  /// <summary>
  /// Inside this class body, an unqualified Path means this string property, not System.IO.Path.
  /// File-path helpers used in this class would need the full namespace.
  /// </summary>
  public static string Path => TextResolver.GetText(nameof (Path), true, 0, true, false, null, null, true);
  public static string PathDefined => TextResolver.GetText(nameof (PathDefined), true, 0, true, false, null, null, true);
  public static string PathNotDefinedOrInvalid => TextResolver.GetText(nameof (PathNotDefinedOrInvalid), true, 0, true, false, null, null, true);
  /// <summary>
  /// These two keys add an underscore and a suffix to the PathNotDefined stem. They are separate
  /// entries from PathNotDefinedOrInvalid above, which is looked up through nameof.
  /// </summary>
  public static string PathNotDefinedEmus => TextResolver.GetText("PathNotDefined_Emus", true, 0, true, false, null, null, true);
  public static string PathNotDefinedRoms => TextResolver.GetText("PathNotDefined_Roms", true, 0, true, false, null, null, true);
  public static string PermanentlyDelete => TextResolver.GetText(nameof (PermanentlyDelete), true, 0, true, false, null, null, true);
  public static string PermanentlyDeleteConfirmation => TextResolver.GetText(nameof (PermanentlyDeleteConfirmation), true, 0, true, false, null, null, true);
  public static string PermanentlyDeleteHidden => TextResolver.GetText(nameof (PermanentlyDeleteHidden), true, 0, true, false, null, null, true);
  public static string PermanentlyDeleteHiddenConfirmation => TextResolver.GetText(nameof (PermanentlyDeleteHiddenConfirmation), true, 0, true, false, null, null, true);
  public static string Pick => TextResolver.GetText(nameof (Pick), true, 0, true, false, null, null, true);
  public static string Players => TextResolver.GetText(nameof (Players), true, 0, true, false, null, null, true);
  public static string PlayersInfosUpdated => TextResolver.GetText(nameof (PlayersInfosUpdated), true, 0, true, false, null, null, true);
  public static string PreLaunch => TextResolver.GetText(nameof (PreLaunch), true, 0, true, false, null, null, true);
  public static string PreferredLanguage => TextResolver.GetText(nameof (PreferredLanguage), true, 0, true, false, null, null, true);
  public static string PreferredRegion => TextResolver.GetText(nameof (PreferredRegion), true, 0, true, false, null, null, true);
  public static string PrevDatabaseErased => TextResolver.GetText(nameof (PrevDatabaseErased), true, 0, true, false, null, null, true);
  public static string Preview => TextResolver.GetText(nameof (Preview), true, 0, true, false, null, null, true);
  public static string Process => TextResolver.GetText(nameof (Process), true, 0, true, false, null, null, true);
  public static string Quit => TextResolver.GetText(nameof (Quit), true, 0, true, false, null, null, true);
  public static string Ready => TextResolver.GetText(nameof (Ready), true, 0, true, false, null, null, true);
  public static string RefToMissingRomsDeleted => TextResolver.GetText(nameof (RefToMissingRomsDeleted), true, 0, true, false, null, null, true);
  public static string Refresh => TextResolver.GetText(nameof (Refresh), true, 0, true, false, null, null, true);
  public static string Release => TextResolver.GetText(nameof (Release), true, 0, true, false, null, null, true);
  public static string ReleaseInfosUpdated => TextResolver.GetText(nameof (ReleaseInfosUpdated), true, 0, true, false, null, null, true);
  public static string RemoveRefToMissingRoms => TextResolver.GetText(nameof (RemoveRefToMissingRoms), true, 0, true, false, null, null, true);
  public static string RemoveTaggedProperty => TextResolver.GetText(nameof (RemoveTaggedProperty), true, 0, true, false, null, null, true);
  public static string Rename => TextResolver.GetText(nameof (Rename), true, 0, true, false, null, null, true);
  public static string ReplacePreviousData => TextResolver.GetText(nameof (ReplacePreviousData), true, 0, true, false, null, null, true);
  public static string Requirement => TextResolver.GetText(nameof (Requirement), true, 0, true, false, null, null, true);
  public static string Reset => TextResolver.GetText(nameof (Reset), true, 0, true, false, null, null, true);
  public static string ResetConfirmation => TextResolver.GetText(nameof (ResetConfirmation), true, 0, true, false, null, null, true);
  public static string ResetFiltering => TextResolver.GetText(nameof (ResetFiltering), true, 0, true, false, null, null, true);
  public static string ResetRules => TextResolver.GetText(nameof (ResetRules), true, 0, true, false, null, null, true);
  public static string ResumeDatabaseUpdate => TextResolver.GetText(nameof (ResumeDatabaseUpdate), true, 0, true, false, null, null, true);
  public static string RevealInExplorer => TextResolver.GetText(nameof (RevealInExplorer), true, 0, true, false, null, null, true);
  public static string Reverse => TextResolver.GetText(nameof (Reverse), true, 0, true, false, null, null, true);
  public static string Rom => TextResolver.GetText(nameof (Rom), true, 0, true, false, null, null, true);
  public static string RomFolderEmpty => TextResolver.GetText(nameof (RomFolderEmpty), true, 0, true, false, null, null, true);
  public static string Roms => TextResolver.GetText(nameof (Roms), true, 0, true, false, null, null, true);
  public static string RomsDataUpdate => TextResolver.GetText(nameof (RomsDataUpdate), true, 0, true, false, null, null, true);
  public static string Rules => TextResolver.GetText(nameof (Rules), true, 0, true, false, null, null, true);
  public static string RunwayWillNowQuit => TextResolver.GetText(nameof (RunwayWillNowQuit), true, 0, true, false, null, null, true);
  public static string SameAsSelected => TextResolver.GetText(nameof (SameAsSelected), true, 0, true, false, null, null, true);
  public static string Save => TextResolver.GetText(nameof (Save), true, 0, true, false, null, null, true);
  public static string Screenshot => TextResolver.GetText(nameof (Screenshot), true, 0, true, false, null, null, true);
  public static string Screenshots => TextResolver.GetText(nameof (Screenshots), true, 0, true, false, null, null, true);
  public static string ScreenshotsUpdated => TextResolver.GetText(nameof (ScreenshotsUpdated), true, 0, true, false, null, null, true);
  public static string Script => TextResolver.GetText(nameof (Script), true, 0, true, false, null, null, true);
  public static string Second => TextResolver.GetText(nameof (Second), true, 0, true, false, null, null, true);
  public static string SecondStepGetImagesMovies => TextResolver.GetText(nameof (SecondStepGetImagesMovies), true, 0, true, false, null, null, true);
  public static string Seconds => TextResolver.GetText(nameof (Seconds), true, 0, true, false, null, null, true);
  public static string SelectDirectoryForArchive => TextResolver.GetText(nameof (SelectDirectoryForArchive), true, 0, true, false, null, null, true);
  public static string SelectDuplicateItemsThatContainKeyword => TextResolver.GetText(nameof (SelectDuplicateItemsThatContainKeyword), true, 0, true, false, null, null, true);
  public static string SelectDuplicateItemsThatDontContainKeyword => TextResolver.GetText(nameof (SelectDuplicateItemsThatDontContainKeyword), true, 0, true, false, null, null, true);
  public static string SelectItemsThatContainKeyword => TextResolver.GetText(nameof (SelectItemsThatContainKeyword), true, 0, true, false, null, null, true);
  public static string Selected => TextResolver.GetText(nameof (Selected), true, 0, true, false, null, null, true);
  public static string SeriousServerProblem => TextResolver.GetText(nameof (SeriousServerProblem), true, 0, true, false, null, null, true);
  public static string Server => TextResolver.GetText(nameof (Server), true, 0, true, false, null, null, true);
  public static string Settings => TextResolver.GetText(nameof (Settings), true, 0, true, false, null, null, true);
  public static string ShowPreview => TextResolver.GetText(nameof (ShowPreview), true, 0, true, false, null, null, true);
  public static string SmartGroups => TextResolver.GetText(nameof (SmartGroups), true, 0, true, false, null, null, true);
  public static string Start => TextResolver.GetText(nameof (Start), true, 0, true, false, null, null, true);
  public static string State => TextResolver.GetText(nameof (State), true, 0, true, false, null, null, true);
  public static string StopSuspend => TextResolver.GetText(nameof (StopSuspend), true, 0, true, false, null, null, true);
  public static string SubmittedGames => TextResolver.GetText(nameof (SubmittedGames), true, 0, true, false, null, null, true);
  public static string SupportedExtensions => TextResolver.GetText(nameof (SupportedExtensions), true, 0, true, false, null, null, true);
  public static string SwitchFilenamesDescriptions => TextResolver.GetText(nameof (SwitchFilenamesDescriptions), true, 0, true, false, null, null, true);
  public static string Synopsis => TextResolver.GetText(nameof (Synopsis), true, 0, true, false, null, null, true);
  /// <summary>
  /// A member named System hides the System namespace for unqualified names inside this class. Any
  /// code added here must write global::System to reach framework types.
  /// </summary>
  public static string System => TextResolver.GetText(nameof (System), true, 0, true, false, null, null, true);
  public static string SystemNotExistsOnServer => TextResolver.GetText(nameof (SystemNotExistsOnServer), true, 0, true, false, null, null, true);
  public static string SystemNotOfficial => TextResolver.GetText(nameof (SystemNotOfficial), true, 0, true, false, null, null, true);
  public static string Systems => TextResolver.GetText(nameof (Systems), true, 0, true, false, null, null, true);
  public static string Tagged => TextResolver.GetText(nameof (Tagged), true, 0, true, false, null, null, true);
  public static string TaggedSet => TextResolver.GetText(nameof (TaggedSet), true, 0, true, false, null, null, true);
  public static string Texts => TextResolver.GetText(nameof (Texts), true, 0, true, false, null, null, true);
  public static string Theme => TextResolver.GetText(nameof (Theme), true, 0, true, false, null, null, true);
  public static string TooManyUnknownGames => TextResolver.GetText(nameof (TooManyUnknownGames), true, 0, true, false, null, null, true);
  public static string Total => TextResolver.GetText(nameof (Total), true, 0, true, false, null, null, true);
  public static string Update => TextResolver.GetText(nameof (Update), true, 0, true, false, null, null, true);
  public static string UpdateEverything => TextResolver.GetText(nameof (UpdateEverything), true, 0, true, false, null, null, true);
  public static string UpdateRomDataFirst => TextResolver.GetText(nameof (UpdateRomDataFirst), true, 0, true, false, null, null, true);
  public static string UpdateSelectedGames => TextResolver.GetText(nameof (UpdateSelectedGames), true, 0, true, false, null, null, true);
  public static string UpdatingDataFor => TextResolver.GetText(nameof (UpdatingDataFor), true, 0, true, false, null, null, true);
  public static string UseDatabase => TextResolver.GetText(nameof (UseDatabase), true, 0, true, false, null, null, true);
  public static string UseScript => TextResolver.GetText(nameof (UseScript), true, 0, true, false, null, null, true);
  public static string Used => TextResolver.GetText(nameof (Used), true, 0, true, false, null, null, true);
  public static string UsefulSlowDiskAccess => TextResolver.GetText(nameof (UsefulSlowDiskAccess), true, 0, true, false, null, null, true);
  public static string UserSystemDelete => TextResolver.GetText(nameof (UserSystemDelete), true, 0, true, false, null, null, true);
  public static string UserSystemIsGroupMember => TextResolver.GetText(nameof (UserSystemIsGroupMember), true, 0, true, false, null, null, true);
  public static string UserSystems => TextResolver.GetText(nameof (UserSystems), true, 0, true, false, null, null, true);
  public static string Username => TextResolver.GetText(nameof (Username), true, 0, true, false, null, null, true);
  public static string UsernamePasswordWrong => TextResolver.GetText(nameof (UsernamePasswordWrong), true, 0, true, false, null, null, true);
  public static string ValidArtFolder => TextResolver.GetText(nameof (ValidArtFolder), true, 0, true, false, null, null, true);
  public static string ValidCoverFolder => TextResolver.GetText(nameof (ValidCoverFolder), true, 0, true, false, null, null, true);
  public static string ValidImageFolder => TextResolver.GetText(nameof (ValidImageFolder), true, 0, true, false, null, null, true);
  public static string ValidLogoFolder => TextResolver.GetText(nameof (ValidLogoFolder), true, 0, true, false, null, null, true);
  public static string ValidMameApp => TextResolver.GetText(nameof (ValidMameApp), true, 0, true, false, null, null, true);
  public static string ValidMediumFolder => TextResolver.GetText(nameof (ValidMediumFolder), true, 0, true, false, null, null, true);
  public static string ValidMovieFolder => TextResolver.GetText(nameof (ValidMovieFolder), true, 0, true, false, null, null, true);
  public static string ValidRomFolder => TextResolver.GetText(nameof (ValidRomFolder), true, 0, true, false, null, null, true);
  public static string ValidScreenshotFolder => TextResolver.GetText(nameof (ValidScreenshotFolder), true, 0, true, false, null, null, true);
  public static string Vertical => TextResolver.GetText(nameof (Vertical), true, 0, true, false, null, null, true);
  public static string Video => TextResolver.GetText(nameof (Video), true, 0, true, false, null, null, true);
  public static string Videos => TextResolver.GetText(nameof (Videos), true, 0, true, false, null, null, true);
  public static string VisibilitySet => TextResolver.GetText(nameof (VisibilitySet), true, 0, true, false, null, null, true);
  public static string WhatDoYouWantToDo => TextResolver.GetText(nameof (WhatDoYouWantToDo), true, 0, true, false, null, null, true);
  public static string WhyUpgradeToPremium => TextResolver.GetText(nameof (WhyUpgradeToPremium), true, 0, true, false, null, null, true);
  public static string Yes => TextResolver.GetText(nameof (Yes), true, 0, true, false, null, null, true);
  /// <summary>
  /// Only the fixed text comes from the table. Any date shown with it is not supplied by this
  /// property.
  /// </summary>
  public static string Your1yearLicenceExpiredOn => TextResolver.GetText(nameof (Your1yearLicenceExpiredOn), true, 0, true, false, null, null, true);
  /// <summary>
  /// This key and the five below it start with an underscore in the table. Without it they would
  /// read Default, Interface, Is, IsNot, Option and Select, which is why literals are used even
  /// though the property names look plain. Dropping the underscore would look up a different key.
  /// </summary>
  public static string Default => TextResolver.GetText("_Default", true, 0, true, false, null, null, true);
  public static string Interface => TextResolver.GetText("_Interface", true, 0, true, false, null, null, true);
  /// <summary>
  /// Is and IsNot pair with Contains and ContainsNot and with IsSuperiorTo and IsInferiorTo above.
  /// Each is its own key, so a language table needs all of them for the comparison labels to be
  /// complete.
  /// </summary>
  public static string Is => TextResolver.GetText("_Is", true, 0, true, false, null, null, true);
  public static string IsNot => TextResolver.GetText("_IsNot", true, 0, true, false, null, null, true);
  public static string Option => TextResolver.GetText("_Option", true, 0, true, false, null, null, true);
  public static string Select => TextResolver.GetText("_Select", true, 0, true, false, null, null, true);
  /// <summary>
  /// The key begins with a lowercase "m" while the property begins with an uppercase "M". The
  /// literal must keep that casing, because nameof would produce the capitalised form.
  /// </summary>
  public static string MGalaxyPremiumLicensedTo => TextResolver.GetText("mGalaxyPremiumLicensedTo", true, 0, true, false, null, null, true);
}
