using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento
{
    /// <summary>
    /// Whether an item's total is rounded or truncated (A or T, as the fiscal printer and the SPED
    /// write it).
    /// </summary>
    public abstract class IndicadorArredondamentoTruncamento : CodigoDescricao
    {
        protected IndicadorArredondamentoTruncamento()
        {
        }

        protected IndicadorArredondamentoTruncamento(int codigo, string descricao, string indicador) : base(codigo, descricao)
        {
            Indicador = indicador;
        }

        public string Indicador { get; protected set; }
    }
}
