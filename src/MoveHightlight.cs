/*
 * Integer codes for how strongly a move is highlighted, rising from a normal move to pre-selected
 * to selected.
 */
namespace XO
{
    public static class MoveHightlight
    {
        public const int NormalMove = 1;
        public const int PreSelectedMove = 2;
        public const int SelectedMove = 3;
    }
}
