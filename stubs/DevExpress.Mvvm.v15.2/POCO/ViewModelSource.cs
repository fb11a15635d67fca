// Stand-in for DevExpress.Mvvm.POCO (DevExpress MVVM 15.2). Eleven of the suite's files import this namespace
// but none creates a POCO view model or calls a POCO extension, so the class only holds the namespace and has
// no members.
namespace DevExpress.Mvvm.POCO
{
    public static class ViewModelSource
    {
    }
}
