/*
 * Backs the scheduling tab of a selected client. The view model keeps the scheduling list it was
 * built with, copies it into Itens when projected and always reports itself valid. The tab class
 * only passes the tab's title and subtitle to its base.
 */
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Agendamentos;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels.ClienteSelecionado
{
    public class AgendamentosViewModel : ViewModelDtoBase<IEnumerable<AgendamentoDto>>
    {
        public IEnumerable<AgendamentoDto> Itens { get; set; }

        public AgendamentosViewModel(IEnumerable<AgendamentoDto> dto)
            : base(dto)
        { }

        #region Overrides of ViewModelBase

        public override void ProjectedAsViewModel()
        {
            Itens = Dto;
        }

        /// <summary>
        /// Reads Itens, so ProjectedAsViewModel must have run first; an empty list gives false.
        /// </summary>
        public bool PossuiItemNalista => Itens.Any();

        #endregion

        #region Overrides of ViewModelDtoBase

        public override bool Valido
        {
            get { return true; }
        }

        #endregion
    }

    public class AgendamentosAbaViewModel : MelriRa.Infrastructure.Crosscutting.Mvvm.AbaViewModelBase
    {
        public AgendamentosAbaViewModel(MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelBase viewModel)
            : base("Agendamento", "Contatos/compromissos", viewModel)
        {
        }
    }
}
