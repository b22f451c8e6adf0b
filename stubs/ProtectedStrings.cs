// Stand-in for the string-protection runtime that the original build was processed with. That
// runtime and its encrypted strings are not part of this project and are not available, so no
// protected string is decoded here: Get returns the id itself as text. Tray icon, image names,
// sound file paths and the routed event names that ask for them get that text instead.
namespace Cute_Timer
{
    public static class ProtectedStrings
    {
        public static string Get(int id)
        {
            return id.ToString();
        }
    }
}
