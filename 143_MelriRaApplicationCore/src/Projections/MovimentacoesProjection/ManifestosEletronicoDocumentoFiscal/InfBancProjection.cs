/*
 * Builds the bank details of a manifest payment from a PagamentoMdfe, but only when an agency code
 * is present.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Pagamentos;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class InfBancProjection
    {
        public static InfBanc MorfarInfBanc(this PagamentoMdfe pagamento)
        {
            // A null or empty Agencia yields null, so no bank block is attached. Otherwise
            // CnpjIPEF and ChavePix are set to null and only the agency and bank code are filled.
            if (!string.IsNullOrEmpty(pagamento.Agencia))
            {
                return InfBanc
                    .Criar()
                    .ComCnpjIPEF(null)
                    .ComCodigoAgencia(pagamento.Agencia)
                    .ComCodigoBanco(pagamento.CodigoBanco)
                    .ComChavePix(null);
            }

            return null;
        }
    }
}
