using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST
{
    /// <summary>
    /// How the ICMS base of the tax substitution is determined (modBCST of the NF-e).
    /// </summary>
    public abstract class ModalidadeBaseCalculoST : CodigoDescricao
    {
        protected ModalidadeBaseCalculoST()
        {
        }

        protected ModalidadeBaseCalculoST(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
