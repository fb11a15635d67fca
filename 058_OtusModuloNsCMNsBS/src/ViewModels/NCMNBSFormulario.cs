/*
 * Builds the tabbed form for one NCMNBSDto. The common "NCM e NBS" tab is always added, and a
 * second tab for either NCM or NBS is chosen by the main view model raising one of two events.
 * Every tab view model receives the same Dto instance, so edits made in any tab land on that one
 * object. Each handler removes the tab of the other kind before adding its own.
 */
namespace Otus.Modulo.NsCMNsBS.ViewModels
{
    using System;
    using System.Linq;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;

    public class NCMNBSFormulario : FormularioEntity<NCMNBSDto>
    {
        public NCMNBSFormulario(NCMNBSDto dto) : base(dto)
        {
            var ncmNbsViewModel = new NCMNBSViewModel(Dto);
            AdicionarAba(new NCMNBSAbaViewModel(ncmNbsViewModel));
            ncmNbsViewModel.HabilitarAbaNCMEvent += NcmNbsViewModelOnHabilitarAbaNcmEvent;
            ncmNbsViewModel.HabilitarAbaNBSEvent += NcmNbsViewModelOnHabilitarAbaNbsEvent;

            // This must run after both subscriptions. Otherwise the event fires with no handler
            // attached, and no second tab is added.
            ncmNbsViewModel.HabilitarAbas();
        }

        private void NcmNbsViewModelOnHabilitarAbaNcmEvent(object sender, EventArgs eventArgs)
        {
            // On the first call no NBS tab exists yet, so FirstOrDefault yields null here.
            RemoverAba(Abas.FirstOrDefault(x => x is NBSAbaViewModel));

            var ncmVindoViewModel = new NCMViewModel(Dto);
            AdicionarAba(new NCMAbaViewModel(ncmVindoViewModel));
        }

        private void NcmNbsViewModelOnHabilitarAbaNbsEvent(object sender, EventArgs eventArgs)
        {
            RemoverAba(Abas.FirstOrDefault(x => x is NCMAbaViewModel));

            var ncmVindoViewModel = new NBSViewModel(Dto);
            AdicionarAba(new NBSAbaViewModel(ncmVindoViewModel));
        }

        /// <summary>
        /// Finds the main tab again through Abas to detach both handlers from its view model before
        /// the base disposal runs.
        /// </summary>
        public override void Dispose()
        {
            ((NCMNBSViewModel)Abas.FirstOrDefault(x => x is NCMNBSAbaViewModel).ViewModel).HabilitarAbaNBSEvent -= NcmNbsViewModelOnHabilitarAbaNbsEvent;
            ((NCMNBSViewModel)Abas.FirstOrDefault(x => x is NCMNBSAbaViewModel).ViewModel).HabilitarAbaNCMEvent -= NcmNbsViewModelOnHabilitarAbaNcmEvent;
            base.Dispose();
        }
    }
}
