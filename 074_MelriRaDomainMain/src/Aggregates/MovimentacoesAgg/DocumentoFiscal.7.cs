/*
 * Part of DocumentoFiscal that builds the tax observation texts, reads cancellation, denial and
 * contingency facts from the status history, and maps the document's situation and payment to
 * Fortes Fiscal enums and PH invoice codes. Observations are built by summing item values, and the
 * results are written into ObervacaoImposto and ObervacaoFiscal.
 * ObterSituacaoDocumentoFortesFiscal combines Denegado, ObterDataHoraCancelamento and
 * ObterDataEfetivacao to classify a document. Cost center and account codes are read from the last
 * history entry of the first payment parcel.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.ModelosDocumentos;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscal : DocumentoAuxiliar, IMovimentacaoEfetivacao, IMovimentacaoPagamentoRecebimento
    {
        /// <summary>
        /// Leaves ObervacaoImposto untouched when ValorImpostosProdutos is zero. Otherwise it
        /// rebuilds the text from scratch, adding each tax part only when that tax is nonzero. For
        /// example, a total of 10 with PISPASEP 3, ICMS 0 and ISS 0 gives the currency-formatted
        /// total, then "Fed 3,00" (or "Fed 3.00", depending on culture), then the IBPT source and
        /// key.
        /// </summary>
        protected virtual void AdicionarObservacaoValorAproximadoImposto()
        {
            if (this.ValorImpostosProdutos == 0)
                return;

            var observacaoValorAproximadoImposto = $"Val Aprox {this.ValorImpostosProdutos:c2} ";

            if (this.PISPASEP != 0)
                observacaoValorAproximadoImposto += $"Fed {this.PISPASEP:n2} ";

            if (this.ICMS != 0)
                observacaoValorAproximadoImposto += $"Est {this.ICMS:n2}";

            if (this.ISS != 0)
                observacaoValorAproximadoImposto += $"Mun {this.ISS:n2}";

            observacaoValorAproximadoImposto += $" Fonte {this.FonteIBPT} {this.ChaveIBPT}; ";

            this.ObervacaoImposto = observacaoValorAproximadoImposto;
        }

        /// <summary>
        /// Collects the Percentual of every product item once, so both sums below reuse the same
        /// list. Only percentuals that implement the prior substitution-tax interface contribute.
        /// </summary>
        private void AdicionarObservacaoIcmsRetidoConvenio110()
        {
            var percentuaisProdutos = this.Itens
                .OfType<IItemDocumentoFiscalProduto>()
                .Select(f => f.Percentual)
                .ToListEmptyWhenNull();

            var baseCalculoIcmsRetidoConvenio110 = percentuaisProdutos
                .OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                .Sum(f => f.BaseCalculoIcmsRetidoConvenio110);

            var icmsRetidoStAnteriormenteConvenio110 = percentuaisProdutos
                .OfType<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>()
                .Sum(f => f.IcmsRetidoStAnteriormenteConvenio110);

            // Both sums zero overwrites ObervacaoFiscal with an empty string, clearing any earlier
            // text. A nonzero value in either sum writes both, formatted as currency.
            this.ObervacaoFiscal = (baseCalculoIcmsRetidoConvenio110 == 0 && icmsRetidoStAnteriormenteConvenio110 == 0) 
                ? string.Empty :$"ICMS retido na fonte Conv 110/07 - BC {baseCalculoIcmsRetidoConvenio110:c2} - ICMS retido {icmsRetidoStAnteriormenteConvenio110:c2};";
        }

        /// <summary>
        /// The effectivation date is the document's Data. ObterSituacaoDocumentoFortesFiscal
        /// subtracts it from the cancellation time.
        /// </summary>
        public virtual DateTime ObterDataEfetivacao()
        {
            return this.Data;
        }

        public virtual DateTime ObterDataHoraCancelamento()
        {
            // Takes the first cancelled entry in the order Historicos enumerates, not the latest
            // one.
            var primeiroHistoricoCancelado = Historicos.FirstOrDefault(f => f.StatusNFe.IsCancelado());

            // DateTime.MinValue marks "never cancelled". Subtracting Data from it gives a negative
            // span, which the Fortes mapping treats as within 24 hours.
            if (primeiroHistoricoCancelado == null)
                return DateTime.MinValue;

            return primeiroHistoricoCancelado.Data;
        }

        /// <summary>
        /// Processa a conversão do documento fiscal.
        /// </summary>
        /// <param name="situacaoMovimentacaoConvertida">Situação da movimentação que será convertida.</param>
        public override void ProcessarConversao(int situacaoMovimentacaoConvertida)
        {
            base.ProcessarConversao(situacaoMovimentacaoConvertida);

            // Base conversion runs first, and only a converted situation of 2 creates the payment.
            if(situacaoMovimentacaoConvertida == 2)
            {
                this.AdicionarPagamentoRecebimento();
            }
        }

        public virtual void ReEfetivarEstoque(IEnumerable<ObjectId> estoques)
        {
            // Documents in any situation other than these three are ignored.
            if (!(Situacao is Cancelado) && !(Situacao is Concluido) && !(Situacao is Contingencia))
                return;

            var situacaoAntiga = Situacao;

            // A cancelled document is switched to Concluido for a first pass, then restored to
            // Cancelado for a second pass. Each matching item is therefore effectivated under both
            // situations. Concluido and Contingencia documents get a single pass in their current
            // situation.
            if (situacaoAntiga is Cancelado)
                Situacao = new Concluido();

            EfetivarItensEstoques(estoques);

            if (!(situacaoAntiga is Cancelado))
                return;

            Situacao = situacaoAntiga;

            EfetivarItensEstoques(estoques);
        }

        private void EfetivarItensEstoques(IEnumerable<ObjectId> estoques)
        {
            // Only product items whose IdEstoque appears in the given collection are effectivated.
            // An empty collection effectivates nothing.
            foreach (var item in Itens.OfType<IItemDocumentoFiscalProduto>().Where(f => estoques.Contains(f.IdEstoque)))
                item.Efetivar();
        }

        public virtual bool Denegado
        {
            get
            {
                // A 104 status entry is required before any denial code counts. Without it, the
                // result is false even if other denial codes are present.
                if (!Historicos.Any(f => f.StatusNFe.IsDenegada_104()))
                    return false;

                if (Historicos.Any(f => f.StatusNFe.IsDenegada_205()))
                    return true;
                if (Historicos.Any(f => f.StatusNFe.IsDenegada_301()))
                    return true;
                if (Historicos.Any(f => f.StatusNFe.IsDenegada_302()))
                    return true;
                if (Historicos.Any(f => f.StatusNFe.IsDenegada_303()))
                    return true;
                // The final check reads StatusNFSe rather than StatusNFe, for code 202.
                return Historicos.Any(f => f.StatusNFSe.IsDenegada_202());
            }
        }

        public virtual bool EmitidaEmContingencia => Historicos.Any(f => f.StatusNFe.IsContingencia_102());

        /// <summary>
        /// Check order decides the result. A Concluido document is Normal even if denied, and
        /// denial is checked before the Inutilizado and Cancelado situations.
        /// </summary>
        public virtual SituacaoDocumento ObterSituacaoDocumentoFortesFiscal(string uf)
        {
            if (this.Situacao.Is<Concluido>())
                return SituacaoDocumento.Normal;

            if (this.Denegado)
                return SituacaoDocumento.Denegada;

            if (this.Situacao.Is<Inutilizado>())
                return SituacaoDocumento.Inutilizada;

            if (this.Situacao.Is<Cancelado>())
            {
                var diferencaData = this.ObterDataHoraCancelamento() - this.ObterDataEfetivacao();

                // Example: Data at 10:00 and cancellation at 11:00 the next day is 25 hours. That
                // yields CanceladaExtemporanea for GO or MG and Cancelada for other states.
                // Exactly 24 hours is still Cancelada.
                if (diferencaData.TotalHours <= 24)
                    return SituacaoDocumento.Cancelada;

                if (uf == "GO" || uf == "MG")
                    return SituacaoDocumento.CanceladaExtemporanea;

                return SituacaoDocumento.Cancelada;
            }

            // Only an electronic invoice with complementary purpose becomes Complementar.
            if (this.Is<NotaFiscalEletronica>() && ((NotaFiscalEletronica)this).FinalidadeEmissao.Is<NFeComplementar>())
                return SituacaoDocumento.Complementar;

            // Any auxiliary item carrying a Nota marks the document as RegimeEspecial.
            if (this.Itens.OfType<IItemDocumentoAuxiliar>().Any(f => f.Nota != null))
                return SituacaoDocumento.RegimeEspecial;

            return SituacaoDocumento.Normal;
        }


        /// <summary>
        /// Any indicator other than AVista or APrazo maps to Branco.
        /// </summary>
        public virtual TipoFatura ObterTipoFaturaFortesFiscal()
        {
            if (this.PagamentoRecebimento.IndicadorFormaPagamento.Is<AVista>())
                return TipoFatura.AVista;

            if (this.PagamentoRecebimento.IndicadorFormaPagamento.Is<APrazo>())
                return TipoFatura.APrazo;

            return TipoFatura.Branco;
        }

        public virtual int ObterTipoFaturaPH()
        {
            // The credit card check wins over the payment indicator, so a credit card payment
            // returns 3 even when it is à vista. Every other non-AVista case falls to 2.
            if (this.PagamentoRecebimento.IsCartaoCredito())
                return 3; //Cartão

            if (this.PagamentoRecebimento.IndicadorFormaPagamento.Is<AVista>())
                return 1; //a vista

            return 2; //a prazo
        }

        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            // Extends the base factory with this document's effectivation period and its
            // PagamentoRecebimento.
            return
                base.IniciarFactory(nomeUsuario)
                    .AddPeriodoEfetivacao(this)
                    .AddPagamentoRecebimento(this.PagamentoRecebimento);
        }

        public virtual string ObterCentroCustoCodigoUnico()
        {
            // Returns null when there is no PagamentoRecebimento or it has no parcels. Otherwise
            // it reads the last history entry of the first parcel, and a missing CentroCusto also
            // yields null.
            return this.PagamentoRecebimento?.Parcelas.Any() != true
                 ? null
                 : this.PagamentoRecebimento.Parcelas.FirstOrDefault().Historico.LastOrDefault().CentroCusto?.IdTituloLocal;
        }

        public virtual string ObterPlanoContaCodigoUnico()
        {
            // Uses the same null rules and parcel path as the cost center lookup, returning the
            // account code of that history entry.
            return this.PagamentoRecebimento?.Parcelas.Any() != true
                 ? null
                 : this.PagamentoRecebimento.Parcelas.FirstOrDefault().Historico.LastOrDefault().CodigoContaGerencialIdTituloLocal;
        }

        public virtual bool IsServicoExecutadoForaDoMunicipio()
        {
            // True as soon as one service item's service municipality differs from the company's
            // IBGE municipality code. A document with no service items gives false.
            return this.ItensBase.Any(a =>
                a is IItemDocumentoFiscalServico &&
                ((IItemDocumentoFiscalServico)a).CodigoMunicipioPrestacao != this.Empresa.Endereco.Municipio.CodigoIbge);
        }

        /// <summary>
        /// Keeps references whose document type is NotaFiscal, and the next method keeps those that
        /// are CupomFiscal.
        /// </summary>
        public virtual IEnumerable<MovimentacaoReferenciada> ObterNotasReferenciadas() => this.MovimentacoesReferenciadas.Where(f => f.TipoDocumentoFiscal.Is<NotaFiscal>());

        public virtual IEnumerable<MovimentacaoReferenciada> ObterCuponsReferenciados() => this.MovimentacoesReferenciadas.Where(f => f.TipoDocumentoFiscal.Is<CupomFiscal>());

        private string AdicionarValorCfop(string observacao, int cfop)
        {
            // Example: items of 100 and 50.50 with CFOP 5102 append "CFOP 5102 = R$" plus 150.50
            // in two-decimal number format. A CFOP with no items appends a zero amount.
            var valorCfop = this.Itens
                .OfType<IItemDocumentoFiscal>()
                .Where(f => f.Cfop == cfop)
                .Sum(f => f.ValorTotal);

            return observacao + $"CFOP {cfop} = R${valorCfop:n2}; ";
        }
    }
}
