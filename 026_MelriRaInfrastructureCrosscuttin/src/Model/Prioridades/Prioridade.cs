using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.Prioridades
{
    /// <summary>
    /// The priority of an order or service.
    /// </summary>
    public abstract class Prioridade : CodigoDescricao
    {
        protected Prioridade()
        {
        }

        protected Prioridade(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
