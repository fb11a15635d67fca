/*
 * Builds accounting "5100" records from fiscal documents and appends them to the file held by the
 * ArquivoDominioBuilder singleton. A caller gets a builder from Criar, supplies movements with
 * ComMovimentacoes, then calls CriarRegistros5100 on the returned builder. For each
 * DocumentoFiscal, the builder looks up the payments of that document's parcels and keeps only the
 * settled ones. It maps each settled payment to a Registro5100 that nests one Registro5110, which
 * in turn nests one Registro5120.
 */
#region

using System.Collections;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;

#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro5100Builder
    {

        #region Construtores

        private Registro5100Builder()
        {
        }

        /// <summary>
        /// Used by Build to carry the current movements into a fresh instance.
        /// </summary>
        private Registro5100Builder(IEnumerable<Movimentacao> movimentacoes)
        {
            this.Movimentacoes = movimentacoes;
        }

        #endregion

        #region Propriedades

        public virtual IEnumerable<Movimentacao> Movimentacoes { get; protected set; }

        #endregion

        #region Metodos

        public static Registro5100Builder Criar()
        {
            return new Registro5100Builder();
        }

        protected virtual Registro5100Builder Build() { return new Registro5100Builder(Movimentacoes); }

        /// <summary>
        /// Stores the movements on this instance and also returns a new builder holding the same
        /// sequence, so either object can be used afterwards.
        /// </summary>
        public virtual Registro5100Builder ComMovimentacoes(IEnumerable<Movimentacao> movimentacoes)
        {
            this.Movimentacoes = movimentacoes;
            
            return this.Build();
        }

        /// <summary>
        /// The returned sequence is deferred LINQ, so each Registro5100 is built only when the
        /// caller enumerates it. A document with three parcels, of which two are Quitada, yields
        /// two records.
        /// </summary>
        private IEnumerable<Registro5100> ConvertMovimentacaoInRegistro5100(DocumentoFiscal movimentacao)
        {

            var parcelas =
                movimentacao.PagamentoRecebimento.Parcelas.Select(x => x.Id);


            var parcelasPagamento = ArquivoDominioBuilder.GetInstance().ActionObterPagamentosPorId(parcelas);

            return parcelasPagamento
                .Where(x => x.Situacao.Is<Quitada>())
                .Select(pagamento =>
                            Registro5100.Criar()
                            .ComSerieNota(movimentacao.Serie)
                            .ComSubserieNota(movimentacao.To<NotaFiscalCompra>()?.SubSerie)
                            .ComNumeroDocumento(movimentacao.Numero.ToString())
                            .ComDataVencimentoParcela(pagamento.Vencimento)
                            .ComDataPagamentoParcela(pagamento.DataQuitacao)
                            .ComValorRecebido(pagamento.ValorQuitacao)
                            .ComValorJuros(pagamento.Acrescimo)
                            .ComValorDesconto(pagamento.Desconto)
                            .ComCnpjFornecedor(movimentacao.Pessoa.CpfCnpj)
                            .ComRegistro5110(CriarRegistro5110(pagamento)));

        }

        /// <summary>
        /// Debits the payment's chart-of-accounts code for the settled amount.
        /// </summary>
        private Registro5110 CriarRegistro5110(ParcelaPagamento pagamento)
        {

            return Registro5110.Criar()
                             .ComDataLancamento(pagamento.DataQuitacao)
                             .ComContaContabilDebito(pagamento.PlanoConta.CodigoContabil)
                             .ComValorLancamento(pagamento.ValorQuitacao)
                             .ComDescricaoHistoricoContabil(pagamento.Descricao)
                             .ComRegistro5120(this.CriarRegistro5120(pagamento));
        }

        /// <summary>
        /// Allocates the whole settled amount to a single cost centre.
        /// </summary>
        private Registro5120 CriarRegistro5120(ParcelaPagamento pagamento)
        {

            return Registro5120.Criar()
                               .ComCodigoCentroCustoDebito(pagamento.CentroCusto.CodigoUnico)
                               .ComValorRateio(pagamento.ValorQuitacao);

        }

        /// <summary>
        /// Requires ComMovimentacoes to have been called first; otherwise Movimentacoes is null and
        /// OfType throws.
        /// </summary>
        public virtual void CriarRegistros5100()
        {
            ArquivoDominioSistemas dominioSistemas = ArquivoDominioBuilder.GetInstance().GetArquivo();

            // Movements that are not a DocumentoFiscal are skipped.
            foreach (var movimentacao in Movimentacoes.OfType<DocumentoFiscal>())
            {
                dominioSistemas.AdicionarRegistro5100(this.ConvertMovimentacaoInRegistro5100(movimentacao));
            }
        }

        #endregion

    }
}
