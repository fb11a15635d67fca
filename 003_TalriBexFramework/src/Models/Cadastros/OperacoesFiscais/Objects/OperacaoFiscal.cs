/*
 * Fiscal operation model with its CFOP and whether it counts toward the invoice total, plus a
 * static table mapping some origin CFOP codes to one destination code each.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.OperacoesFiscais.Objects
{
    /// <summary>
    /// Origin/destination pair, used here to build the mapping table.
    /// </summary>
    public class Cfop
    {
        public Cfop(int codigoOrigem, int codigoDestino)
        {
            CodigoOrigem = codigoOrigem;
            CodigoDestino = codigoDestino;
        }
        public int CodigoOrigem { get; }
        public int CodigoDestino { get; }
    }

    public class OperacaoFiscalNull : OperacaoFiscal
    {
        public OperacaoFiscalNull() : base(null, 0, false) { }
    }

    public class OperacaoFiscal : Model
    {
        public OperacaoFiscal(string id, int cfop, bool compoeTotalNota) : base(id)
        {
            Cfop = cfop;
            CompoeTotalNota = compoeTotalNota;
        }
        /// <summary>
        /// Kept as text, while the Cfop property is an integer.
        /// </summary>
        public const string CfopSaidaPadrao = "5102";

        /// <summary>
        /// Built once and indexed by origin code. Each origin appears once, so a lookup yields at
        /// most one pair.
        /// </summary>
        private static readonly System.Linq.ILookup<int, Cfop> RelacaoCfops = new System.Collections.Generic.List<Cfop>
        {
            new Cfop(1405, 1403),
            new Cfop(2404, 2403),
            new Cfop(6333, 6933),

            new Cfop(2833, 2102),
            new Cfop(2107, 2102),

            new Cfop(1929, 1949),
            new Cfop(1103, 1102),
            new Cfop(2655, 2403),
            new Cfop(1123, 1122),
            new Cfop(2402, 2401),

            new Cfop(1656, 1403)

        }.ToLookup(c => c.CodigoOrigem);
        

        public static int ObterCfopRelacao(int cfop)
        {
            // An ILookup gives an empty sequence for an unknown key, so codes outside the table
            // return 0. For example, 2107 gives 2102 and 5102 gives 0.
            return RelacaoCfops[cfop].FirstOrDefault()?.CodigoDestino ?? 0;
        }

        public int Cfop { get; }
        public bool CompoeTotalNota { get; }
    }
}
