/*
 * Holds the app's panels and tracks which one is shown. Selecting a panel unloads the current one
 * before loading the new one.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Other.SatService.Modulo.Sat.Interfaces;
using System.Linq.Expressions;

namespace MelriRa.Other.SatService.Modulo.Sat.ViewModels.Paineis
{
    public class SeletorSat : BindableBase
    {
        private readonly IList<IPainelSat> _paineis = new List<IPainelSat>();

        public SeletorSat(
            PainelInicial painelSatInicial,
            PainelConfiguracao painelConfiguracao,
            PainelOpcao painelOpcao)
        {
            Adicionar(painelSatInicial);
            Adicionar(painelConfiguracao);
            Adicionar(painelOpcao);
        }

        public IPainelSat Painel
        {
            get { return GetProperty(() => Painel); }
            set { SetProperty(() => Painel, value); }
        }

        public void Adicionar(IPainelSat painel)
        {
            // Null panels are skipped, so the list holds only real instances, kept in the order
            // they were added.
            if (painel == null) return;
            _paineis.Add(painel);
        }

        /// <summary>
        /// Selecting the current type again unloads and reloads it. For example,
        /// Selecionar&lt;PainelInicial&gt;() called twice stops the services and then starts them
        /// again. If no panel matches T, Painel becomes null.
        /// </summary>
        public void Selecionar<T>()
        {
            Painel?.Unload();
            Painel = _paineis.FirstOrDefault(x => x is T);
            Painel?.Load();
        }

        /// <summary>
        /// Returns the first panel assignable to T without changing Painel or calling Load.
        /// </summary>
        public T Get<T>()
        {
            return (T)(object)_paineis.FirstOrDefault(x => x is T);
        }
    }
}
