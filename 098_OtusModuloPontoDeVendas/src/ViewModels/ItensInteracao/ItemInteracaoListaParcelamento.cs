/*
 * Holds a list of parcelas and the amount they should add up to. Diferenca is that target minus
 * the sum of the parcela values. It is raised again whenever a parcela subscribed in the
 * constructor reports a property change. Dispose detaches those handlers.
 */
using System.ComponentModel;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    public class ItemInteracaoListaParcelamento : ItemInteracaoBase<ItemInteracaoListaParcelamento, Lista<Parcela>>
    {
        public ItemInteracaoListaParcelamento()
        {
        }

        public ItemInteracaoListaParcelamento(string descricao, Lista<Parcela> valor, decimal valorParcelamento)
            : base(descricao, valor)
        {
            ValorParcelamento = valorParcelamento;

            // Subscribes only to the parcelas already in Valor.Itens when the constructor runs.
            foreach (var parcela in Valor.Itens)
            {
                parcela.PropertyChanged += ParcelaOnPropertyChanged;
            }
        }

        /// <summary>
        /// Any property change on a parcela tells bindings to read Diferenca again.
        /// </summary>
        private void ParcelaOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs) =>
            RaisePropertyChanged(() => Diferenca);

        /// <summary>
        /// For example, a target of 100 with parcelas of 30 and 50 gives 20. It becomes negative
        /// when the parcelas exceed the target.
        /// </summary>
        public decimal Diferenca => ValorParcelamento - Valor.Itens.Sum(x => x.Valor);

        public decimal ValorParcelamento
        {
            get { return GetProperty(() => ValorParcelamento); }
            set { SetProperty(() => ValorParcelamento, value); }
        }

        public ItemInteracaoListaParcelamento ComValorParcelamento(decimal valorParcelamento)
        {
            ValorParcelamento = valorParcelamento;
            return this;
        }

        public override ItemInteracaoListaParcelamento Build()
        {
            return new ItemInteracaoListaParcelamento(Descricao, Valor, ValorParcelamento);
        }

        /// <summary>
        /// Detaches the handlers from the parcelas currently in Valor.Itens, so those parcelas no
        /// longer hold references to this item.
        /// </summary>
        public override void Dispose()
        {
            foreach (var parcela in Valor.Itens) parcela.PropertyChanged -= ParcelaOnPropertyChanged;
        }

        public override void Limpar() => Valor.Limpar();
    }
}
