/*
 * A side in the game that chooses its next move from the given board.
 */
namespace XO
{
    public interface IPlayer
    {
        bool IsHuman { get; }
        Move MakeMove(Board board);
    }
}
