// Stand-in for SimpleInjector.Integration.Wcf.SimpleInjectorServiceHostFactory (not served): the WCF
// host factory that the code's own factories derive from, overriding CreateServiceHost to return a
// SimpleInjectorServiceHost over their container.
using System.ServiceModel.Activation;

namespace SimpleInjector.Integration.Wcf
{
    public class SimpleInjectorServiceHostFactory : ServiceHostFactory
    {
    }
}
