// Stand-in for Nancy's Url (the Nancy package is served by no registry): the parts of a request's
// address.
namespace Nancy
{
    public class Url
    {
        public string Scheme { get; set; }
        public string HostName { get; set; }
        public int? Port { get; set; }
        public string BasePath { get; set; } = string.Empty;
        public string Path { get; set; } = "/";
        public string Query { get; set; } = string.Empty;

        public override string ToString()
        {
            return $"{Scheme}://{HostName}{(Port.HasValue ? ":" + Port : string.Empty)}{BasePath}{Path}{Query}";
        }
    }
}
