/*
 * Cell contents whose values are character codes, so casting a piece to char yields '-', 'x' or
 * 'o'.
 */
namespace XO
{
    public enum Piece
    {
        Empty = '-',
        X = 'x',
        O = 'o'
    }
}
