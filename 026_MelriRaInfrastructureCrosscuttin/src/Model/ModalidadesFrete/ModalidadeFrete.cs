using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete
{
    /// <summary>
    /// Who contracts and pays the freight of a document (modFrete of the NF-e), with the freight
    /// value.
    /// </summary>
    public abstract class ModalidadeFrete : CodigoDescricao
    {
        protected ModalidadeFrete()
        {
        }

        protected ModalidadeFrete(int codigo, string descricao) : base(codigo, descricao)
        {
        }

        /// <summary>
        /// The freight value.
        /// </summary>
        public decimal Valor { get; protected set; }

        /// <summary>
        /// The freight indicator the tax books (SPED, EFD-Contribuições) write, of the same code.
        /// </summary>
        public Enum.ModalidadeFrete ModalidadeEscrituracaoFiscal => (Enum.ModalidadeFrete)Codigo;

        /// <summary>
        /// This modality with the freight value.
        /// </summary>
        public ModalidadeFrete ComValor(decimal valor)
        {
            Valor = valor;
            return this;
        }
    }
}
