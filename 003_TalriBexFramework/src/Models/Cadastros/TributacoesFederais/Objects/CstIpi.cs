/*
 * Defines the fixed table of IPI situation codes, each paired with an Entrada or Saida type, and
 * exposes named shortcuts to specific entries. Codes 00 to 05 and 49 are Entrada; codes 50 to 55
 * and 99 are Saida.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public class CstIpi
    {
        public CstIpi(int codigoCst, TipoCstIpi tipoCst)
        {
            CodigoCst = codigoCst;
            TipoCst = tipoCst;
        }

        public int CodigoCst { get; }

        public TipoCstIpi TipoCst { get; }

        /// <summary>
        /// The list is rebuilt on every read, so each access creates new CstIpi objects. Compare
        /// entries by CodigoCst, not by reference.
        /// </summary>
        public static IEnumerable<CstIpi> Csts => new List<CstIpi>
        {
            new CstIpi(00, TipoCstIpi.Entrada),
            new CstIpi(01, TipoCstIpi.Entrada),
            new CstIpi(02, TipoCstIpi.Entrada),
            new CstIpi(03, TipoCstIpi.Entrada),
            new CstIpi(04, TipoCstIpi.Entrada),
            new CstIpi(05, TipoCstIpi.Entrada),
            new CstIpi(49, TipoCstIpi.Entrada),

            new CstIpi(50, TipoCstIpi.Saida),
            new CstIpi(51, TipoCstIpi.Saida),
            new CstIpi(52, TipoCstIpi.Saida),
            new CstIpi(53, TipoCstIpi.Saida),
            new CstIpi(54, TipoCstIpi.Saida),
            new CstIpi(55, TipoCstIpi.Saida),
            new CstIpi(99, TipoCstIpi.Saida)
        };

        /// <summary>
        /// Each shortcut scans a fresh Csts for one code, so 00 matches the integer 0. Every code
        /// asked for here is in the list, so none of these returns null.
        /// </summary>
        public static CstIpi IpiEntradaTributada => Csts.FirstOrDefault(c => c.CodigoCst == 00);
        public static CstIpi IpiEntradaIsenta => Csts.FirstOrDefault(c => c.CodigoCst == 02);
        public static CstIpi IpiEntradaNaoTributada => Csts.FirstOrDefault(c => c.CodigoCst == 03);
        public static CstIpi IpiEntradaOutra => Csts.FirstOrDefault(c => c.CodigoCst == 49);
        public static CstIpi IpiSaidaTributada => Csts.FirstOrDefault(c => c.CodigoCst == 50);
        public static CstIpi IpiSaidaIsenta => Csts.FirstOrDefault(c => c.CodigoCst == 52);
        public static CstIpi IpiSaidaNaoTributada => Csts.FirstOrDefault(c => c.CodigoCst == 53);
        public static CstIpi IpiSaidaOutra => Csts.FirstOrDefault(c => c.CodigoCst == 99);
    }
}
