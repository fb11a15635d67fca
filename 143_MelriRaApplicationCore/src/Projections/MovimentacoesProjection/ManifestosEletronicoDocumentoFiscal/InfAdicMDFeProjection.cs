/*
 * Builds the InfAdic block of a manifest from its InformacoesAdicionais text and its complementary
 * information.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.InformacaoAdicional;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfAdicMDFeProjection
    {
        public static InfAdic MorfarAdic(this ManifestoEletronicoDocumentoFiscal mdfe)
        {
            return InfAdic
                    .Criar()
                    .ComInfAdFisco(mdfe.InformacoesAdicionais.IsEmptyUseNull())
                    .ComInfCpl(mdfe.ObterInformacoesComplementares());
        }
    }
}
