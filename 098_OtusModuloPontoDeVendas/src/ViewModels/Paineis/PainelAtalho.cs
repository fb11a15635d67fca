/*
 * Left-side panel that lists keyboard shortcuts and goes back on its own after ten seconds. Load
 * starts a timer whose Elapsed handler disables the timer and navigates the left selector back, so
 * each load gives one timed display. Atalhos merges two fixed entries with the shortcuts of the
 * previous left panel and of the current right panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelAtalho : BindableBase, IPainelEsquerdo
    {
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// A System.Timers.Timer with no synchronizing object, so its Elapsed handler runs on a
        /// thread-pool thread rather than the UI thread.
        /// </summary>
        private readonly Timer _timer;

        /// <summary>
        /// Stays empty, because nothing here adds items to it.
        /// </summary>
        public IEnumerable<ItemMenuAtalho> MenuRibbon { get; } = new List<ItemMenuAtalho>();

        public PainelAtalho()
        {
        }

        public PainelAtalho(Seletor<IPainel> seletorEsquerdo, Seletor<IPainel> seletorDireito)
        {
            _seletorEsquerdo = seletorEsquerdo;
            _seletorDireito = seletorDireito;

            _timer = new Timer {Interval = TimeSpan.FromSeconds(10).TotalMilliseconds};

            _timer.Elapsed += (sender, args) =>
            {
                // Disabling first stops the timer, which repeats by default, from firing a second
                // time.
                UnLoad();
                _seletorEsquerdo.Voltar();
            };
        }

        public IReadOnlyCollection<string> Atalhos
        {
            get
            {
                var atalhos = new List<string>
                {
                    "[ Ctrl + F4 ] Fechar ponto de venda",
                    "[ Ctrl + M ] Minimizar ponto de venda"
                };

                try
                {
                    // Skips shortcut panels in the history and takes the most recent other one, so
                    // the list shows the panel the user came from.
                    var painel =
                        _seletorEsquerdo.Historico.LastOrDefault(x => !(x is PainelAtalho)) as IPainelEsquerdo;

                    if (painel != null)
                    {
                        atalhos.AddRange(painel.Atalhos);
                    }

                    // The right panel contributes entries only if it implements IAtalhos.
                    if (_seletorDireito.Painel is IAtalhos)
                    {
                        atalhos.AddRange(_seletorDireito.ToPainel<IAtalhos>().Atalhos);
                    }
                }
                catch (Exception ex)
                {
                    // On error, the entries gathered so far are still returned.
                    HelperException.ShowLastException(ex);
                }

                return atalhos;
            }
        }

        public void FecharMethod()
        {
        }

        public bool CanFecharMethod()
        {
            return true;
        }

        public void Load()
        {
            _timer.Enabled = true;
        }

        public void UnLoad()
        {
            _timer.Enabled = false;
        }

        public bool PodeVoltar()
        {
            return true;
        }

        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
        }
    }
}
