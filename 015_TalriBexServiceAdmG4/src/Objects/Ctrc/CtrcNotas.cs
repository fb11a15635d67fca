/*
 * Plain data holder with settable properties that pairs a Ctrc, identified by supplier, model,
 * series and sub-series, with one Nf row and its Sequencia; nothing here checks the values.
 */
using System;

namespace TalriBex.ServiceAdmG4.Objects.Ctrc
{
    public class CtrcNotas
    {
        public string Ctrc { get; set; }
        public int Fornecedor { get; set; }
        public string Modelo_Ctrc { get; set; }
        public string Serie_Ctrc { get; set; }
        public string SubSerie_Ctrc { get; set; }
        public DateTime Emissao_Ctrc { get; set; }
        public DateTime Emissao_Nf { get; set; }
        public string Nota_Nf { get; set; }
        public string Modelo_Nf { get; set; }
        public string Serie_Nf { get; set; }
        public string Subserie_Nf { get; set; }
        /// <summary>
        /// Kept as a string, unlike the double totals on Ctrcs, so any numeric use needs a parse
        /// first.
        /// </summary>
        public string Total_Nf { get; set; }
        public int Sequencia { get; set; }
        public int Controle_Ctrc { get; set; }
    }
}
