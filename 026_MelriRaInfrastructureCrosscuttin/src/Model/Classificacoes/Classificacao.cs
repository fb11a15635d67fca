using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// The tax classification of a person, which decides the state taxation applied to them.
    /// </summary>
    public abstract class Classificacao : CodigoDescricao
    {
        protected Classificacao()
        {
        }

        protected Classificacao(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
