/*
 * Builds summary texts for ICMS tax relief on this document's product items, one for ordinary
 * relief and one for ST relief, and stores each in a property of the document.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
    using MoreLinq;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
    using NotaFiscal = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.NotaFiscal;
    public abstract partial class DocumentoFiscalEletronico : NotaFiscal, IDocumentoFiscalEletronico, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
    {
        private void FormularDesonerado()
        {
            // Only product items whose rate carries a relief motive take part; with none, the
            // property below becomes null.
            var itens = Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => (IPercentual)x.Percentual).OfType<IPercentualDesonerado>().Where(x => x.MotivoDesoneracaoIcms.HasValue);
            // GroupBy keeps the order in which each motive first appears, so FirstOrDefault
            // describes only the first motive's items. For example, two items sharing one motive
            // with relieved values 10 and 5 give a single text whose amount is 15, formatted as
            // currency with two decimals in the current culture.
            PercentualMotivoDesonerado = itens.GroupBy(x => new { Codigo = ((CodigoDescricao)x.MotivoDesoneracaoIcms)?.Codigo, Descricao = ((CodigoDescricao)x.MotivoDesoneracaoIcms)?.Descricao }, (motivoDesoneracaoIcms, itensMotivo) => string.Format("Valor Dispensado {0:c2}, ", itensMotivo.Sum(s => s.ValorDesonerado)) + string.Format("Motivo da Desoneração do ICMS: {0}-{1}.", motivoDesoneracaoIcms.Codigo, motivoDesoneracaoIcms.Descricao)).FirstOrDefault();
        }

        private void FormularDesoneradoSt()
        {
            // Same selection as the ordinary relief, but reading the ST motive and ST relieved
            // value.
            var itensDesoneradoSt = Itens.OfType<IItemDocumentoFiscalProduto>().Select(x => (IPercentual)x.Percentual).OfType<IPercentualDesoneradoSubstituicaoTributaria>().Where(x => x.MotivoDesoneracaoIcmsSt.HasValue);
            // As above, only the first ST motive group is written; others are dropped.
            MotivoDesoneradoSt = itensDesoneradoSt.GroupBy(x => new { Codigo = ((CodigoDescricao)x.MotivoDesoneracaoIcmsSt).Codigo, Descricao = ((CodigoDescricao)x.MotivoDesoneracaoIcmsSt)?.Descricao }, (motivoDesoneracaoIcms, itensMotivo) => string.Format("Valor Dispensado {0:c2}, ", itensMotivo.Sum(s => s.ValorDesoneradoIcmsSt)) + string.Format("Motivo da Desoneração do ICMS ST: {0}-{1}.", motivoDesoneracaoIcms.Codigo, motivoDesoneracaoIcms.Descricao)).FirstOrDefault();
        }
    }
}
