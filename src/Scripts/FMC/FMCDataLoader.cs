/// <summary>
/// Puts the saved values back on the readers when their page loads again.
/// </summary>
public static class FMCDataLoader
{
    public static void LoadRecentPageInfo()
    {
        if (!FMCPageManager.instance.loadSavedOnPageReady)
            return;

        FMCDatabase database = FMCDataRelay.instance.GetSelectedFMCDatabase();
        foreach (var reader in FMCScreenRenderer.Instance.GetButtonUIReaders())
        {
            if (database.TryGetData(reader.GetUIReaderDataChannel(), out string saved))
                reader.SetSubText(saved);
        }
    }
}
