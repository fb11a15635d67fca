using Otus.Modulo.PontoDeVendas.Views.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item de interação com textbox editavél e focusable
    /// </summary>
    public class ItemInteracaoCnpjFocusable : ItemInteracaoBase<ItemInteracaoCnpjFocusable, Cnpj>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoCnpjFocusable()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição do item</param>
        /// <param name="valor">valor do cnpj</param>
        public ItemInteracaoCnpjFocusable(string descricao, Cnpj valor) : base(descricao, valor ?? new Cnpj())
        {
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // Clears the existing Cnpj in place; the constructor swaps a null value for a new
            // Cnpj, so Valor is not null when built through it.
            Valor.Limpar();
        }
    }
}
