namespace Cute_Timer.Code.Styles
{
    /// <summary>
    /// Held by App.iniStyle; nothing reads it, so it carries no members.
    /// </summary>
    public class IniStyle
    {
    }
}
