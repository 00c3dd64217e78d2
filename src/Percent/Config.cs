namespace Percent
{
    public static class Config
    {
        // The game's id at the publisher's server.
        public static int GAME_ID;
    }
}
