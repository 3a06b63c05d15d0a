/*
 * The two sides, numbered 0 and 1, so a side can index a two-element array.
 */
namespace XO
{
    public enum Player
    {
        X = 0,
        O = 1
    }
}
