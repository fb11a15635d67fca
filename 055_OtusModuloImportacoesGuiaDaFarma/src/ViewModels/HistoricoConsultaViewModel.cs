/*
 * View model behind the history tab. Callers replace its whole history list through
 * SetarHistoricos, and the collection bound to the tab is rebuilt with the newest entries first.
 */
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Otus.Modulo.ImportacoesGuiaDaFarmacia.ViewModels
{
    public class HistoricoConsultaViewModel : ViewModelDtoBase<HistoricoConsultaDto>
    {
        private readonly List<HistoricoConsultaDto> _historicos;
        
        public HistoricoConsultaViewModel() => _historicos = new List<HistoricoConsultaDto>();

        /// <summary>
        /// The input is copied into the private list. A new collection is then assigned instead of
        /// clearing the old one, so the property setter signals the change. Entries are sorted by
        /// DataHora, descending.
        /// </summary>
        public void SetarHistoricos(IEnumerable<HistoricoConsultaDto> historicos)
        {
            _historicos.Clear();
            _historicos.AddRange(historicos);

            Historicos = new FastObservableCollection<HistoricoConsultaDto>();
            Historicos.AddRange(_historicos.OrderByDescending(x => x.DataHora));
        }

        public ObservableCollection<HistoricoConsultaDto> Historicos
        {
            get { return GetProperty(() => Historicos); }
            set { SetProperty(() => Historicos, value); }
        }
        
        /// <summary>
        /// The history is read-only here, so it is always reported as valid.
        /// </summary>
        public override bool Valido { get { return true; } }

        public override void ProjectedAsViewModel()
        {
        }
    }
}
