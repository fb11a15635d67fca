using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item de interação de quantidade
    /// </summary>
    public class ItemInteracaoDecimal : ItemInteracaoBase<ItemInteracaoDecimal, decimal>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoDecimal()
        {
        }
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição do item</param>
        /// <param name="valor">valor da quantidade</param>
        public ItemInteracaoDecimal(string descricao, decimal valor) : base(descricao, valor)
        {
        }
        /// <inheritdoc />
        public override void Limpar()
        {
            // Clearing sets the value to zero.
            Valor = decimal.Zero;
        }
    }
}
