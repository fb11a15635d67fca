/*
 * Abstract list panel that pairs its items with an information object of type TInformacao, built
 * for the panel and cleared whenever the panel loads or is cleared.
 */
#region Usings

using System;
using System.Linq.Expressions;

using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

using Otus.Modulo.PontoDeVendas.Interfaces;

#endregion

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public abstract class PainelInformacao<TClass, TItem, TInformacao> : PainelListaBase<TClass, TItem>
        where TClass : class, new()
        where TItem : class
        where TInformacao : class, IInformacao
    {
        #region Construtores

        /// <summary>
        /// Leaves Informacao unassigned, so it must be set before Load or Limpar runs.
        /// </summary>
        protected PainelInformacao() { }

        protected PainelInformacao(Seletor<IPainel> seletor)
            : base(seletor)
        {
            // Activator passes this panel as the only constructor argument, so TInformacao needs a
            // public constructor that accepts it; otherwise creation throws
            // MissingMethodException.
            Informacao = (TInformacao)Activator.CreateInstance(typeof(TInformacao), this);
        }

        #endregion

        #region Propriedades

        public TInformacao Informacao
        {
            get { return GetProperty(() => Informacao); }
            set { SetProperty(() => Informacao, value); }
        }

        #endregion

        #region Ciclo de Vida

        /// <summary>
        /// Load only clears the information object and does not call the base Load.
        /// </summary>
        public override void Load()
        {
            Informacao.Limpar();
        }

        #endregion

        #region Campo

        protected override void Limpar()
        {
            // The information is cleared before the base list state.
            Informacao.Limpar();

            base.Limpar();
        }

        #endregion
    }
}
