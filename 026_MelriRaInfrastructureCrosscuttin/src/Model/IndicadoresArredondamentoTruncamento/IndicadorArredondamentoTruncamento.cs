using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento
{
    /// <summary>
    /// Whether an item's total is rounded or truncated (IAT), as the fiscal printer and the PAF-ECF
    /// files write it.
    /// </summary>
    public abstract class IndicadorArredondamentoTruncamento : CodigoDescricao
    {
        protected IndicadorArredondamentoTruncamento()
        {
        }

        protected IndicadorArredondamentoTruncamento(int codigo, string descricao, Iat tipo) : base(codigo, descricao)
        {
            Tipo = tipo;
        }

        /// <summary>
        /// The indicator the PAF-ECF files write.
        /// </summary>
        public Iat Tipo { get; protected set; }
    }
}
