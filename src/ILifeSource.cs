/// <summary>
/// Something that can be given extra lives.
/// </summary>
public interface ILifeSource
{
    void GiveExtraLives(int extraLives);
}
