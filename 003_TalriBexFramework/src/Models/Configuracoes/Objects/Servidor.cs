/*
 * Groups the server-side configuration into its NFe and resale sections. The constructor creates
 * both, so a Servidor built with new starts with neither section null, and the private setters
 * keep outside code from replacing them.
 */
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Configuracoes.Objects
{
    [DataContract(Name = "servidor")]
    public class Servidor
    {
        [DataMember(Name = "notafiscaleletronicaconfig", Order = 1)]
        public Nfe Nfe { get; private set; }

        [DataMember(Name = "revendaconfig", Order = 2)]
        public Revenda Revenda { get; private set; }

        public Servidor()
        {
            Nfe = new Nfe();
            Revenda = new Revenda();
        }
    }
}
