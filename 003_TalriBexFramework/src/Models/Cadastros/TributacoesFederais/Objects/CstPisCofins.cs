/*
 * Defines the fixed PIS/COFINS CST codes, each tagged Entrada or Saida, and exposes them as a
 * lookup keyed by code. The named static properties pick single codes from that lookup;
 * PisCofinsEntrada and PisCofinsSaida use them as bounds and fallbacks when they validate a CST.
 * Csts is rebuilt on each access, so compare entries by CodigoCst, not by reference.
 */
using TalriBex.Framework.Models.Enums.TributacoesFederais;
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects
{
    public class CstPisCofins
    {
        /// <summary>
        /// Private, so instances exist only as the entries of Csts.
        /// </summary>
        private CstPisCofins(int codigoCst, TipoCstPisCofins tipoCst)
        {
            CodigoCst = codigoCst;
            TipoCst = tipoCst;
        }

        public int CodigoCst { get; }
        public TipoCstPisCofins TipoCst { get; }

        /// <summary>
        /// Expression-bodied, so each read builds a new list and a new lookup. Every code appears
        /// once, so each group holds one entry. Indexing a code that is absent, such as 10, yields
        /// an empty group rather than an exception. The Entrada codes are 50 to 56, 60 to 67, 70 to
        /// 75 and 98; the Saida codes are 1 to 9 and 49.
        /// </summary>
        public static ILookup<int, CstPisCofins> Csts => new List<CstPisCofins>()
        {
            { new CstPisCofins(50, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(51, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(52, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(53, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(54, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(55, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(56, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(60, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(61, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(62, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(63, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(64, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(65, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(66, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(67, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(70, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(71, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(72, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(73, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(74, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(75, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(98, TipoCstPisCofins.Entrada) },
            { new CstPisCofins(1, TipoCstPisCofins.Saida) },
            { new CstPisCofins(2, TipoCstPisCofins.Saida) },
            { new CstPisCofins(3, TipoCstPisCofins.Saida) },
            { new CstPisCofins(4, TipoCstPisCofins.Saida) },
            { new CstPisCofins(5, TipoCstPisCofins.Saida) },
            { new CstPisCofins(6, TipoCstPisCofins.Saida) },
            { new CstPisCofins(7, TipoCstPisCofins.Saida) },
            { new CstPisCofins(8, TipoCstPisCofins.Saida) },
            { new CstPisCofins(9, TipoCstPisCofins.Saida) },
            { new CstPisCofins(49, TipoCstPisCofins.Saida) }
        }.ToLookup(c => c.CodigoCst);

        /// <summary>
        /// Each shortcut returns the entry for a fixed code via FirstOrDefault, e.g. Csts[50] gives
        /// code 50, Entrada. Because Csts is rebuilt, two reads return different objects with equal
        /// values.
        /// </summary>
        public static CstPisCofins PisCofinsEntradaTributado => Csts[50].FirstOrDefault();
        public static CstPisCofins PisCofinsEntradaPresumidoOutro => Csts[67].FirstOrDefault();
        public static CstPisCofins PisCofinsEntradaIsento => Csts[71].FirstOrDefault();
        public static CstPisCofins PisCofinsEntradaSubstituicaoTributaria => Csts[75].FirstOrDefault();
        public static CstPisCofins PisCofinsEntradaOutro => Csts[98].FirstOrDefault();
        public static CstPisCofins PisCofinsSaidaTributado => Csts[1].FirstOrDefault();
        public static CstPisCofins PisCofinsSaidaTributadoPorUnidade => Csts[3].FirstOrDefault();
        public static CstPisCofins PisCofinsSaidaSubstituicaoTributaria => Csts[5].FirstOrDefault();
        public static CstPisCofins PisCofinsSaidaIsenta => Csts[7].FirstOrDefault();
        public static CstPisCofins PisCofinsSaidaOutro => Csts[49].FirstOrDefault();
    }
}
