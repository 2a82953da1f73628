// Stand-in for the Percent SDK's Config: the publisher's game id (none assigned here: 0).
namespace Percent
{
    public static class Config
    {
        public const int GAME_ID = 0;
    }
}
