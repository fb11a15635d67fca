/*
 * Exposes the IBS/CBS tax fields of a transport document DTO for binding. ProjectedAsViewModel
 * loads the base value and donation flag from the DTO, and AtualizarDto writes them back together
 * with the situation code. The code setter also pushes each change into Dto at once.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ImpostosReformaTributaria
{
    public class ImpostoIbsCbsViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        /// <summary>
        /// Static, so one value is shared by every instance of this class and its subclasses, and
        /// each constructor call replaces it. AtualizarDto writes this shared value as the
        /// situation code.
        /// </summary>
        protected static int _cst;
        public ImpostoIbsCbsViewModel(ConhecimentoTransporteEletronicoDto dto, int cst)
            : base(dto)
        {
            _cst = cst;
            CodigoSituacaoTributaria = cst;
        }

        public int CodigoSituacaoTributaria
        {
            get => GetProperty(() => CodigoSituacaoTributaria);
            set => SetProperty(() => CodigoSituacaoTributaria, value, () =>
            {
                Dto.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs = value;
            });
        }

        public decimal ValorBaseCalculo
        {
            get => GetProperty(() => ValorBaseCalculo);
            set => SetProperty(() => ValorBaseCalculo, value);
        }

        public bool IndicadorDeDoacao
        {
            get => GetProperty(() => IndicadorDeDoacao);
            set => SetProperty(() => IndicadorDeDoacao, value);
        }

        public override void ProjectedAsViewModel()
        {
            ValorBaseCalculo = Dto.ImpostoReformaTributaria.ValorBaseCalculo;
            IndicadorDeDoacao = Dto.ImpostoReformaTributaria.IndicadorDeDoacao;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A DTO of any other type returns with nothing written. Otherwise these fields are
            // copied before the base update runs.
            if (!(dto is ConhecimentoTransporteEletronicoDto localDto)) return;

            localDto.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs = _cst;
            localDto.ImpostoReformaTributaria.ValorBaseCalculo = ValorBaseCalculo;
            localDto.ImpostoReformaTributaria.IndicadorDeDoacao = IndicadorDeDoacao;
            base.AtualizarDto(ref localDto);
        }
    }
}
