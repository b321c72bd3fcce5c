// The state of the connection to the game's server.
public enum my
{
    enConnectStatus_DisConnected,
    enConnectStatus_Connecting,
    enConnectStatus_Connected,
}
