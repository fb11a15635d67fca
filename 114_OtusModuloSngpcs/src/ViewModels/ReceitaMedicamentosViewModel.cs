/*
 * Shows a prescription's medicine items as an editable Lista. Projection copies each DTO into
 * Medicamentos, and ExcluirCommand removes a selected item. AtualizarDto writes the list's current
 * items back into a ReceitaDto before the base update runs. Validity is always reported as true.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Sngpcs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Sngpcs.ViewModels
{
    public class ReceitaMedicamentosViewModel : ViewModelDtoBase<IEnumerable<ReceitaMedicamentoDto>>
    {
        #region Construtores

        public ReceitaMedicamentosViewModel()
        {
        }
        public ReceitaMedicamentosViewModel(IEnumerable<ReceitaMedicamentoDto> dtos)
            : base(dtos)
        {
            // Only this constructor creates ExcluirCommand; with the parameterless constructor it
            // stays null.
            ExcluirCommand = new DelegateCommand<ReceitaMedicamentoDto>(Excluir, PodeExcluir);
        }
        #endregion

        #region ExcluirCommand

        public ICommand<ReceitaMedicamentoDto> ExcluirCommand { get; set; }
        private bool PodeExcluir(ReceitaMedicamentoDto receitaMedicamentoDto)
        {
            // A null argument makes the command unavailable, so nothing is removed when no row is
            // selected.
            return receitaMedicamentoDto != null;
        }
        private void Excluir(ReceitaMedicamentoDto receitaMedicamentoDto)
        {
            Medicamentos.Remover(receitaMedicamentoDto);
        }

        #endregion

        #region Medicamento

        [ValidAttribute]
        public Lista<ReceitaMedicamentoDto> Medicamentos
        {
            get { return GetProperty(() => Medicamentos); }
            set { SetProperty(() => Medicamentos, value); }
        }

        #endregion

        #region Metodos ViewModelBase

        public override void ProjectedAsViewModel()
        {
            // A new list is built on each projection, so earlier edits are dropped and the items
            // are reloaded from Dto.
            Medicamentos = new Lista<ReceitaMedicamentoDto>();
            foreach (var dto in Dto)
            {
                Medicamentos.Adicionar(dto);
            }
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            // Any dto that is not a ReceitaDto is left unchanged.
            var receitaDto = dto as ReceitaDto;
            if (HelperObject.IsNull(receitaDto))
                return;

            // The list's items replace receitaDto.Itens, so additions and removals reach the saved
            // prescription.
            receitaDto.Itens = Medicamentos.Itens;
            base.AtualizarDto(ref receitaDto);
        }

        #endregion


        /// <summary>
        /// This returns true no matter what the items in Medicamentos contain.
        /// </summary>
        public override bool Valido
        {
            get { return true; }
        }
    }
}
