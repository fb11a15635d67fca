/*
 * Sends a financial reconciliation event for a received installment whose movement is an
 * electronic fiscal document, and sends its cancellation. Conciliar loads the installment, finds
 * its movement, picks the last settled history entry, gathers card or digital wallet data, and
 * asks IConciliacaoFinanceiraService to create the event. It then checks the reply in
 * ProcessarRetorno and saves both the movement and the installment with a new history entry.
 * EstornarConciliacao follows the same lookup but sends a cancellation built from the last
 * reconciliation entry's protocol and event sequence. Whenever a lookup step finds nothing, both
 * methods return the installment's projection without sending or saving anything.
 */
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Services;
using MelriRa.Application.Main.Dto.Financeiros.ConciliacoesBancarias;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.ConciliacoesBancarias;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Services.MovimentacoesSer.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;
using MelriRa.Distributed.Wcf.Core.Policys;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using Historico = MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Historico;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    /// <summary>
    /// Application service that keeps the inherited CRUD and activation behaviour for
    /// ConciliacaoFinanceira and adds the event sending for installments.
    /// </summary>
    public class ConciliacaoFinanceiraAppService :
        CrudAtivarDesativarAppService<ConciliacaoFinanceira, ConciliacaoFinanceiraDto>,
        IConciliacaoFinanceiraAppService
    {
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> 
            _parcelaRecebimentoRepositoryRead;
        private readonly IParcelaRecebimentoRepositoryWrite _parcelaRecebimentoRepositoryWrite;
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IConciliacaoFinanceiraService _conciliacaoFinanceiraService;
        /// <summary>
        /// The ConciliacaoFinanceira repositories go to the base class; the installment and
        /// movement repositories are used only by the reconciliation methods below.
        /// </summary>
        public ConciliacaoFinanceiraAppService(
            IRepositoryRead<ConciliacaoFinanceira> 
                conciliacaoFinanceiraRepositoryRead,
            IRepositoryWrite<ConciliacaoFinanceira> 
                conciliacaoFinanceiraRepositoryWrite,
            IConciliacaoFinanceiraService 
                conciliacaoFinanceiraService,
            IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
            IMovimentacaoRepositoryRead movimentacaoRepositoryRead,
            IParcelaRecebimentoRepositoryWrite parcelaRecebimentoRepositoryWrite,
            IMovimentacaoRepositoryWrite movimentacaoRepositoryWrite)
            : base(conciliacaoFinanceiraRepositoryRead, conciliacaoFinanceiraRepositoryWrite)
        {
            _conciliacaoFinanceiraService = conciliacaoFinanceiraService;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _movimentacaoRepositoryRead = movimentacaoRepositoryRead;
            _parcelaRecebimentoRepositoryWrite = parcelaRecebimentoRepositoryWrite;
            _movimentacaoRepositoryWrite = movimentacaoRepositoryWrite;
        }

        /// <summary>
        /// Converts between entity and DTO by delegating to ConciliacaoFinanceiraProjection; the
        /// base class calls these overrides for its CRUD operations.
        /// </summary>
        protected override ConciliacaoFinanceira Morfar(ConciliacaoFinanceiraDto dto)
        {
            return ConciliacaoFinanceiraProjection.Morfar(dto);
        }
        protected override ConciliacaoFinanceiraDto Projetar(ConciliacaoFinanceira objeto)
        {
            return ConciliacaoFinanceiraProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<ConciliacaoFinanceiraDto> Projetar(IEnumerable<ConciliacaoFinanceira> lista)
        {
            return ConciliacaoFinanceiraProjection.ProjectedAsCollectionDto(lista);
        }
        
        /// <summary>
        /// The flag is passed on to RetornarFormaPagamento.Obter, which uses it to choose the
        /// payment form sent with the event. Each early return projects the installment as it was
        /// loaded.
        /// </summary>
        public async Task<RecebimentoDto> Conciliar(string parcelaReferencia, bool gerarNovosCodigosPagamentoNt2020006)
        {
            var parcelaBase =
                _parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Id, parcelaReferencia.TryParseReferencia());

            if (!parcelaBase.IsNotNull()) return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));

            // Only this installment's own Referencia is searched, so the movement query takes a
            // one-element list.
            var codigos = new List<long> { parcelaBase.Referencia };

            var movimentacoes =
                _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.PorMovimentacaoPagamentoRecebimentoEReferencia(codigos)).ToList();

            if (!movimentacoes.Any()) return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));

            // The last settled entry wins, so a later settlement is the one reported. Its value,
            // payment kind and card data feed the event.
            var historicoQuitada = parcelaBase.Historico.LastOrDefault(x => x.Is<IHistoricoQuitado>());

            if (!historicoQuitada.IsNotNull()) return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));
            
            // When several movements match, only the first is used.
            var movimentacao = movimentacoes.FirstOrDefault();

            // The event can only be built from a movement that is an electronic fiscal document;
            // other movement types end the method here.
            var documento = movimentacao.To<IDocumentoFiscalEletronico>();

            if (!documento.IsNotNull()) return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));

            // The sequence is incremented before sending so the event carries a new number. The
            // movement is saved after success here, or inside ProcessarRetorno on status 573; any
            // other failure throws before the incremented value is saved by this method.
            movimentacao.IncrementarSequenciaEvento();  
            var sequenciaEvento = movimentacao.SequenciaEvento;                             
            // The user identity is built from the company reference and the user name on the
            // movement's last history entry, and is used both for sending and for the new history
            // entry.
            var usuario = new UsuarioIdentity(movimentacao.EmpresaReferencia.ToString(), movimentacao.Historicos.LastOrDefault().NomeUsuario, null, new Dictionary<string, string[]>());
            var informacaoPagamento = RetornarInformacaoPagamento(historicoQuitada);

            // A zero and a null are passed in two argument slots. A missing card info yields null
            // CNPJ, bandeira 0 and null authorization. The company's CpfCnpj and UF are passed
            // twice.
            var retorno = _conciliacaoFinanceiraService.CriarEconf(documento, 
                        usuario, 0, RetornarFormaPagamento.Obter(historicoQuitada.EspeciePagamento, gerarNovosCodigosPagamentoNt2020006), 
                        null, historicoQuitada.Valor, 
                        parcelaBase.DataQuitacao, sequenciaEvento, 
                        movimentacao.Empresa.CpfCnpj, movimentacao.Empresa.EnderecoPrincipal.ObterSiglaUf(),
                        informacaoPagamento?.CnpjAdministradoraCartao,
                        informacaoPagamento?.TipoBandeira ?? 0,
                        informacaoPagamento?.CodigoAutorizacao,
                        movimentacao.Empresa.CpfCnpj,
                        movimentacao.Empresa.EnderecoPrincipal.ObterSiglaUf());

            // Throws on any status other than 135 or 136, so nothing after this line is saved when
            // the event is refused.
            ProcessarRetorno(retorno, movimentacao);

            _movimentacaoRepositoryWrite.Update(movimentacao);

            // The entry is added without changing the installment's status. It stores the settled
            // entry, user, receipt time, event sequence and protocol, which EstornarConciliacao
            // later reads to cancel this event.
            parcelaBase.AdicionarHistoricoSemAlterarSituacao(new HistoricoConciliacaoFinanceira((IHistoricoQuitado)historicoQuitada, usuario.NomeUsuario, retorno.DataHoraRecibo, sequenciaEvento, retorno.Protocolo));

            _parcelaRecebimentoRepositoryWrite.Update(parcelaBase);

            return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));
        }

        /// <summary>
        /// Payment codes 2 or 7 are read as a card and use the card's bandeira code. Codes 24, 25
        /// or 26 are read as a digital wallet with bandeira 99. For example, code 25 holding an
        /// EspeciePagamentoCarteiraDigital returns its holder's CpfCnpj, 99 and its authorization
        /// code. Any other code, or a failed conversion, returns null.
        /// </summary>
        private DadosPagamentoCartao RetornarInformacaoPagamento(Historico historico)
        {
            var especiePagamento = historico.EspeciePagamento;

            if(especiePagamento.Codigo == 2 || especiePagamento.Codigo == 7)
            {
                var cartao = especiePagamento.To<EspeciePagamentoCartao>();

                if (cartao.IsNotNull())
                {
                    return new DadosPagamentoCartao(cartao.Pessoa.CpfCnpj, cartao.ObterCodigoTipoBandeiraNfe(), cartao.CodigoAutorizacaoTransacao);
                }
            }

            if (especiePagamento.Codigo == 24 || especiePagamento.Codigo == 26 || especiePagamento.Codigo == 25)
            {
                var cartaoOnline = especiePagamento.To<EspeciePagamentoCarteiraDigital>();
                
                if (cartaoOnline.IsNotNull())
                {
                    return new DadosPagamentoCartao(cartaoOnline.Pessoa.CpfCnpj, 99, cartaoOnline.CodigoAutorizacaoTransacao);
                }
            }                        
            
            return null;
           
        }

        /// <summary>
        /// Cancels the event recorded by Conciliar; each early return projects the installment
        /// unchanged.
        /// </summary>
        public async Task<RecebimentoDto> EstornarConciliacao(string parcelaReferencia)
        {
            var parcelaBase =
                _parcelaRecebimentoRepositoryRead.GetOneBy(x => x.Id, parcelaReferencia.TryParseReferencia());

            if (!parcelaBase.IsNotNull()) return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));

            var codigos = new List<long> { parcelaBase.Referencia };

            var movimentacoes =
                _movimentacaoRepositoryRead.Find(
                    MovimentacaoSpecification.PorMovimentacaoPagamentoRecebimentoEReferencia(codigos)).ToList();

            if (!movimentacoes.Any()) return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));

            // Matches by exact type, so only entries created as HistoricoConciliacaoFinanceira are
            // chosen, and the most recent one supplies the protocol and sequence.
            var historicoConciliada = parcelaBase.Historico.LastOrDefault(x => x.IsExactlyObject<HistoricoConciliacaoFinanceira>());

            if (!historicoConciliada.IsNotNull()) return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));

            var movimentacao = movimentacoes.FirstOrDefault();

            var documento = movimentacao.To<IDocumentoFiscalEletronico>();

            if (!documento.IsNotNull()) return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));
            
            // Unlike Conciliar, the sequence is not incremented and the movement is not saved. The
            // cancellation reuses the stored sequence of the event it cancels.
            var usuario = new UsuarioIdentity(movimentacao.EmpresaReferencia.ToString(), movimentacao.Historicos.LastOrDefault().NomeUsuario, null, new Dictionary<string, string[]>());

            var retorno = _conciliacaoFinanceiraService.CriarEconfCancelamento(documento, 
                        usuario, historicoConciliada.To<HistoricoConciliacaoFinanceira>().NumeroProtocolo, 
                        historicoConciliada.To<HistoricoConciliacaoFinanceira>().SequenciaEvento);

            // No movement is passed, so a 573 status here only throws and saves nothing.
            ProcessarRetorno(retorno);       

            // The cancellation entry links to the reconciliation entry it cancels and records the
            // new receipt time and protocol, again without changing the installment's status.
            parcelaBase.AdicionarHistoricoSemAlterarSituacao(new HistoricoEstornoConciliacaoFinanceira((HistoricoConciliacaoFinanceira)historicoConciliada, usuario.NomeUsuario, retorno.DataHoraRecibo, retorno.Protocolo));

            _parcelaRecebimentoRepositoryWrite.Update(parcelaBase);

            return await Task.Factory.StartNew(() => RecebimentoProjection.ProjectedAsDto(parcelaBase));
        }

        /// <summary>
        /// A null reply throws. Statuses 135 and 136 are accepted. Status 573 first saves the
        /// movement when one is given, keeping its incremented sequence, then throws
        /// ExceptionDuplicidadeEvento. Any other status throws a plain Exception. For example,
        /// status 573 with Motivo "X" gives the message "573 - X".
        /// </summary>
        private void ProcessarRetorno(IRetornoEnvioEventoFacade retorno, Movimentacao movimentacao = null)
        {
            if (!retorno.IsNotNull())
            {
                throw new Exception("Retorno nulo ao enviar o evento de conciliação financeira");
            }

            switch (retorno.CodigoStatus)
            {
                case 135:
                case 136:
                    break;

                case 573:
                    if (movimentacao.IsNotNull())
                    {
                        _movimentacaoRepositoryWrite.Update(movimentacao);
                    }

                    throw new ExceptionDuplicidadeEvento($"{retorno.CodigoStatus} - {retorno.Motivo}");
                default:
                    throw new Exception($"{retorno.CodigoStatus} - {retorno.Motivo}");
            }
        }
    }

    /// <summary>
    /// Holds the card or wallet details sent with the event: the administrator's CNPJ, the bandeira
    /// code and the transaction authorization code.
    /// </summary>
    public class DadosPagamentoCartao
    {
        public DadosPagamentoCartao(string cnpjAdministradoraCartao, int tipoBandeira, string codigoAutorizacao)
        {
            CnpjAdministradoraCartao = cnpjAdministradoraCartao;
            TipoBandeira = tipoBandeira;
            CodigoAutorizacao = codigoAutorizacao;
        }

        public string CnpjAdministradoraCartao { get; set; }

        public int TipoBandeira { get; set; }

        public string CodigoAutorizacao { get; set; }
    }
}
