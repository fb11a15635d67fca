/*
 * Decides whether an item carries the credit-reversal group and fills its IBS and CBS amounts.
 * Instanciar reads the item's reform-tax percentages as IPercentualEstornoCredito, then takes one
 * of two routes to the same setters on the shared factory. A complementary debit note of product
 * and service is accepted outright, while any other item needs a classification whose reversal
 * values are flagged visible. Obter builds the facade from the stored values.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    public class gEstornoCredStrategy<TPercentual> : Strategy<TPercentual, IgEstornoCredFacade> where TPercentual : IItemDocumentoAuxiliar
    {
        private readonly gEstornoCredFacadeFactory descricao = FluentFactory<gEstornoCredFacadeFactory>.Init();

        public gEstornoCredStrategy(object @class) : base(@class)
        {
        }
        
        public override IStrategy<IgEstornoCredFacade> Instanciar()
        {
            if (Class.IsNull()) return null;

            // Items whose percentages don't convert to IPercentualEstornoCredito end here with
            // null, before the classification flag is consulted.
            var percentuais = Class.PercentualReformaTributaria.To<IPercentualEstornoCredito>();

            if (percentuais.IsNull())
                return null;
            
            var vo = new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(Class.PercentualReformaTributaria.SituacaoTributaria.Codigo, Class.PercentualReformaTributaria.ClassificacaoTributariaIbsCbs.Codigo);

            // Both conditions go through To<IItemDocumentoFiscalProduto>(). For an item of another
            // type, the ?. yields null, the == true comparison fails and control falls to the
            // classification check.
            if (Class.To<IItemDocumentoFiscalProduto>()?.FinalidadeEmissaoNFe.Codigo.Equals((int)FinalidadesEmissaoNFe.NotaDebito) == true && Class.To<IItemDocumentoFiscalProduto>()?.TipoNotaDebito == TipoNotaDebito.NotaComplementardeProdutoeServico)
            {
                descricao
                    .SetarValorIbsASerEstornado(percentuais.ValorIbsASerEstornado)
                    .SetarValorCbsASerEstornado(percentuais.ValorCbsASerEstornado)
                    .Criar();
            
                return this;
            }

            // Outside that debit-note case the classification decides: a missing one, or one with
            // ObterValoresDeEstornoDeCreditoVisivel false, leaves the group out.
            if (vo.IsNull() || !vo.ObterValoresDeEstornoDeCreditoVisivel)
                return null;
            
            descricao
                .SetarValorIbsASerEstornado(percentuais.ValorIbsASerEstornado)
                .SetarValorCbsASerEstornado(percentuais.ValorCbsASerEstornado)
                .Criar();
            
            return this;
        }

        public override IgEstornoCredFacade Obter() => descricao.Criar();
    }
}
