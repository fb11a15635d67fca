// Stand-in for FontAwesome.WPF.FontAwesomeIcon (not served): the icons that the code names.
namespace FontAwesome.WPF
{
    public enum FontAwesomeIcon
    {
        None,
        ArrowUp,
        ArrowDown
    }
}
