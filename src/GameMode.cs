/*
 * Lists the difficulty choices; MainMenuPanel's buttons set LevelLogic.instance.gameMode to one of
 * them.
 */
namespace Game
{
    public enum GameMode
    {
        EASY,
        NORMAL,
        HARD
    }
}
