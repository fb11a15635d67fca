/*
 * Models a fiscal coupon sale on top of DocumentoFiscal and derives its totals from the
 * coupon-item lines. SubTotalR, DescontoR and TotalR build on each other from the item collection.
 * Effectivation and both cancellation paths first call the base document and then settle
 * installments, write history or raise a domain event. ObterItensArquivoReducaoZ turns each coupon
 * item into a PAF-ECF export item, and ObterValorTroco works out change from the payment amounts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.EnvioArquivoPafEcf;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class CupomFiscal : DocumentoFiscal, IMovimentacaoSaida, Entradas.ITipoMovimento, IMovimentacaoPagamento, IMovimentacaoConvenio, IMovimentacaoComissaoSubsidiada, IMovimentacaoTicket
    {

        #region Propriedades

        #region Públicas
        [Index("DataMovimento")]
        public virtual DateTime DataMovimento { get; protected set; }
        public virtual string NumeroFabricacao { get; protected set; }
        public virtual string MFAdicional { get; protected set; }
        public virtual string ModeloEcf { get; protected set; }
        public virtual int NumeroUsuario { get; protected set; }
        public virtual int NumeroSequencialEcf { get; protected set; }
        /// <summary>
        /// Ccf is not stored separately; it reads the base document's Numero.
        /// </summary>
        public virtual long Ccf => Numero;
        public virtual int Coo { get; protected set; }
        /// <summary>
        /// Mirrors DataHoraEmissao, so both always return the same instant.
        /// </summary>
        public virtual DateTime DataInicioEmissao => DataHoraEmissao;
        public virtual int GnfCcd { get; protected set; }
        public override TipoMovimentacao Tipo => TipoMovimentacao.CupomFiscal;
        public virtual string NomeUsuario { get; protected set; }
        public virtual IEnumerable<ItemPagamento> Pagamentos { get; protected set; }
        public virtual int NumeroPdvScanntech { get; protected set; }
        public virtual bool ComissaoSubsidiada { get; protected set; }
        /// <summary>
        /// Only entries of Itens that implement IItemCupomFiscal appear here, so other item kinds
        /// never reach SubTotalR or the export.
        /// </summary>
        public virtual IEnumerable<IItemCupomFiscal> ItensCupomFiscal => Itens.OfType<IItemCupomFiscal>();
        /// <summary>
        /// Cancelled items are skipped: items of 10.00 and 5.00, with the second cancelled, give
        /// 10.00.
        /// </summary>
        public virtual decimal SubTotalR => ItensCupomFiscal.Where(x => !x.Cancelado).Sum(x => x.TotalR);
        /// <summary>
        /// Example: SubTotalR 10.00 plus applied other expenses 2.00 minus DescontoR 1.50 gives
        /// 10.50.
        /// </summary>
        public virtual decimal TotalR => (SubTotalR + TotalOutrasDespesasAplicado) - DescontoR;
        /// <summary>
        /// Sums DescontoProporcional over every entry in Itens, cancelled ones included, and rounds
        /// only once at the end.
        /// </summary>
        public virtual decimal DescontoR => Itens.Sum(x => x.DescontoProporcional).ArredondarParaDuasCasasDecimais();
        public virtual PessoaHistorico Convenio { get; protected set; }
        public virtual DadosVeiculoMaquinaEquipamento DadosVeiculoMaquinaEquipamento { get; protected set; }

        #endregion

        #region Navegação de Propriedades

        public virtual MovimentacaoReferenciada MovimentacaoReferenciada { get; protected set; }

        #endregion

		#region ICupomFiscal

		public virtual IEnumerable<string> Tickets { get; protected set; }

		#endregion
		#endregion

		#region Métodos

		#region Privados

		#endregion
		#region Públicos

		public virtual CupomFiscal PreencherMovimentacaoReferenciada(Movimentacao movimentacao)
        {
            // A cancelled source movement clears the reference to null. Otherwise Pessoa and its
            // EnderecoPrincipal are read without null checks, so both must be present, and a
            // missing municipality becomes an empty string.
            MovimentacaoReferenciada = movimentacao.Situacao is Cancelado
                ? null
                : FluentFactory<MovimentacaoReferenciadaFactory>.Init().SetarNumero(movimentacao.Numero)
                    .SetarDataHoraEmissao(movimentacao.DataHoraEmissao)
                    .SetarNomePessoa(movimentacao.Pessoa.Nome)
                    .SetarMunicipioPessoa(movimentacao.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty)
                    .SetarBairroPessoa(movimentacao.Pessoa.EnderecoPrincipal.Bairro)
                    .SetarMovimentacaoReferencia(movimentacao.Id.ToString())
                    .SetarTipo(movimentacao.Tipo)
                    .SetarTotal(movimentacao.Total)
                    .Criar();
            // Returns the same instance so calls can be chained.
            return this;
        }

        public override void Efetivar(string nomeUsuario = null)
        {
            // The nomeUsuario argument is ignored; the base receives the NomeUsuario already
            // stored on the coupon.
            base.Efetivar(NomeUsuario);
        }

        public override void EfetivarPagamentoRecebimento(string nomeUsuario)
        {
            // Installments are effectivated first with the coupon number as text. The cash
            // installments are then settled at the emission time.
            PagamentoRecebimento.EfetivarParcelas(nomeUsuario, Numero.ToString(), false);
            PagamentoRecebimento.ExecutarProcessoQuitarParcelasAVistaCupomFiscal(nomeUsuario, DataHoraEmissao);
        }

        public virtual void SetarSituacaoCancelado(string nomeUsuario, Autorizacao autorizacao)
        {
            NomeUsuario = nomeUsuario;
            // Builds a new list from the current authorizations, treating null as empty, and
            // appends the given one.
            Autorizacoes = new List<Autorizacao>(Autorizacoes.ToListEmptyWhenNull()) { autorizacao };
            // Only sets the state; unlike the Cancelar overloads it raises no event and writes no
            // history.
            Situacao = new Cancelado();
        }
        public override void Cancelar(Movimentacao movimentacao)
        {
            base.Cancelar(movimentacao);

            // The argument must be a CupomFiscal; any other type yields null and the next line
            // throws.
            var cupom = movimentacao as CupomFiscal;

            // Takes over the authorizations of the coupon that was passed in.
            Autorizacoes = cupom.Autorizacoes;

            // When an authorization has right code 19, the observation names the user of the first
            // such authorization; otherwise it uses the plain text.
            AdicionarHistorico(FluentFactory<HistoricoFactory>.Init()
                .SetarNomeUsuario(cupom.NomeUsuario)
                .SetarObservacao(Autorizacoes.Any(x => x.Direito.Codigo.Equals(19))
                    ? string.Format("Cancelamento cupom fiscal. Autorizado por {0}", Autorizacoes.FirstOrDefault(x => x.Direito.Codigo.Equals(19)).NomeUsuario)
                    : "Cancelamento cupom fiscal")
                .SetarSituacaoMovimentacao(4)
                .Criar());

            // This overload raises CancelouUltimoCupomFiscalEvent, not the event raised by the
            // overload below.
            DomainEvent.Raise(new CancelouUltimoCupomFiscalEvent(this));
        }
        public override void Cancelar(Autorizacao autorizacao = null)
        {
            base.Cancelar(autorizacao);
            // Raised only after the base cancellation has run.
            DomainEvent.Raise(new CancelouCupomFiscalEvent(this));
        }
        public override DateTime ObterDataEfetivacao()
        {
            // The effectivation date is DataMovimento, not the emission timestamp.
            return DataMovimento;
        }

        #endregion

        #region Virtuais
        /// <summary>
        /// An empty sequence, so no state transitions are offered for a coupon.
        /// </summary>
        public override IEnumerable<SituacaoMovimentacao> SituacoesDisponiveis => Enumerable.Empty<SituacaoMovimentacao>();
        /// <summary>
        /// Adds up only the installments flagged AVista, reading them through the
        /// IPagamentoRecebimento interface.
        /// </summary>
        public virtual decimal ValorAVista => ((IPagamentoRecebimento)PagamentoRecebimento)
            .Parcelas.Where(parcela => parcela.AVista)
            .Sum(parcela => parcela.Valor);

        /// <summary>
        /// Yields one export item per coupon item. Cancelado is true if the item or the whole
        /// coupon is cancelled. A barcode is sent only when the product is a ProdutoHistorico whose
        /// barcode is valid, and is otherwise empty.
        /// </summary>
        public virtual IEnumerable<EnvioPafEcfItem> ObterItensArquivoReducaoZ()
        {
            return ItensCupomFiscal.Select(a => EnvioPafEcfItem.Criar().ComTributacao(a.Tributacao)
                .ComAliquotaEcf(TotalizadorParcial.ObterAliquotaEcf(a))
                .ComCodigoInterno(a.ProdutoServico.CodigoInterno)
                .ComIsServico(a.ProdutoServico.Tipo == TipoProdutoServico.Servico)
                .ComDescricao(a.ProdutoServico.Descricao)
                .ComSiglaUnidadeMedida(a.ProdutoServico.UnidadeMedida.Sigla)
                .ComQuantidade(a.Quantidade)
                .ComTotalDesconto(a.TotalDesconto)
                .ComTotalOutrasDespesas(a.TotalOutrasDespesas)
                .ComCancelado(a.Cancelado || Situacao is Cancelado)
                .ComTotal(a.Total)
                .ComCodigoBarras(a.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarrasValido ?? false
                        ? a.ProdutoServico.To<ProdutoHistorico>()?.CodigoBarras
                        : string.Empty)
                .ComCodigoEspecificadorSubstituicaoTributaria(
                    a.To<IItemDocumentoAuxiliarProduto>()?.CodigoEspecificadorSubstituicaoTributaria)
                .ComNcm(a.NCMNBS.Codigo)).ToListEmptyWhenNull();
        }

        public virtual decimal ObterValorTroco()
        {
            // Change is the typed total minus the applied total when the typed total is larger,
            // and zero otherwise, including when Pagamentos is null. Example: typed 50.00 against
            // 42.30 applied gives 7.70.
            return Pagamentos is null ? decimal.Zero : Pagamentos.Sum(x => x.ValorDigitado) > (Pagamentos?.Sum(x => x.Valor) ?? decimal.Zero) ? Pagamentos.Sum(x => x.ValorDigitado) - (Pagamentos?.Sum(x => x.Valor) ?? decimal.Zero) : decimal.Zero;
        }
        #endregion
		#region Estáticos
        #endregion
		#endregion
    }
}
