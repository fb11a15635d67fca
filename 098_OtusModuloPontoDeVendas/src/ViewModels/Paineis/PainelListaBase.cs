/*
 * Base view model for panels built around a headed list, ListaCabecalho, whose selected item's
 * text becomes the panel title.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public abstract class PainelListaBase<TClass, TItem> : PainelBase<TClass>, IPainelLista<TItem>
        where TClass : class, new()
    {
        /// <summary>
        /// Leaves Lista and EnterCommand null; the title hook is set up only by the other
        /// constructor.
        /// </summary>
        protected PainelListaBase()
        {
        }
        protected PainelListaBase(Seletor<IPainel> seletor):base(seletor)
        {
            Lista = new ListaCabecalho<TItem> { RolagemRecursiva = false };
            // Subscribed here and removed in Dispose.
            Lista.AlterouItemSelecionadoEvent += ListaOnAlterouItemSelecionadoEvent;
            EnterCommand = new DelegateCommand(EnterMethod, PodeEnterCommand);
        }

        protected virtual void ListaOnAlterouItemSelecionadoEvent(object sender, TItem item)
        {
            // A null selection leaves the current title as it is.
            if(HelperObject.IsNull(item))
                return;

            PainelTitulo.AlterarTitulo(item.ToString());
        }

        public virtual void EnterMethod()
        {
        }

        public ListaCabecalho<TItem> Lista { get; protected set; }
        public ICommand EnterCommand { get; protected set; }
        /// <summary>
        /// Leaving the panel clears the title set from the selection.
        /// </summary>
        public override void UnLoad()
        {
            PainelTitulo.LimparTitulo();
        }

        protected override void Limpar()
        {
            // The title is cleared before the base cleanup runs.
            PainelTitulo.LimparTitulo();
            base.Limpar();
        }

        public override void Dispose()
        {
            // The handler is detached first, so nothing the list raises while it is cleared and
            // disposed reaches this panel.
            Lista.AlterouItemSelecionadoEvent -= ListaOnAlterouItemSelecionadoEvent;
            Lista.Limpar();
            Lista.Dispose();
        }

        public virtual bool PodeEnterCommand()
        {
            return true;
        }
    }
}
