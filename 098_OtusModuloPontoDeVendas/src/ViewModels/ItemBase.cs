/*
 * A bindable base for stock items that carry a quantity, plus a factory that picks the concrete
 * item subclass for a given IItemEstoque. A change to Quantidade fires AlterouQuantidadeEvent,
 * which is also exposed as an observable. UsarQuantidadeInformadaCommand raises
 * UsarQuantidadeInformadaEvent for listeners. The factory must receive ComItem before Criar.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Reactive.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public abstract class ItemBase : BindableBase, IDisposable
    {
        public decimal Quantidade
        {
            get => GetProperty(() => Quantidade);
            // The callback runs through SetProperty, so listeners are told about the new value
            // only when the quantity actually changes.
            set => SetProperty(() => Quantidade, value, () => OnAlterouQuantidadeEvent(Quantidade));
        }

        protected ItemBase()
        {
            UsarQuantidadeInformadaCommand = new DelegateCommand(OnUsarQuantidadeInformadaEvent);
        }

        public abstract IItemEstoque Obter();

        /// <summary>
        /// Each subscription attaches its own handler and removes it on unsubscribe. The emitted
        /// value is read from Quantidade at emit time rather than taken from the event argument.
        /// </summary>
        public IObservable<decimal> WhenAlterouQuantidade => Observable.FromEventPattern<EventHandler<decimal>, decimal>(handler => AlterouQuantidadeEvent += handler, handler => AlterouQuantidadeEvent -= handler).Select(x => Quantidade);

        public event EventHandler<decimal> AlterouQuantidadeEvent;
        protected virtual void OnAlterouQuantidadeEvent(decimal e)
        {
            AlterouQuantidadeEvent?.Invoke(this, e);
        }

        public event EventHandler UsarQuantidadeInformadaEvent;

        protected virtual void OnUsarQuantidadeInformadaEvent()
        {
            // Raised with null event args; subscribers should not rely on them.
            UsarQuantidadeInformadaEvent?.Invoke(this, null);
        }

        public System.Windows.Input.ICommand UsarQuantidadeInformadaCommand { get; set; }

        /// <summary>
        /// Empty so subclasses can override it to release their own resources.
        /// </summary>
        public virtual void Dispose()
        {
        }
    }

    public class ItemBaseFactory
    {
        /// <summary>
        /// Persists between Criar calls, so one factory instance keeps building from the last item
        /// given.
        /// </summary>
        private IItemEstoque _itemEstoque;

        public ItemBaseFactory ComItem(IItemEstoque itemEstoque)
        {
            _itemEstoque = itemEstoque;
            return this;
        }

        public ItemBase Criar()
        {
            ItemBase itemBase = null;
            _itemEstoque.ToDo<ItemEstoqueGradeSerial>(x => itemBase = new ItemGradeLista(x));
            _itemEstoque.ToDo<ItemEstoqueGrade>(x => itemBase = new ItemGrade(x));
            _itemEstoque.ToDo<ItemEstoqueSerial>(x => itemBase = new ItemSerial(x));
            _itemEstoque.ToDo<ItemEstoqueLote>(x => itemBase = new ItemLote(x));
            // Both lote-grade and lote-serial stock map to the same ItemLoteLista type.
            _itemEstoque.ToDo<ItemEstoqueLoteGrade>(x => itemBase = new ItemLoteLista(x));
            _itemEstoque.ToDo<ItemEstoqueLoteSerial>(x => itemBase = new ItemLoteLista(x));
            return itemBase;
        }
    }
}
