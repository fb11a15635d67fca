/*
 * Builds a Registro62 accounting-file record from one fiscal document item and an operation nature
 * string. Callers start with Criar, then set the item and nature through ComItem and
 * ComNaturezaOperacao, which each return a new builder carrying both current values.
 * CriarRegistro62 then makes the record. Quantity, total and discount come straight from the item.
 * ICMS, ICMS-ST and IPI values are read through To conversions to product, percentage and IPI
 * types, and fall back to zero when a conversion yields null. Several record fields are fixed to
 * null or zero.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
    public class Registro62Builder
    {
        public virtual IItemDocumentoFiscal Item { get; protected set; }
        
        public virtual string NaturezaOperacao { get; protected set; }
        
        /// <summary>
        /// Only Criar uses this constructor, so a new builder starts with a null Item and
        /// NaturezaOperacao. Calling CriarRegistro62 before ComItem would dereference the null
        /// Item.
        /// </summary>
        private Registro62Builder() { }
        
        private Registro62Builder(IItemDocumentoFiscal item, string naturezaoperacao)
        {
            this.Item = item;
            this.NaturezaOperacao = naturezaoperacao;
        }
        
        /// <summary>
        /// Copies the current Item and NaturezaOperacao into a new instance. The setters have
        /// already changed this instance too, so the old builder and the returned one hold the same
        /// values at that moment.
        /// </summary>
        protected virtual Registro62Builder Build()
        {
            return new Registro62Builder(this.Item, this.NaturezaOperacao);
        }
        
        public static Registro62Builder Criar()
        {
            return new Registro62Builder();
        }
        
        /// <summary>
        /// Chained calls such as Criar().ComItem(i).ComNaturezaOperacao(n) keep the item, because
        /// each Build copies both properties forward.
        /// </summary>
        public virtual Registro62Builder ComItem(IItemDocumentoFiscal item)
        {
            this.Item = item;
            return this.Build();
        }
        
        public virtual Registro62Builder ComNaturezaOperacao(string naturezaoperacao)
        {
            this.NaturezaOperacao = naturezaoperacao;
            return this.Build();
        }
        
        public virtual Registro62 CriarRegistro62()
        {
            // CST codes are zero-padded, so an ICMS situation code 60 becomes "060" and an IPI
            // code 5 becomes "05". Unlike the numeric fields, these strings have no ?? fallback
            // and pass null when the product conversion is null. Item.OperacaoFiscal.Cfop and the
            // product's Percentual and IPI are read without null checks. Item.Quantidade feeds
            // both the quantity and the unit-standard quantity. The ST aliquot field receives
            // PercentualMva.
            return Registro62.Criar()
                .ComQuantidade(this.Item.Quantidade)
                .ComQuantidadeCancelada(decimal.Zero)
                .ComValorTotalItem(this.Item.Total)
                .ComDesconto(this.Item.TotalDesconto)
                .ComCstIcms(this.Item.To<IItemDocumentoFiscalProduto>()?.Percentual.SituacaoTributaria
                    .Codigo.ToString("000"))
                .ComCfop(this.Item.OperacaoFiscal.Cfop.Codigo)
                .ComNaturezaOperacao(this.NaturezaOperacao)
                .ComBaseCalculoIcms(this.Item.To<IItemDocumentoFiscalProduto>()?.Percentual
                    .To<IPercentualTributado>()?.ValorBaseCalculo ?? decimal.Zero)
                .ComAliquotaIcms(this.Item.To<IItemDocumentoFiscalProduto>()?.Percentual
                    .To<IPercentualTributado>()?.PercentualIcms ?? decimal.Zero)
                .ComIcmsDebitadoCreditado(this.Item.To<IItemDocumentoFiscalProduto>()?.Percentual
                    .To<IPercentualTributado>()?.Valor ?? decimal.Zero)
                .ComBaseCalculoIcmsSt(this.Item.To<IItemDocumentoFiscalProduto>()?.Percentual
                    .To<IPercentualSubstituicaoTributaria>()?.ValorBaseCalculoSt ?? decimal.Zero)
                .ComAliquotaIcmsSt(this.Item.To<IItemDocumentoFiscalProduto>()?.Percentual
                    .To<IPercentualSubstituicaoTributaria>()?.PercentualMva ?? decimal.Zero)
                .ComValorIcmsSt(this.Item.To<IItemDocumentoFiscalProduto>()?.Percentual
                    .To<IPercentualSubstituicaoTributaria>()?.ValorSt ?? decimal.Zero)
                .ComPeriodoApuracaoIpi(null)
                .ComCstIpi(this.Item.To<IItemDocumentoFiscalProduto>()?.IPI.CstIPI.Codigo.ToString("00"))
                .ComCodigoEnquadramentoIpi(this.Item.To<IItemDocumentoFiscalProduto>()?.IPI.CodigoEnquadramentoIPI.ToString())
                .ComBaseCalculoIpi(
                    this.Item.To<IItemDocumentoFiscalProduto>()?.IPI.To<IIPITributado>()?.ValorBaseCalculo ?? decimal.Zero)
                .ComAliquotaIpi(
                    this.Item.To<IItemDocumentoFiscalProduto>()?.IPI.To<IIPITributado>()?.PercentualIpi ?? decimal.Zero)
                .ComCodigoSeloControleIpi(null)
                .ComClasseEnquadramentoIpi(null)
                .ComValorUnidadePadrao(this.Item.To<IItemDocumentoFiscalProduto>()?.IPI.To<IIPITributadoPorUnidade>()?.ValorUnidadeIpi ?? decimal.Zero)
                .ComQuantidadeProdutosNaUnidadePadraoTributacao(this.Item.Quantidade)
                .ComEnquadramentoPis(null)
                .ComEnquadramentoCofins(null)
                .ComDesmembramentoContabil(null)
                .ComCodigoClassificacaoEnergiaOuTelecomunicacoes(null)
                .ComTipoReceitaEnergiaTelecomunicacoes(null)
                .ComCnpjParticipante(null)
                .ComComunicacaoTelecomunicacao(decimal.Zero);
        }
    }
}
