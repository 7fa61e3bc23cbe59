/// <summary>
/// The three ways to play, chosen on the mode screen; the name is shown as the mode title.
/// </summary>
public enum GameMode
{
    Solo,
    MultiPlayer,
    VsBot
}
