/*
 * Wraps an ISS tax-situation code, serialized as cod. It provides shared instances for codes 2, 3,
 * 9 and 12, and a default IRRF waiver amount of 10.0 that is returned on every read.
 */
using System.Runtime.Serialization;

namespace TalriBex.Framework.Models.Cadastros.TributacoesMunicipais.Objects
{
    [DataContract(Name = "cstissqn")]
    public class CstIss
    {
        [DataMember(Name = "cod")]
        public int CodigoCstIss { get; private set; }

        public static decimal ValorDispensaIrrfPadrao { get { return 10.0m; } }

        public static CstIss IssTributadoRetidoNaFonte = new CstIss(2);

        public static CstIss IssSimplesNacionalTributadoRetidoNaFonte = new CstIss(3);

        public static CstIss IssComReducaoOuAliquotaTributadoRetidoNaFonte = new CstIss(9);

        public static CstIss IssIsentoOuImune = new CstIss(12);

        public CstIss(int codigoCstIss)
        {
            CodigoCstIss = codigoCstIss;
        }
    }
}
