// Stand-in for Microsoft.Practices.ServiceLocation.ServiceLocator (Common Service Locator 1.3): the
// current locator, kept by the served CommonServiceLocator 2.
namespace Microsoft.Practices.ServiceLocation
{
    public static class ServiceLocator
    {
        public static CommonServiceLocator.IServiceLocator Current
        {
            get { return CommonServiceLocator.ServiceLocator.Current; }
        }

        public static void SetLocatorProvider(CommonServiceLocator.ServiceLocatorProvider newProvider)
        {
            CommonServiceLocator.ServiceLocator.SetLocatorProvider(newProvider);
        }
    }
}
