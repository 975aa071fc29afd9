namespace SecsGem.Core.EnumData
{
    /// <summary>
    /// Stream and function numbers of S2F15.
    /// </summary>
    public enum S2F15
    {
        S2 = 2,
        F15 = 15
    }

    /// <summary>
    /// Stream and function numbers of S5F3.
    /// </summary>
    public enum S5F3
    {
        S5 = 5,
        F3 = 3
    }

    /// <summary>
    /// Stream and function numbers of S6F3.
    /// </summary>
    public enum S6F3
    {
        S6 = 6,
        F3 = 3
    }
}
