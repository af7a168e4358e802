namespace EvviTia
{
    /// <summary>
    /// The hyphenation standards the hub offers; HubClient.ToApiName gives their API names.
    /// </summary>
    public enum HyphenationStyle
    {
        All,
        AllButUnaesthetic,
        PreferAesthetic,
        AestheticOnly,
        Tallaren,
        Pronounciation,
        Austrian,
        GermanReformed
    }
}
