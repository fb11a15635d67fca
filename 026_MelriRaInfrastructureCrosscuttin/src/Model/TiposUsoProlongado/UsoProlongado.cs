using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado
{
    /// <summary>
    /// Whether a medicine is of prolonged use (SNGPC).
    /// </summary>
    public abstract class UsoProlongado : CodigoDescricao
    {
        protected UsoProlongado()
        {
        }

        protected UsoProlongado(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
