/*
 * A player of the game, known only by a name.
 */
namespace TruthOrDate
{
    public class Player
    {
        public string Name;

        public Player(string name)
        {
            Name = name;
        }
    }
}
