/*
 * Turns the values collected by DetBaseFactory into a Det. Identification and product fields are
 * copied in an object initializer, then the ICMS, PIS, COFINS and ISSQN groups are set through
 * Imposto's own setters.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.H01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    public class DetFactory : DetBaseFactory<DetFactory>
    {

        public Det Criar()
        {
            // Prod = { ... } and Imposto = { ... } have no new, so they set members on the Prod
            // and Imposto objects that the Det constructor already created.
            var det = new Det(VersaoLayoutXml)
            {
                nItem = NumeroItem,
                Prod =
                {
                    cProd = Codigo,
                    cEAN = CodigoBarras,
                    xProd = Descricao,
                    NCM = CodigoNcm,
                    CFOP = Cfop,
                    uCom = UnidadeMedida,
                    qCom = Quantidade,
                    vUnCom = PrecoUnitario,
                    vDesc = ValorDesconto,
                    vOutro = ValorAcrescimo,
                    Cest = Cest,
                    ObsFiscoDets = ObsFiscoDets.ToListEmptyWhenNull()
                },
                Imposto =
                {
                    vItem12741 = ValorImpostoAproximado
                },
                infAdProd = InformacaoAdicional

            };

            // The tax groups are filled by method calls, which an object initializer cannot hold.
            // IsServico goes to both SetarICMS and SetarISSQN.
            det.Imposto.SetarICMS(CodigoCstCsosn, OrigemMercadoria, PercentualIcms, IsServico);
            det.Imposto.SetarPIS(CSTPis, BaseCalculoPis, QuantidadePis, ValorUnidadePis, PercentualPis);
            det.Imposto.SetarCOFINS(CSTCofins, BaseCalculoCofins, QuantidadeCofins, ValorUnidadeCofins, PercentualCofins);
            det.Imposto.SetarISSQN(ValorDeducaoIss, AliquotaIss, CodigoMunicipioOcorrenciaIss,
                CodigoAtividadeIss, NaturezaOperacaoIss, IndicadorIncentivoIss, IsServico);

            return det;
        }
    }
}
