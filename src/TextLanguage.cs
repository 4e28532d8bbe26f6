namespace Game
{
    /// <summary>
    /// The order is the order of the language columns in the texts file.
    /// </summary>
    public enum TextLanguage
    {
        EN,
        ES,
        CH,
        JA,
        RU
    }
}
