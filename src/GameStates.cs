public enum GameStates
{
    NOTPLAYING,
    INGAME
}
