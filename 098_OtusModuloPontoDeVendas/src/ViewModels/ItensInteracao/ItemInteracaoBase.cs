using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Reactive.Linq;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao
{
    /// <summary>
    /// Item base de interação
    /// </summary>
    public abstract class ItemInteracaoBase<TClass, TValor> : Validation, IItemInteracao, IDisposable
                                                            where TClass : class, new()
    {
        /// <summary>
        /// Each field defines its own reset; some clear in place, others replace the value.
        /// </summary>
        public abstract void Limpar();

        /// <summary>
        /// Construtor
        /// </summary>
        protected ItemInteracaoBase()
        {
        }

        /// <summary>
        /// Construtor
        /// </summary>
        protected ItemInteracaoBase(string descricao, TValor valor)
        {
            Descricao = descricao;
            Valor = valor;
        }

        /// <summary>
        /// Descrição do item
        /// </summary>
        public string Descricao { get; protected set; }

        /// <summary>
        /// Valor
        /// </summary>
        public virtual TValor Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        /// <summary>
        /// Entry point for the fluent chain: Criar(), then ComDescricao and ComValor, then Build().
        /// </summary>
        public static TClass Criar()
        {
            return new TClass();
        }

        /// <summary>
        /// Com a descrição do item
        /// </summary>
        public TClass ComDescricao(string descricao)
        {
            Descricao = descricao;
            // Cast works because TClass is expected to be the subclass itself; otherwise this
            // returns null.
            return this as TClass;
        }

        /// <summary>
        /// Com descrição do item
        /// </summary>
        public TClass ComValor(TValor valor)
        {
            Valor = valor;
            return this as TClass;
        }

        /// <summary>
        /// Construir o item com interação
        /// </summary>
        public virtual TClass Build()
        {
            // Requires a public (string, TValor) constructor on TClass; subclasses with extra
            // state must override.
            return (TClass) Activator.CreateInstance(typeof(TClass), Descricao, Valor);
        }

        public virtual void Dispose()
        {
           
        }

        /// <summary>
        /// Evento ou análise quando houve alteração em uma propriedade do item
        /// </summary>
        public IObservable<string> WhenPropertyChanged =>
                Observable.FromEventPattern<PropertyChangedEventHandler, PropertyChangedEventArgs>(
                    h => PropertyChanged += h, 
                    h => PropertyChanged -= h)
                .Select(x => x.EventArgs.PropertyName);
    }
}
