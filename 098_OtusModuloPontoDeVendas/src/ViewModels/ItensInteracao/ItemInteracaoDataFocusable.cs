using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item de interação com data e setando o focus
    /// </summary>
    public class ItemInteracaoDataFocusable : ItemInteracaoBase<ItemInteracaoDataFocusable, DateTime>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoDataFocusable()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição do item</param>
        /// <param name="valor">valor do item</param>
        public ItemInteracaoDataFocusable(string descricao, DateTime valor) : base(descricao, valor)
        {
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // Same reset rule as the non-focusable date field: today's date with no time part.
            Valor = DateTime.Today;
        }
    }
}
