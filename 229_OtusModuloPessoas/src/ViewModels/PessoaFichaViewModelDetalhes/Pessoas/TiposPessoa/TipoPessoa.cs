/*
 * Base for the person kinds: it holds the owning PessoaViewModel, a description and numeric code,
 * an ordered list of tabs, and an event that subclasses raise when the client flag changes.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas.TiposPessoa
{
    public abstract class TipoPessoa : IDisposable
    {
        public event EventHandler<bool> AlterouTipoPessoaEvent;
        private IList<IAbaViewModelBase> _abas = new List<IAbaViewModelBase>();

        protected TipoPessoa(PessoaViewModel pessoaViewModel, string descricao, int codigo)
        {
            PessoaViewModel = pessoaViewModel;
            Descricao = descricao;
            Codigo = codigo;
        }

        protected PessoaViewModel PessoaViewModel { get; }

        public string Descricao { get; }

        public int Codigo { get; }

        /// <summary>
        /// Returns a new copy on each call, so callers cannot change the internal list.
        /// </summary>
        public IReadOnlyList<IAbaViewModelBase> Abas => new List<IAbaViewModelBase>(_abas);

        public void AdicionarAba(IAbaViewModelBase abaViewModel)
        {
            // Null tabs are skipped without error.
            if (HelperObject.IsNull(abaViewModel))
            {
                return;
            }
            _abas.Add(abaViewModel);
        }

        public virtual void Dispose()
        {
            // Only the list is cleared; the tabs themselves are not disposed here.
            _abas.Clear();
            _abas = null;
        }

        protected virtual void OnAlterouTipoPessoaEvent(bool isCliente)
        {
            AlterouTipoPessoaEvent?.Invoke(this, isCliente);
        }
    }
}
