// Stand-in for Nancy.Hosting.Self's HostConfiguration and UrlReservations (the package is served
// by no registry). URL reservations are a Windows system setting; the stand-in only holds the
// choice, since HttpListener needs none to listen here.
namespace Nancy.Hosting.Self
{
    public class HostConfiguration
    {
        public UrlReservations UrlReservations { get; set; } = new UrlReservations();
    }

    public class UrlReservations
    {
        public bool CreateAutomatically { get; set; }
    }
}
