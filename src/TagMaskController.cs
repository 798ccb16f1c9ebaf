/// <summary>
/// Names the scene's tags and its layer as enums.
/// </summary>
public class TagMaskController
{
    public enum LstTag { Player, Floor, WorldCanvas }
    public enum LstMask { Shootable }
}
