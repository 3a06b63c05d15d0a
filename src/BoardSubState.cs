/*
 * String labels for a board's sub-state: whose turn it is, which side won, a draw, or which side
 * cancelled the game.
 */
namespace XO
{
    public static class BoardSubState
    {
        public const string Unknown = "";
        public const string XTurn = "x turn";
        public const string OTurn = "o turn";
        public const string XWon = "x won";
        public const string OWon = "o won";
        public const string Draw = "draw";
        public const string XCancelled = "cancelled by x";
        public const string OCancelled = "cancelled by o";
    }
}
