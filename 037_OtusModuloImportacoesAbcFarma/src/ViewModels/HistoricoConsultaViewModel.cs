/*
 * Holds the consultation history shown in the history tab, as a private list and as a newest-first
 * collection for binding.
 */
using MelriRa.Application.Main.Dto.Cadastros.GuiaDaFarmaciaEAbcFarma;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Otus.Modulo.ImportacoesAbcFarma.ViewModels
{
    public class HistoricoConsultaViewModel : ViewModelDtoBase<HistoricoConsultaDto>
    {
        private readonly List<HistoricoConsultaDto> _historicos;

        public HistoricoConsultaViewModel()
        {
            _historicos = new List<HistoricoConsultaDto>();
        }

        /// <summary>
        /// Replaces the whole history: the list is cleared and refilled, and then a new collection
        /// sorted by DataHora descending is assigned. For example, 10:00, 12:00 and 11:00 become
        /// 12:00, 11:00, 10:00. A null argument makes AddRange throw.
        /// </summary>
        public void SetarHistoricos(IEnumerable<HistoricoConsultaDto> historicos)
        {
            _historicos.Clear();
            _historicos.AddRange(historicos);

            Historicos = new FastObservableCollection<HistoricoConsultaDto>();
            Historicos.AddRange(_historicos.OrderByDescending(x => x.DataHora));
        }

        public ObservableCollection<HistoricoConsultaDto> Historicos { get => GetProperty(() => Historicos); set => SetProperty(() => Historicos, value); }

        public override bool Valido => true;

        public override void ProjectedAsViewModel() { }
    }
}
