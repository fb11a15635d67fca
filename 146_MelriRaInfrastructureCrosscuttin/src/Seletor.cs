/*
 * Keeps a registry of panels and a navigation history, and switches the current panel by type.
 * Setting Painel triggers OnPainelChanged, which unloads the last history entry, records the new
 * panel, loads it and raises PainelChanged. Voltar and Fechar step back by pointing Painel at the
 * previous history entry and then dropping the current one. Selecionar and Get only find panels
 * already registered with Adicionar.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Threading;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public class Seletor<TPainel> : BindableBase where TPainel : IPainel
    {
        /// <summary>
        /// Navigation stack: OnPainelChanged appends a panel only when it is absent, and Voltar and
        /// Fechar remove the current entry.
        /// </summary>
        private readonly IList<TPainel> _paineisHistory = new List<TPainel>();
        private readonly IList<TPainel> _paineis = new List<TPainel>();

        public event EventHandler<IPainel> PainelChanged;

        /// <summary>
        /// Null is ignored, duplicates are kept, and lookups return the first registered match.
        /// </summary>
        public void Adicionar(TPainel painel)
        {
            if (painel == null)
                return;

            _paineis.Add(painel);
        }

        public IEnumerable<TPainel> Historico => _paineisHistory;

        public TPainel Painel
        {
            get { return GetProperty(() => Painel); }
            // SetProperty runs the callback only when the value differs, so reselecting the
            // current panel does not reload it.
            protected set { SetProperty(() => Painel, value, () => OnPainelChanged(Painel)); }
        }

        public TNewPainel ToPainel<TNewPainel>()
            where TNewPainel : class
        {
            return Painel as TNewPainel;
        }

        void OnPainelChanged(TPainel painel)
        {
            var painelAtual = _paineisHistory.LastOrDefault();

            if (painelAtual != null && !painelAtual.Equals(painel))
            {
                painelAtual.UnLoad();
            }

            if (!_paineisHistory.Contains(painel))
                _paineisHistory.Add(painel);

            painel.Load();

            PainelChanged?.Invoke(this, painel);
        }

        public void Selecionar<T>()
        {
            var painel = _paineis.FirstOrDefault(x => x is T);

            if (painel == null)
                return;

            Painel = painel;
        }

        public void Selecionar<TDestino, TOrigem>()
        {
            Selecionar<TDestino>();

            // Pumps dispatcher messages every 20 ms until the current panel is a TOrigem, and
            // leaves early only when the dispatcher is shutting down. Exceptions from DoEvents are
            // swallowed, so the wait continues.
            while (!(Painel is TOrigem))
            {
                if (Dispatcher.CurrentDispatcher.HasShutdownStarted ||
                    Dispatcher.CurrentDispatcher.HasShutdownFinished) return;

                try
                {
                    DevExpress.Xpf.Core.DispatcherHelper.DoEvents();

                }
                catch (Exception)
                {
                }

                System.Threading.Thread.Sleep(20);
            }
        }

        public void VoltarTudo()
        {
            // Runs Voltar once per entry beyond the first; for example, a history of four steps
            // back three times.
            for (var i = _paineisHistory.Count; i > 1; i--)
            {
                Voltar();
            }
        }

        public void SelecionarEx<T>()
        {
            if (Painel is T)
            {
                Voltar();
            }
            else
            {
                Selecionar<T>();
            }
        }

        [SuppressMessage("ReSharper", "MissingIndent")]
        public void SelecionarPrimeiro()
            => Painel = _paineis.FirstOrDefault();

        /// <summary>
        /// Example: with history [A, B, C] and C current, Painel becomes B, which unloads C; C is
        /// then removed, leaving [A, B].
        /// </summary>
        public void Voltar()
        {
            var index = _paineisHistory.IndexOf(Painel);

            if (index == 0)
                return;

            Painel = _paineisHistory[index - 1];

            try
            {
                _paineisHistory.RemoveAt(index);
            }
            catch (Exception)
            {
            }
        }

        [SuppressMessage("ReSharper", "RedundantAssignment")]
        public void VoltarEnquanto<T>()
        {
            // Always steps back at least once, then recurses while the panel reached is still a T.
            Voltar();

            if (Painel is T)
                VoltarEnquanto<T>();
        }

        [SuppressMessage("ReSharper", "MissingIndent")]
        public bool PodeVoltar()
            => Painel.PodeVoltar();

        public T Get<T>()
            where T : class
        {
            return _paineis.FirstOrDefault(x => x is T) as T;
        }

        public IEnumerable<T> GetList<T>()
            where T : class
        {
            return from painel in _paineis
                   where painel is T
                   select painel as T;
        }

        public void FecharTudo()
        {
            for (var i = _paineisHistory.Count; i > 1; i--)
            {
                Fechar();
            }
        }

        public void Fechar()
        {
            var index = _paineisHistory.IndexOf(Painel);

            if (index <= 0)
                return;

            // Unlike Voltar, this calls the closing panel's FecharMethod before the Painel change
            // unloads it.
            _paineisHistory[index].FecharMethod();
            Painel = _paineisHistory[index - 1];

            try
            {
                _paineisHistory.RemoveAt(index);
            }
            catch (Exception)
            {
            }
        }
    }
}
