// The state of the connection to the game's server.
public enum ConnectStatus
{
    /// <summary>
    /// First member, so it is the enum's default value.
    /// </summary>
    enConnectStatus_DisConnected,
    enConnectStatus_Connecting,
    enConnectStatus_Connected,
}
