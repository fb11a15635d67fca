/*
 * Holds the panels in the order they were added and switches the current one, unloading the old
 * panel before loading the new one.
 */
using DevExpress.Mvvm;
using MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Other.MicroTerminalService.Modulo.MicroTerminal.ViewModels.Paineis
{
    public class SeletorMicroTerminal : BindableBase
    {
        private readonly IList<IPainelMicroTerminal> _paineis = new List<IPainelMicroTerminal>();

        public SeletorMicroTerminal(PainelInicial painelInicial, PainelConfiguracao painelConfiguracao)
        {
            Adicionar(painelInicial);
            Adicionar(painelConfiguracao);
        }

        public IPainelMicroTerminal Painel
        {
            get => GetProperty(() => Painel);
            set => SetProperty(() => Painel, value);
        }

        /// <summary>
        /// Null panels are skipped, so lookups never meet a null entry.
        /// </summary>
        public void Adicionar(IPainelMicroTerminal painel)
        {
            if (painel == null)
                return;

            _paineis.Add(painel);
        }

        /// <summary>
        /// Picks the first panel assignable to T. When none matches, Painel becomes null and
        /// nothing is loaded, but the previous panel has still been unloaded.
        /// </summary>
        public void Selecionar<T>()
        {
            Painel?.Unload();
            Painel = _paineis.FirstOrDefault(x => x is T);
            Painel?.Load();
        }

        public T Get<T>()
        {
            // Returns null when no panel matches a reference type T.
            return (T)(object)_paineis.FirstOrDefault(x => x is T);
        }
    }
}
