/// <summary>
/// Names of the analytics events the mini-games report; a name ending in '_' is a prefix that the caller completes.
/// </summary>
public static class AppMetricaEvents
{
    public const string TUTORIAL = "Tutorial_";
    public const string PLAY_CLICKED = "Play_clicked_";
    public const string GAME = "Game_";
    public const string TIMER = "Timer_";
    public const string BOMB_RESTART = "Bomb_restart";
    public const string BOMB_LEADERBOARD = "Bomb_leaderboard_";
    public const string BOMB_FB_SHARE = "Bomb_fb_share";
    public const string BOMB_PERFECT_WIRE = "Bomb_perfect_wire_";
    public const string BOMB_WRONG_WIRE = "Bomb_wrong_wire_";
    public const string BOMB_WIN = "Bomb_win";
    public const string BOMB_LOSE = "Bomb_lose_";
    public const string SNAPCHAT_SEND_ATTACHMENT = "Snapchat_SendAttachment";
}
