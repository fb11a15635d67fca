using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{    
    /// <summary>
    /// Representa um item de interação com data e hora e setando o focus
    /// </summary>
    public class ItemInteracaoDataHoraFocusable : ItemInteracaoBase<ItemInteracaoDataHoraFocusable, DateTime>
        {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoDataHoraFocusable()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição da data e hora</param>
        /// <param name="valor">valor da data e hora</param>
        public ItemInteracaoDataHoraFocusable(string descricao, DateTime valor) : base(descricao, valor)
        {
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // Resets to midnight today, losing any time part.
            Valor = DateTime.Today;
        }
    }
}
