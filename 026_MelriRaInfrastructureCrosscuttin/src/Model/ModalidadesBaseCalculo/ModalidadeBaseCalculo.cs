using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo
{
    /// <summary>
    /// How the ICMS base is determined (modBC of the NF-e).
    /// </summary>
    public abstract class ModalidadeBaseCalculo : CodigoDescricao
    {
        protected ModalidadeBaseCalculo()
        {
        }

        protected ModalidadeBaseCalculo(int codigo, string descricao) : base(codigo, descricao)
        {
        }
    }
}
