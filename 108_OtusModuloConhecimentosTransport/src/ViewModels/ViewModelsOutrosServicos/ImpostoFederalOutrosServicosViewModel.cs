/*
 * Maps five federal tax amounts between bindable properties and the ImpostoFederal object inside
 * the other-services part of the CT-e DTO. ProjectedAsViewModel copies each value out of the DTO
 * given at construction. AtualizarDto copies them back into that same DTO and then runs the base
 * update with the argument.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;
using System.Linq.Expressions;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
{
    public class ImpostoFederalOutrosServicosViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        public ImpostoFederalOutrosServicosViewModel(ConhecimentoTransporteEletronicoDto dto)
            : base(dto)
        {
        }

        public decimal ValorPis { get => GetProperty(() => ValorPis); set => SetProperty(() => ValorPis, value); }

        public decimal ValorCofins { get => GetProperty(() => ValorCofins); set => SetProperty(() => ValorCofins, value); }

        public decimal ValorIr { get => GetProperty(() => ValorIr); set => SetProperty(() => ValorIr, value); }

        public decimal ValorInss { get => GetProperty(() => ValorInss); set => SetProperty(() => ValorInss, value); }

        public decimal ValorCsll { get => GetProperty(() => ValorCsll); set => SetProperty(() => ValorCsll, value); }

        /// <summary>
        /// Requires the construction DTO's other-services section and its ImpostoFederal to be
        /// non-null. Each amount is copied unchanged.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            ValorPis = Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorPis;
            ValorCofins = Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorCofins;
            ValorIr = Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorIr;
            ValorInss = Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorInss;
            ValorCsll = Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorCsll;
        }

        /// <summary>
        /// Returns without writing anything when dto is not a ConhecimentoTransporteEletronicoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var dtoInterno = dto as ConhecimentoTransporteEletronicoDto;
            if (dtoInterno.IsNull())
            {
                return;
            }

            // The values go into this instance's own Dto, not into the dto argument. The argument
            // only gates the write by its type and is then passed to the base update.
            Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorPis = ValorPis;
            Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorCofins = ValorCofins;
            Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorIr = ValorIr;
            Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorInss = ValorInss;
            Dto.ConhecimentoTransporteEletronicoOutrosServicos.ImpostoFederal.ValorCsll = ValorCsll;
            base.AtualizarDto(ref dtoInterno);
        }
    }
}
