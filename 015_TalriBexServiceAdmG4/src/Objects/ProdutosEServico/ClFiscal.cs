/*
 * Holds a fiscal classification's code, origin and tax situation together with its IcmNorma
 * percentage rows, which stay null until assigned.
 */
using System.Collections.Generic;

namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico
{
    public class ClFiscal
    {
        public string Codigo { get; set; }
        public string Origem { get; set; }
        public string Sit_Tributaria { get; set; }
        public IEnumerable<IcmNorma> Percentuais { get; set; }
    }
}
