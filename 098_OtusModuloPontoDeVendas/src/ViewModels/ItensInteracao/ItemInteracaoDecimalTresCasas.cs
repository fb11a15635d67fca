namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Representa um item de interação de quantidade com 3 casas decimais
    /// </summary>
    public class ItemInteracaoDecimalTresCasas : ItemInteracaoBase<ItemInteracaoDecimalTresCasas, decimal>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoDecimalTresCasas()
        {
        }
        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="descricao">descrição do item</param>
        /// <param name="valor">valor da quantidade</param>
        public ItemInteracaoDecimalTresCasas(string descricao, decimal valor) : base(descricao, valor)
        {
        }
        /// <inheritdoc />
        public override void Limpar()
        {
            // Clearing sets the quantity to zero.
            Valor = decimal.Zero;
        }
    }
}
