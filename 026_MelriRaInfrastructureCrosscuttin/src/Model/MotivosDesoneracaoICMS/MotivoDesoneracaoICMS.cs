using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// The reason ICMS is relieved (motDesICMS of the NF-e); code 0 is no relief.
    /// </summary>
    public abstract class MotivoDesoneracaoICMS : CodigoDescricao
    {
        protected MotivoDesoneracaoICMS()
        {
        }

        protected MotivoDesoneracaoICMS(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
