namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Item de interação contendo um dashboard de uma conta
    /// </summary>
    public class ItemInteracaoConta: ItemInteracaoBase<ItemInteracaoConta, ContaViewModel>
    {
        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoConta()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        public ItemInteracaoConta(string descricao, ContaViewModel valor) : base(descricao, valor)
        {
        }

        /// <inheritdoc />
        public override void Limpar()
        {
        }
    }
}
