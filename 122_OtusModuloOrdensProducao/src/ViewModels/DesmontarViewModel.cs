/*
 * Binds a disassembly order DTO to editable properties for a form. ProjectedAsViewModel copies the
 * start and end times into change-notifying properties and wraps the produced product, the
 * disassembled items and the collaborators in child view models. AtualizarDto later writes the
 * same values back into a DTO and then hands it to the base class. CriarFormulario builds the form
 * from the same DTO, and Dispose releases the collaborators view model before the base.
 */
using DevExpress.Mvvm.DataAnnotations;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Validations;
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Otus.Infraestrutura.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class DesmontarViewModel : ViewModelDtoBase<OrdemDesmontagemDto>, IViewModelPrincipal
    {
        public DesmontarViewModel(OrdemDesmontagemDto ordemDesmontagemDto) : base(ordemDesmontagemDto)
        {

        }

        public DateTime DataHoraInicio
        {
            get { return GetProperty(() => DataHoraInicio); }
            set { SetProperty(() => DataHoraInicio, value); }
        }

        public DateTime DataHoraFim
        {
            get { return GetProperty(() => DataHoraFim); }
            set { SetProperty(() => DataHoraFim, value); }
        }

        [Valido]
        public ItemDesmontagemViewModel ProdutoProduzido { get; set; }

        [Valido]
        public ItensDesmontagemViewModel ItensDesmontagem { get; set; }

        public ColaboradoresViewModel ColaboradoresViewModel
        {
            get { return GetProperty(() => ColaboradoresViewModel); }
            set { SetProperty(() => ColaboradoresViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            DataHoraInicio = Dto.DataHoraInicio;
            DataHoraFim = Dto.DataHoraFim;

            // Each child view model receives a callback that raises PropertyChanged for its own
            // property on this parent, so bindings on the parent see edits made inside the child.
            ProdutoProduzido = new ItemDesmontagemViewModel(Dto.ProdutoProduzido, () => RaisePropertyChanged(() => ProdutoProduzido), true);
            ItensDesmontagem = new ItensDesmontagemViewModel(Dto.MateriasPrimas, () => RaisePropertyChanged(() => ItensDesmontagem));

            ColaboradoresViewModel = new ColaboradoresViewModel(Dto.Colaboradores);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Callers must pass an OrdemDesmontagemDto: with as, any other type yields null before
            // the assignments below.
            var ordemDesmontagemDto = (dto as OrdemDesmontagemDto);

            ordemDesmontagemDto.DataHoraInicio = DataHoraInicio;
            ordemDesmontagemDto.DataHoraFim = DataHoraFim;

            ordemDesmontagemDto.ProdutoProduzido = ProdutoProduzido.Dto;
            ordemDesmontagemDto.Colaboradores = ColaboradoresViewModel.Colaboradores.Itens;
            // Raw materials are rebuilt from each item view model's Dto, in the order of
            // ItensDesmontagem.Lista.
            ordemDesmontagemDto.MateriasPrimas = ItensDesmontagem.Lista.Select(x => x.Dto).ToListEmptyWhenNull();

            // The base update runs after the disassembly-specific fields have been set on the same
            // DTO.
            base.AtualizarDto(ref ordemDesmontagemDto);
        }

        public IFormulario CriarFormulario()
        {
            return new DesmontarFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return string.Empty;
        }

        public string ToTituloFicha()
        {
            return "Desmontar produto produzido";
        }

        public override void Dispose()
        {
            ColaboradoresViewModel.Dispose();

            base.Dispose();
        }
    }
}
