/*
 * Base view model for panels that gather input through a list of interaction fields, Campos, and
 * act on F2 or Enter.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    // ReSharper disable once ClassNeverInstantiated.Global
    public abstract class PainelInteracao<TPainel> : PainelBase<TPainel>, ITitulo where TPainel : class, new()
    {
        protected PainelInteracao()
        {
        }

        /// <summary>
        /// Only this constructor creates the commands; the parameterless one leaves F2Command and
        /// EnterCommand null.
        /// </summary>
        protected PainelInteracao(Seletor<IPainel> seletor) : base(seletor)
        {
            F2Command = new DelegateCommand(F2Method, CanF2Method);
            EnterCommand = new DelegateCommand(EnterMethod, CanEnterMethod);
        }

        /// <summary>
        /// Subclasses perform the panel's main action here; CanF2Method enables it by default.
        /// </summary>
        protected abstract void F2Method();

        protected virtual bool CanF2Method()
        {
            return true;
        }

        public abstract string Titulo { get; }

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        public  virtual void EnterMethod()
        {
        }
        

        public virtual string DescricaoDoBotao { get; }= "Concluir";

        // ReSharper disable once VirtualMemberNeverOverridden.Global
        public virtual bool CanEnterMethod()
        {
            // Enter stays disabled unless a subclass overrides this.
            return false;
        }

        #region Propriedades

        /// <summary>
        /// Created at construction by either constructor.
        /// </summary>
        public FastObservableCollection<IItemInteracao> Campos { get; protected set; } =
            new FastObservableCollection<IItemInteracao>();
        public ICommand F2Command { get; protected set; }
        public ICommand EnterCommand { get; protected set; }
        #endregion
    }
}
