public static class ServerConstants
{
    /// <summary>The server's answer to a call.</summary>
    public enum ResponceStatusCodes
    {
        Success,
        NotEnoughEnergy,
        ConnectionError,
    }
}
