/// <summary>
/// Keeps the best score of each song.
/// </summary>
public interface IHighscoreKeeper
{
    int GetHighscore(string itemName);
    bool CheckForHighscore(string itemName, int score);
}
