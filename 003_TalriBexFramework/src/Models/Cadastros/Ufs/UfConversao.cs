/*
 * Holds a serializable state record, with its abbreviation and IBGE code set together by SetarUf.
 */
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros.Ufs
{
    [DataContract(Name = "estado")]
    public class UfConversao
    {
        [DataMember(Name = "sigla", Order = 1)]
        public string Sigla { get; private set; }

        [DataMember(Name = "codigoibge", Order = 2)]
        public int CodigoIbge { get; private set; }

        public void SetarUf(string sigla, int codigoIbge)
        {
            Sigla = sigla;
            CodigoIbge = codigoIbge;
        }
    }
}
