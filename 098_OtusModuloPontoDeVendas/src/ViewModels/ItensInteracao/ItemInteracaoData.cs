using System;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item de interação com data
    /// </summary>
    public class ItemInteracaoData : ItemInteracaoBase<ItemInteracaoData, DateTime>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoData()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição do item</param>
        /// <param name="valor">valor da data</param>
        public ItemInteracaoData(string descricao, DateTime valor) : base(descricao, valor)
        {
        }

        /// <inheritdoc />
        public override void Limpar()
        {
            // Clearing resets to today's date at midnight rather than DateTime.MinValue.
            Valor = DateTime.Today;
        }
    }
}
