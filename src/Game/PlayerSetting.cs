/*
 * Declares an empty sealed PlayerSetting class with only a public constructor.
 */
namespace Game
{
    public sealed class PlayerSetting
    {
        public PlayerSetting()
        {
        }

    }
}
