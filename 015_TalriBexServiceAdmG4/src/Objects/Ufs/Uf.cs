/*
 * Immutable state record of a sigla and an IBGE code, with a static lookup table of all 28 entries
 * keyed by sigla.
 */
using System.Collections.Generic;
using System.Linq;

namespace TalriBex.ServiceAdmG4.Objects.Ufs
{
    public class Uf
    {
        public Uf(string sigla, int codigoIbge)
        {
            Sigla = sigla;
            CodigoIbge = codigoIbge;
        }

        public string Sigla { get; }

        /// <summary>
        /// Código Ibge da UF
        /// </summary>
        public int CodigoIbge { get; }

        /// <summary>
        /// Built once at type initialization by ToDictionary on Sigla, so a repeated sigla would
        /// make the type fail to load. Lookups use the default case-sensitive comparer, so "sp"
        /// misses "SP", and the indexer throws KeyNotFoundException for an unknown key.
        /// </summary>
        public static IDictionary<string, Uf> Lista = new List<Uf>
        {
            new Uf("RO", 11),
            new Uf("AC", 12),
            new Uf("AM", 13),
            new Uf("RR", 14),
            new Uf("PA", 15),
            new Uf("AP", 16),
            new Uf("TO", 17),
            new Uf("MA", 21),
            new Uf("PI", 22),
            new Uf("CE", 23),
            new Uf("RN", 24),
            new Uf("PB", 25),
            new Uf("PE", 26),
            new Uf("AL", 27),
            new Uf("SE", 28),
            new Uf("BA", 29),
            new Uf("MG", 31),
            new Uf("ES", 32),
            new Uf("RJ", 33),
            new Uf("SP", 35),
            new Uf("PR", 41),
            new Uf("SC", 42),
            new Uf("RS", 43),
            new Uf("MS", 50),
            new Uf("MT", 51),
            new Uf("GO", 52),
            new Uf("DF", 53),
            new Uf("EX", 99),
        }.ToDictionary(u => u.Sigla);
    }
}
