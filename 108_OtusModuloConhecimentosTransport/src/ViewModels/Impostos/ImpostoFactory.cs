/*
 * Chooses the tax view model for a transport document DTO. The issuer's tax regime is checked
 * first. Any of three Simples Nacional regime codes wins, whatever the stored situation code.
 * Otherwise the DTO's CodigoSituacaoTributaria picks the subclass and is passed on to it as its
 * code.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos
{
    public class ImpostoFactory
    {
        public static ImpostoViewModel Criar(ConhecimentoTransporteEletronicoDto dto)
        {
            if (dto.Empresa.Juridica.Emitente.RegimeTributario.Codigo.In(new SimplesNacional().Codigo, new SimplesNacionalMei().Codigo, new SimplesNacionalMe().Codigo))
            {
                return new ImpostoSimplesNacionalViewModel(dto);
            }

            // Codes 40, 41 and 51, and any code not listed, all get the plain ImpostoViewModel; a
            // stored 70, for example, gives ImpostoViewModel(dto, 70).
            switch (dto.Imposto.CodigoSituacaoTributaria)
            {
                case 0:
                {
                    return new ImpostoTributadoViewModel(dto, 0);
                }
                case 20:
                {
                    return new ImpostoTributadoComReducaoViewModel(dto, 20);
                }
                case 40:
                {
                    return new ImpostoViewModel(dto, 40);
                }
                case 41:
                {
                    return new ImpostoViewModel(dto, 41);
                }
                case 51:
                {
                    return new ImpostoViewModel(dto, 51);
                }
                case 60:
                {
                    // This is the only branch that passes no code, so the code is left to the
                    // subclass.
                    return new ImpostoSubstituicaoTributariaRetidoViewModel(dto);
                }
                case 90:
                {
                    return new ImpostoTributadoComReducaoValorCreditoViewModel(dto, 90);
                }
                default:
                {
                    return new ImpostoViewModel(dto, dto.Imposto.CodigoSituacaoTributaria);
                }
            }
        }
    }
}
