using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento
{
    /// <summary>
    /// The unit a medicine is counted in for the controlled-drug reports (SNGPC).
    /// </summary>
    public abstract class UnidadeMedidaMedicamento : CodigoDescricao
    {
        protected UnidadeMedidaMedicamento()
        {
        }

        protected UnidadeMedidaMedicamento(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
