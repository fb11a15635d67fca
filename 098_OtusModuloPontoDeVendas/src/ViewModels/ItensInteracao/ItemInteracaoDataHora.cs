using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item de interação com data e hora
    /// </summary>
    public class ItemInteracaoDataHora : ItemInteracaoBase<ItemInteracaoDataHora, DateTime>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoDataHora()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição do item</param>
        /// <param name="valor">valor da data e hora</param>
        public ItemInteracaoDataHora(string descricao, DateTime valor) : base(descricao, valor)
        {
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // Clearing drops the time as well, resetting to midnight today.
            Valor = DateTime.Today;
        }
    }
}
