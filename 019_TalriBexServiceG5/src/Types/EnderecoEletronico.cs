/*
 * Lists the kinds of electronic address a record can hold: an e-mail, a website, several social
 * networks or the catch-all Outro. Each member has a Description label.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum EnderecoEletronico
    {
        [Description("E-mail")]
        Email,
        [Description("Site")]
        Site,
        [Description("Twitter")]
        Twitter,
        [Description("Facebook")]
        Facebook,
        [Description("Orkut")]
        Orkut,
        [Description("LinkedIn")]
        LinkedIn,
        [Description("Google Plus")]
        GooglePlus,
        [Description("Outro")]
        Outro
    }
}
