/*
 * Picks which IBS/CBS view model edits a ConhecimentoTransporteEletronicoDto, by switching on its
 * CodigoSituacaoTributariaIbsCbs. CST000, CST200 and CST410 get the taxed, reduced-rate and
 * exemption view models; every other code gets the plain ImpostoIbsCbsViewModel. This factory only
 * constructs the view model and does not call ProjectedAsViewModel.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ImpostosReformaTributaria
{
    public class ImpostoIbsCbsFactory
    {
        public static ImpostoIbsCbsViewModel Criar(ConhecimentoTransporteEletronicoDto dto)
        {
            switch (dto.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs)
            {
                // Each case passes the enum value it just matched, so the cst given to the
                // constructor always equals the DTO's own code, just as in the default branch.
                case (int)ClassificacaoTributariaIbsCbsValueObjectRepository.CodigosSituacoesTributarias.ClassificacaoTributariaIbsCbsCST000:
                    return new ImpostoTributadoViewModel(dto, (int)ClassificacaoTributariaIbsCbsValueObjectRepository.CodigosSituacoesTributarias.ClassificacaoTributariaIbsCbsCST000);

                case (int)ClassificacaoTributariaIbsCbsValueObjectRepository.CodigosSituacoesTributarias.ClassificacaoTributariaIbsCbsCST200:
                    return new ImpostoAliquotaReduzidaViewModel(dto, (int)ClassificacaoTributariaIbsCbsValueObjectRepository.CodigosSituacoesTributarias.ClassificacaoTributariaIbsCbsCST200);

                case (int)ClassificacaoTributariaIbsCbsValueObjectRepository.CodigosSituacoesTributarias.ClassificacaoTributariaIbsCbsCST410:
                    return new ImpostoIsencaoViewModel(dto, (int)ClassificacaoTributariaIbsCbsValueObjectRepository.CodigosSituacoesTributarias.ClassificacaoTributariaIbsCbsCST410);

                default:
                    return new ImpostoIbsCbsViewModel(dto, dto.ImpostoReformaTributaria.CodigoSituacaoTributariaIbsCbs);
            }
        }
    }
}
