/*
 * Models a purchase invoice as an entry movement. The constructor passes the shared invoice data
 * to the NotaFiscal base, then stores the access key and sub-series. It spreads the total
 * additional cost over the eligible items and wraps a given SPED period in a
 * NotaFiscalExtemporanea. It also registers a non-empty access key as search information.
 * TotalCustoAdicional sums the same items again, so it reads back what the spread assigned.
 * IniciarFactory passes the sub-series and period back to the movement factory, using
 * DateTime.MinValue when no late-invoice record exists, the same marker the constructor tests for.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Veiculos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas
{
    public class NotaFiscalCompra : NotaFiscal, IMovimentacaoEntrada, ITipoMovimento
    {
        public NotaFiscalCompra(long numero, DateTime dataHoraEmissao, PessoaHistorico pessoa, PessoaHistorico empresa,
            IEnumerable<IItemDocumentoFiscal> itens, decimal totalDescontoAplicado, decimal totalOutrasDespesas,
            string nomeUsuario, ModalidadeFrete modalidadeFrete, decimal totalSeguro, string observacao,
            bool utilizouCashback, decimal valorCashbackUtilizado, ModeloDocumentoFiscal modelo, string serie,
            Pagamento pagamentoRecebimento, DateTime dataHoraEntradaSaida, string dadosAdicionais,
            PessoaHistorico transportadora, Veiculo veiculo, IEnumerable<Volume> volumes, string chaveAcesso,
            FinalidadeEmissaoNFe finalidadeEmissaoNFe, INaturezaOperacao naturezaOperacao, string subSerie,
            string observacaoDocumentoImportado, IEnumerable<MovimentacaoReferenciada> movimentacoesReferenciadas,
            DateTime periodoApuracaoSpedFiscalNotaFiscalExtemporanea, IEnumerable<Autorizacao> autorizacoes,
            decimal totalCustoAdicional, TipoNotaCredito tipoNotaCredito, TipoNotaDebito tipoNotaDebito,
            bool gerarRegistroAjusteEInformacaoValores, bool importouXml, bool ativo, TimeSpan versao, ObjectId id = default(ObjectId))
            : base(numero, dataHoraEmissao, pessoa, empresa, itens, totalDescontoAplicado, totalOutrasDespesas,
                nomeUsuario, modalidadeFrete, totalSeguro, observacao, utilizouCashback, valorCashbackUtilizado, modelo,
                serie, pagamentoRecebimento, dataHoraEntradaSaida, dadosAdicionais, transportadora, veiculo, volumes,
                finalidadeEmissaoNFe, naturezaOperacao, observacaoDocumentoImportado, movimentacoesReferenciadas,
                autorizacoes, tipoNotaCredito, tipoNotaDebito, gerarRegistroAjusteEInformacaoValores, importouXml, ativo,
                versao, id)
        {
            ChaveAcesso = chaveAcesso;
            SubSerie = subSerie;
            // Ratear gets a getter and a setter for each item's CustoAdicional and runs after the
            // base constructor has filled Itens. Only non-cancelled items that implement the
            // additional-cost interface take part, which is the same filter TotalCustoAdicional
            // uses.
            ItemHelper.Ratear(Itens.OfType<IItemDocumentoFiscalEntradaProdutoCustoAdicional>().Where(x => !x.Cancelado), x => x.CustoAdicional, (item, valor) => item.SetarCustoAdicional(valor),
                totalCustoAdicional);
            // DateTime.MinValue means no late-filing period. In that case the property stays null
            // and ObterPeriodoApuracaoSpedFiscalNotaFiscalExtemporanea returns MinValue again, so
            // the value round-trips through the factory.
            if (periodoApuracaoSpedFiscalNotaFiscalExtemporanea != DateTime.MinValue)
            {
                NotaFiscalExtemporanea = new NotaFiscalExtemporanea(periodoApuracaoSpedFiscalNotaFiscalExtemporanea);
            }
            // A null or empty access key is not added to the search information.
            if (!string.IsNullOrEmpty(ChaveAcesso))
            {
                AdicionarInformacaoPesquisa(ChaveAcesso);
            }
        }

        public NotaFiscalCompra()
        {
        }

        public override TipoMovimentacao Tipo => TipoMovimentacao.NotaFiscalCompra;

        public virtual string ChaveAcesso { get; protected set; }

        /// <summary>
        /// Null when the base PagamentoRecebimento is absent or holds a type other than Pagamento.
        /// </summary>
        public virtual Pagamento Pagamento => PagamentoRecebimento as Pagamento;

        public virtual string SubSerie { get; protected set; }

        public virtual NotaFiscalExtemporanea NotaFiscalExtemporanea { get; protected set; }

        public override DateTime ObterDataEfetivacao()
        {
            // For a purchase, the effective date is the entry/exit date rather than the issue
            // date.
            var dataBase = DataHoraEntradaSaida;

            return dataBase;
        }

        public virtual DateTime ObterPeriodoApuracaoSpedFiscalNotaFiscalExtemporanea()
        {
            // The local copy is checked for null before it is read, so the method never
            // dereferences a missing late-invoice record.
            var notaFiscalExtemporanea = NotaFiscalExtemporanea;
            if (notaFiscalExtemporanea == null)
            {
                return DateTime.MinValue;
            }
            return notaFiscalExtemporanea.PeriodoApuracaoSpedFiscal;
        }

        // Possui o setter ".SetarCustoAdicional" que é usado no rateio custo adicional
        public virtual decimal TotalCustoAdicional => HelperDecimal.ArredondarParaDuasCasasDecimais(
            Itens.Where(x => !x.Cancelado)
                .OfType<IItemDocumentoFiscalEntradaProdutoCustoAdicional>()
                .Sum(x => x.CustoAdicional));

        protected override MovimentacaoFactory IniciarFactory(string nomeUsuario)
        {
            return base.IniciarFactory(nomeUsuario)
                .SetarSubSerie(SubSerie)
                .SetarPeriodoApuracaoSpedFiscalNotaFiscalExtemporanea(ObterPeriodoApuracaoSpedFiscalNotaFiscalExtemporanea());
        }

        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis
        {
            get
            {
                var situacoesDisponiveis = new List<SituacaoMovimentacao>();

                // A converted invoice offers no transitions at all, whatever its current
                // situation.
                if (Convertida)
                {
                    return situacoesDisponiveis;
                }

                // A waiting invoice can be concluded only once it has a positive number. For
                // example, Numero 0 in Aguardando yields an empty list.
                if (Numero.IsNotNull() && Numero > 0 && Situacao.Is<Aguardando>())
                {
                    situacoesDisponiveis.Add(new Concluido());
                }

                // Only a concluded invoice can be cancelled. A cancelled invoice, or one still
                // waiting without a number, gets no options.
                if (Situacao.Is<Concluido>())
                {
                    situacoesDisponiveis.Add(new Cancelado());
                }

                return situacoesDisponiveis;
            }
        }
    }
}
