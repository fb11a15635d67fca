using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal
{
    /// <summary>
    /// Whether the operation is with a final consumer (indFinal of the NF-e).
    /// </summary>
    public abstract class IndicadorOperacaoConsumidorFinal : CodigoDescricao
    {
        protected IndicadorOperacaoConsumidorFinal()
        {
        }

        protected IndicadorOperacaoConsumidorFinal(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
