using Otus.Modulo.PontoDeVendas.Views.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item de interação com textbox editavél para cpf
    /// </summary>
    public class ItemInteracaoCpf : ItemInteracaoBase<ItemInteracaoCpf, Cpf>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoCpf()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição do item</param>
        /// <param name="valor">valor do cpf</param>
        public ItemInteracaoCpf(string descricao, Cpf valor) : base(descricao, valor ?? new Cpf())
        {
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // Clears in place; the constructor substitutes a new Cpf for null.
            Valor.Limpar();
        }
    }
}
