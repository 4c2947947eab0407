namespace WelbeVel.DAL.BRIVIFEN.Common
{
    /// <summary>
    /// Service ids named by number; the value is the ServiceId of the frame.
    /// </summary>
    public enum TcpSocketServiceIDEnum
    {
        TCP3205 = 3205,
        TCP3344 = 3344,
        TCP3379 = 3379,
        TCP5408 = 5408
    }
}
