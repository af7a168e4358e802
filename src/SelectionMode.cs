namespace EvviTia
{
    /// <summary>
    /// What a ribbon action works on: the whole document or the paragraphs of the selection.
    /// </summary>
    public enum SelectionMode
    {
        All,
        SelectedParagraphs
    }
}
