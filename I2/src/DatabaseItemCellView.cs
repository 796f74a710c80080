/*
 * Shows one GameRecord as a row in an EnhancedScroller and keeps the row in step with that record.
 * SetData first unhooks the cell from the record it showed before, then stores the new index and
 * record and fills the text fields. It then hooks the cell's handlers onto the record's change
 * events and calls each handler once with the record's current value. Each handler updates a
 * single child object, usually by switching the selected state of its
 * GetSetGraphicColorSyncronizer. OnSelected hands the cell itself to the selected delegate.
 */
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using TMPro;

public class DatabaseItemCellView : EnhancedScrollerCellView {
    public GameObject goBackground;
    public GameObject goHidden;
    public GameObject goNameDescription;
    public GameObject goEmulator;
    public GameObject goFavorite;
    public GameObject goTagged;
    public GameObject goVertical;
    public GameObject goRelease;
    public GameObject goPlayers;
    public GameObject goGenre;
    public GameObject goOverview;
    public GameObject goRom;
    public GameObject goScreenshot;
    public GameObject goVideo;
    public GameObject goCover;
    public GameObject goLogo;
    public GameObject goMedium;
    public GameObject goArt;
    /// <summary>
    /// The record whose events this cell listens to; it is null until the first SetData call.
    /// </summary>
    GameRecord game;
    int cellIndex;
    /// <summary>
    /// Set only by SetData, so a listener reached through OnSelected can read which row this cell
    /// holds.
    /// </summary>
    public int CellIndex {
        get { return cellIndex; }
        private set { cellIndex = value; }
    }

    public CellViewHandler2 selected;

    public void SetData(int index, GameRecord gameRecord)
    {
        // Skipped on the first call, when no record has been shown yet; on later calls it keeps
        // the old record from updating this cell after it shows a different one.
        if (game != null)
        {
            game.SelectedChanged -= OnSelectedChanged;
            game.HiddenChanged -= OnHiddenChanged;
            game.OwnedChanged -= OnOwnedChanged;
            game.RecommendedChanged -= OnRecommendedChanged;
            game.CompletedChanged -= OnCompletedChanged;
            game.LockedChanged -= OnLockedChanged;
            game.VerifiedChanged -= OnVerifiedChanged;
            game.PinnedChanged -= OnPinnedChanged;
            game.ArchivedChanged -= OnArchivedChanged;
            game.PrivateChanged -= OnPrivateChanged;
            game.ScannedChanged -= OnScannedChanged;
            game.BackedUpChanged -= OnBackedUpChanged;
            game.DescriptionChanged -= OnDescriptionChanged;
        }

        this.CellIndex = index;
        this.game = gameRecord;

        // The game manager's DbEditDisplayDescription switch picks the text: Name when true, Title
        // when false.
        goNameDescription.GetComponent<TMP_Text>().text = GameManager.instance.DbEditDisplayDescription ?gameRecord.Name: gameRecord.Title;
        // OnDescriptionChanged at the end of SetData replaces this text with the value filtered
        // through checkIfDefault.
        goEmulator.GetComponent<TMP_Text>().text = gameRecord.Description;
        goRelease.GetComponent<TMP_Text>().text = gameRecord.Publisher;
        goPlayers.GetComponent<TMP_Text>().text = gameRecord.Language;
        goGenre.GetComponent<TMP_Text>().text = gameRecord.Region;
        goVertical.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(gameRecord.IsInstalled);
        goOverview.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(gameRecord.IsLocked);

        // Each handler is removed before it is added, so calling SetData again with the same
        // record does not add a second copy of any handler.
        game.SelectedChanged -= OnSelectedChanged;
        game.SelectedChanged += OnSelectedChanged;
        game.HiddenChanged -= OnHiddenChanged;
        game.HiddenChanged += OnHiddenChanged;
        game.OwnedChanged -= OnOwnedChanged;
        game.OwnedChanged += OnOwnedChanged;
        game.RecommendedChanged -= OnRecommendedChanged;
        game.RecommendedChanged += OnRecommendedChanged;
        game.CompletedChanged -= OnCompletedChanged;
        game.CompletedChanged += OnCompletedChanged;
        game.LockedChanged -= OnLockedChanged;
        game.LockedChanged += OnLockedChanged;
        game.VerifiedChanged -= OnVerifiedChanged;
        game.VerifiedChanged += OnVerifiedChanged;
        game.PinnedChanged -= OnPinnedChanged;
        game.PinnedChanged += OnPinnedChanged;
        game.ArchivedChanged -= OnArchivedChanged;
        game.ArchivedChanged += OnArchivedChanged;
        game.PrivateChanged -= OnPrivateChanged;
        game.PrivateChanged += OnPrivateChanged;
        game.ScannedChanged -= OnScannedChanged;
        game.ScannedChanged += OnScannedChanged;
        game.BackedUpChanged -= OnBackedUpChanged;
        game.BackedUpChanged += OnBackedUpChanged;
        game.DescriptionChanged -= OnDescriptionChanged;
        game.DescriptionChanged += OnDescriptionChanged;

        // The events only report later changes, so each handler is run once here to make the
        // visuals match the record's current state.
        OnSelectedChanged(gameRecord.IsSelected);
        OnHiddenChanged(gameRecord.IsHidden);
        OnOwnedChanged(gameRecord.IsOwned);
        OnRecommendedChanged(gameRecord.IsRecommended);
        OnCompletedChanged(gameRecord.IsCompleted);
        OnLockedChanged(gameRecord.IsLocked);
        OnVerifiedChanged(gameRecord.IsVerified);
        OnPinnedChanged(gameRecord.IsPinned);
        OnArchivedChanged(gameRecord.IsArchived);
        OnPrivateChanged(gameRecord.IsPrivate);
        OnScannedChanged(gameRecord.IsScanned);
        OnBackedUpChanged(gameRecord.IsBackedUp);
        OnDescriptionChanged(gameRecord.Description);
    }

    /// <summary>
    /// Selection changes the background and all five text fields together, so the whole row shows
    /// as selected.
    /// </summary>
    private void OnSelectedChanged(bool value)
    {
        goBackground.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
        goNameDescription.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
        goEmulator.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
        goRelease.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
        goPlayers.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
        goGenre.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    private void OnDescriptionChanged(string value)
    {
        // The text is passed through the game manager's checkIfDefault before it is displayed, on
        // the first fill as well as on later changes.
        goEmulator.GetComponent<TMP_Text>().text = GameManager.instance.checkIfDefault(value);
    }

    /*
     *  Boton FAVORITO
     */
    private void OnHiddenChanged(bool value)
    {
        // The record's hidden flag drives the goFavorite graphic.
        goFavorite.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    private void OnOwnedChanged(bool value)
    {
        goTagged.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    private void OnRecommendedChanged(bool value)
    {
        goRom.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    private void OnCompletedChanged(bool value)
    {
        // Unlike the other handlers, this one shows or hides goHidden entirely instead of
        // switching a graphic's state.
        goHidden.SetActive(value);
    }

    private void OnLockedChanged(bool value)
    {
        // Switches the same graphic that SetData sets from IsLocked, so later lock changes stay
        // visible.
        goOverview.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    /*
     *  Boton Capturas
     */
    private void OnVerifiedChanged(bool value)
    {
        goScreenshot.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    /*
     *  Boton Videos
     */
    private void OnPinnedChanged(bool value)
    {
        goVideo.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    /*
     *  Boton Portada
     */
    private void OnArchivedChanged(bool value)
    {
        goCover.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    /*
     *  Boton LOGO
     */
    private void OnPrivateChanged(bool value)
    {
        goLogo.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    /*
     *  Boton MEDIO
     */
    private void OnScannedChanged(bool value)
    {
        goMedium.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    /*
     *  Boton ARTWORK
     */
    private void OnBackedUpChanged(bool value)
    {
        goArt.GetComponent<GetSetGraphicColorSyncronizer>().SwitchSelectedState(value);
    }

    /// <summary>
    /// Does nothing when no handler is assigned; otherwise it passes the cell so the listener can
    /// read CellIndex.
    /// </summary>
    public void OnSelected()
    {
        if (selected != null)
            selected.Invoke(this);
    }
}
