using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas
{
    /// <summary>
    /// The pharmacotechnical unit of a medicine (SNGPC).
    /// </summary>
    public abstract class UnidadeFarmacotecnica : CodigoDescricao
    {
        protected UnidadeFarmacotecnica()
        {
        }

        protected UnidadeFarmacotecnica(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
