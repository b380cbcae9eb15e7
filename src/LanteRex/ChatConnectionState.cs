namespace LanteRex
{
    public enum ChatConnectionState
    {
        /// <summary>
        /// Being first, Disconnected is the zero value, so an unset state reads as Disconnected.
        /// </summary>
        Disconnected,
        Connecting,
        Reconnecting,
        Connected
    }
}
