// Stand-in for the string-protection runtime that the program reads its protected strings from.
// That runtime and its encrypted strings are not part of this project and are not available, so no
// protected string is decoded here and there is no table of ids: Get returns a placeholder
// address built from the id, "pack://application:,,,/Protected/<id>". The only placeholder
// shipped is a blank 16x16 tray icon, stubs/Protected/15318; every other id names nothing, so
// the tray tooltip shows the address, images stay blank and no built-in sound is found. Each id
// gives its own address, so the routed event names built from them stay unique.
namespace Cute_Timer
{
    public static class ProtectedStrings
    {
        public static string Get(int id)
        {
            return "pack://application:,,,/Protected/" + id;
        }
    }
}
