/*
 * Base for right-side panels, supplying the selector, a close command and a small fluent builder.
 * Criar makes a bare instance through the parameterless constructor, and ComSeletor stores the
 * selector on that instance. Build then uses the stored selector to construct the real panel
 * through the constructor that takes it.
 */
using System;
using System.ComponentModel;
using System.Reactive.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public abstract class PainelBase<TClass> : UpdateViewBindableBase, IPainelDireito where TClass : class, new()
    {
        protected PainelBase()
        {
        }

        protected PainelBase(Seletor<IPainel> seletor)
        {
            Seletor = seletor;

            // Closing calls Seletor.Fechar and is enabled only while Seletor.PodeVoltar allows it.
            FecharCommand = new DelegateCommand(
                () => { Seletor.Fechar(); },
                () => Seletor.PodeVoltar());
        }

        public Seletor<IPainel> Seletor { get; protected set; }

        protected IPainelTitulo PainelTitulo
        {
            get { return Seletor.Get<IPainelTitulo>(); }
        }

        protected IPainelMensagem PainelMensagem
        {
            get { return Seletor.Get<IPainelMensagem>(); }
        }

        public ICommand FecharCommand { get; protected set; }

        public virtual void FecharMethod()
        {
            Limpar();
        }

        protected virtual void Limpar()
        {
        }

        public abstract void Load();
        public abstract void UnLoad();
        public abstract bool PodeVoltar();

        public static TClass Criar()
        {
            return new TClass();
        }

        public TClass ComSeletor(Seletor<IPainel> seletor)
        {
            Seletor = seletor;
            return this as TClass;
        }

        public virtual TClass Build()
        {
            // Needs a TClass constructor taking a single Seletor<IPainel>; the instance from Criar
            // only carries the selector and is not the one returned.
            return (TClass) Activator.CreateInstance(typeof(TClass), Seletor);
        }

        /// <summary>
        /// Each access builds a new observable that emits only property names; subscribing attaches
        /// a PropertyChanged handler, and disposing the subscription detaches it.
        /// </summary>
        public IObservable<string> WhenPropertyChanged => Observable
            .FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                h => PropertyChanged += h,
                h => PropertyChanged -= h)
            .Select(x => x.EventArgs.PropertyName);

        public abstract void Dispose();
    }
}
