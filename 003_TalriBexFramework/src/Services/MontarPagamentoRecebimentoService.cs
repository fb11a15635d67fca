/*
 * Turns payment and receipt records fetched by the app service into domain installments and bank
 * slips, and writes them back through the write repositories. Building installments first loads
 * reference data into InformacaoPadrao, converts records in parallel, then gives each boleto
 * receipt installment without a NossoNumero a new one from the sequence repository; that step
 * reads the accounts loaded earlier, so InicializarDados must run first. Saving splits
 * installments into receipt and payment groups for their repositories, then refreshes the
 * InformacaoSalva cache and replaces InformacaoPadrao.Parcelas. Boletos follow a simpler load and
 * save path.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.AppServices.Interfaces;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models;
using TalriBex.Framework.Models.PagamentosRecebimentos;
using TalriBex.Framework.Models.PagamentosRecebimentos.Persistents;
using TalriBex.Framework.Projections.PagamentosRecebimentos;
using TalriBex.Framework.Services.Dados;
using TalriBex.Framework.Services.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace TalriBex.Framework.Services
{
    public class MontarPagamentoRecebimentoService : IMontarPagamentoRecebimentoService
    {
        private readonly IPagamentoRecebimentoAppService _pagamentoRecebimentoAppService;
        private readonly IRepositoryRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IRepositoryRead<Conta> _contaRepositoryRead;
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;

        private readonly IRepositoryBaseWrite<ParcelaRecebimento> _recebimentoRepositoryWrite;
        private readonly IRepositoryBaseWrite<ParcelaPagamento> _pagamentoRepositoryWrite;
        private readonly IRepositoryBaseWrite<Boleto> _boletoRepositoryWrite;
        private readonly ISequenciaNossoNumeroRepositoryWrite _sequenciaNossoNumeroRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public MontarPagamentoRecebimentoService(IPagamentoRecebimentoAppService pagamentoRecebimentoAppService, IRepositoryRead<PlanoConta> planoContaRepositoryRead, IRepositoryRead<CentroCusto> centroCustoRepositoryRead, IRepositoryRead<Conta> contaRepositoryRead, IUsuarioRepositoryRead usuarioRepositoryRead, IRepositoryBaseWrite<ParcelaRecebimento> recebimentoRepositoryWrite, IRepositoryBaseWrite<ParcelaPagamento> pagamentoRepositoryWrite, IRepositoryBaseWrite<Boleto> boletoRepositoryWrite, ISequenciaNossoNumeroRepositoryWrite sequenciaNossoNumeroRepositoryWrite, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _contaRepositoryRead = contaRepositoryRead;
            _usuarioRepositoryRead = usuarioRepositoryRead;

            _pagamentoRecebimentoAppService = pagamentoRecebimentoAppService;
            _recebimentoRepositoryWrite = recebimentoRepositoryWrite;
            _pagamentoRepositoryWrite = pagamentoRepositoryWrite;
            _boletoRepositoryWrite = boletoRepositoryWrite;
            _sequenciaNossoNumeroRepositoryWrite = sequenciaNossoNumeroRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        /// <summary>
        /// Loads plan accounts, cost centres, accounts, people, companies, users and payment
        /// species into InformacaoPadrao on each call to MontarListaPagamentosRecebimentos;
        /// GerarNossoNumeroBoletos later looks up InformacaoPadrao.Contas.
        /// </summary>
        private void InicializarDados()
        {
            InformacaoPadrao.Init()
                .SetarRepository(_planoContaRepositoryRead, _centroCustoRepositoryRead, _contaRepositoryRead, _usuarioRepositoryRead, _pessoaRepositoryRead)
                .CarregarPlanoContas()
                .CarregarCentroCustos()
                .CarregarContas()
                .CarregarPessoas()
                .CarregarEmpresas()
                .CarregarUsuarios(true)
                .CarregarEspeciesPagamento();
        }

        /// <summary>
        /// Reloads the saved installment records through InformacaoSalva before MontarListaBoletos
        /// fetches and converts its boletos.
        /// </summary>
        private void InicializadorDadosBoletos()
        {
            InformacaoSalva
               .Init()
               .RecarregarPagamentosRecebimentos(false);
        }

        /// <summary>
        /// The conversion can return null, and the caller skips those records.
        /// </summary>
        private Parcela RetornaObjetoParcela(PagamentoRecebimentoConversao pagamentoRecebimentoConversao)
        {
            return pagamentoRecebimentoConversao.RetornaObjetoParcela();
        }

        private Boleto RetornaObjetoBoleto(BoletoConversao boletoConversao)
        {
            return boletoConversao.RetornaObjetoBoleto();
        }

        public async Task<IEnumerable<PersistentPagamentoRecebimento<Parcela>>> MontarListaPagamentosRecebimentos()
        {
            InicializarDados();

            var pagamentosRecebimentos = await _pagamentoRecebimentoAppService.ObterListaPagamentosRecebimentos();

            var pagamentosRecebimentosDomain = new List<PersistentPagamentoRecebimento<Parcela>>();

            // The blocking Parallel.ForEach runs inside a started task so the caller can await it,
            // and the output list does not keep the input order.
            await Task.Factory.StartNew(() => Parallel.ForEach(pagamentosRecebimentos, pagamentoRecebimentoConversao =>
            {
                var parcela = RetornaObjetoParcela(pagamentoRecebimentoConversao);

                // Records that convert to null are dropped, so the result can hold fewer items
                // than were fetched.
                if (parcela.IsNull())
                {
                    return;
                }

                var persistentPagamentoRecebimento = new PersistentPagamentoRecebimento<Parcela>(pagamentoRecebimentoConversao.Id, pagamentoRecebimentoConversao.IdMovimentacao, parcela);

                // List<T> is not safe for concurrent Add, so every worker writes under this lock.
                lock (pagamentosRecebimentosDomain)
                {
                    pagamentosRecebimentosDomain.Add(persistentPagamentoRecebimento);
                }
            }));

            // OfType and the Where below are lazy, so they are evaluated only when
            // GerarNossoNumeroBoletos enumerates them, once the parallel loop has finished.
            var parcelasBoletos = pagamentosRecebimentosDomain.Select(x => x.Obj).OfType<ParcelaRecebimentoBoleto>();

            // Numbers are set in place on installments that are already in the returned list, and
            // those with a NossoNumero keep it.
            GerarNossoNumeroBoletos(parcelasBoletos.Where(p => String.IsNullOrEmpty(p.NossoNumero)));

            return pagamentosRecebimentosDomain;
        }
        private void GerarNossoNumeroBoletos(IEnumerable<ParcelaRecebimentoBoleto> parcelasBoletos)
        {
            // Numbers are requested in ascending Ordem, so earlier installments draw earlier
            // values from the sequence.
            foreach (var parcelaRecebimentoBoleto in parcelasBoletos.OrderBy(p => p.Ordem))
            {
                try
                {
                    // The account key is ContaReferencia as a string; SingleOrDefault throws if
                    // more than one entry matches, and the as cast gives null when the account is
                    // not an AgenciaBoleto.
                    var agencia = InformacaoPadrao.Contas[parcelaRecebimentoBoleto.ContaReferencia.ToString()].SingleOrDefault() as AgenciaBoleto;

                    // The next number is drawn before the date check below, so an installment
                    // skipped there still makes this call to Proximo.
                    var proximoNossoNumero = _sequenciaNossoNumeroRepositoryWrite.Proximo(agencia, 1);

                    // Today's date with the time cut off, so the difference below counts whole
                    // days.
                    var dataAtual = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);

                    // Although the variable is called meses, the interval passed is Day, so the
                    // value is a count of days between today and Vencimento.
                    var meses = HelperExtensions.DateDiff(HelperExtensions.DateInterval.Day, dataAtual, parcelaRecebimentoBoleto.Vencimento);

                    // Installments outside this day range are skipped and keep an empty
                    // NossoNumero.
                    if (meses > 5500 || meses < -3000)
                        continue;

                    parcelaRecebimentoBoleto.GerarNossoNumero(proximoNossoNumero);
                }
                catch (Exception ex)
                {
                    // The exception is written to the console and rethrown, which stops the loop;
                    // installments handled before it keep their new numbers.
                    Console.WriteLine(ex);
                    throw;
                }
            }
        }

        public async Task<IEnumerable<Persistent<Boleto>>> MontarListaBoletos()
        {
            InicializadorDadosBoletos();

            var boletos = await _pagamentoRecebimentoAppService.ObterListaBoletos();

            var boletosDomain = Enumerable.Empty<Persistent<Boleto>>();

            // ToList builds the list inside the task, so the conversion runs once instead of on
            // each enumeration of the result.
            await Task.Factory.StartNew(() => boletosDomain = boletos.Select(boletoConversao => new Persistent<Boleto>(boletoConversao.Id, RetornaObjetoBoleto(boletoConversao))).ToList());

            return boletosDomain;
        }

        public async Task SalvarListaPagamentosRecebimentos(IEnumerable<PersistentPagamentoRecebimento<Parcela>> parcelas)
        {
            // The receipt subtypes are matched with Is and cast to ParcelaRecebimento; this query
            // is lazy and runs once for Any and again inside AddAsync.
            var parcelasRecebimento = parcelas.Where(f => f.Obj.Is<ParcelaRecebimentoManual>()
                                     || f.Obj.Is<ParcelaRecebimento>()
                                     || f.Obj.Is<ParcelaRecebimentoBoleto>()
                                     || f.Obj.Is<ParcelaRecebimentoBoletoManual>()).Select(f => f.Obj as ParcelaRecebimento);
            // Each group is sent only when it has items, so an empty group makes no repository
            // call.
            if (parcelasRecebimento.Any())
                await _recebimentoRepositoryWrite.AddAsync(parcelasRecebimento);

            // Payment installments are matched and cast the same way, and they go to the payment
            // repository.
            var parcelasPagamento = parcelas.Where(f => f.Obj.Is<ParcelaPagamento>()
                                     || f.Obj.Is<ParcelaPagamentoManual>()).Select(f => f.Obj as ParcelaPagamento);
            if (parcelasPagamento.Any())
                await _pagamentoRepositoryWrite.AddAsync(parcelasPagamento);

            // The cache is rebuilt from all installments passed in, of every type. Only boleto
            // types get a formatted NossoNumero (otherwise an empty string), and only
            // ParcelaRecebimento instances carry a Referencia (otherwise 0).
            InformacaoSalva
                .Init()
                .CarregarPagamentosRecebimentos(
                    parcelas.Select(persistent => new
                    {
                        persistent,
                        nossoNumeroFormatado = (persistent.Obj.Is<ParcelaRecebimentoBoleto>() || persistent.Obj.Is<ParcelaRecebimentoBoletoManual>()) ? persistent.Obj.To<ParcelaRecebimentoBoleto>().NossoNumeroFormatado : String.Empty
                    }).Select(b => new
                    {
                        b,
                        referencia = b.persistent.Obj.Is<ParcelaRecebimento>() ? b.persistent.Obj.To<ParcelaRecebimento>().Referencia : 0L
                    })
                    .Select(b => new PagamentoRecebimentoDb(b.b.persistent.Obj.Id.ToString(), b.b.persistent.Identificador, b.b.persistent.Obj.Ordem,
                    b.b.persistent.Obj.Vencimento, b.referencia, b.b.persistent.Obj.Valor, b.b.persistent.Obj.ContaReferencia.ToString(), b.b.nossoNumeroFormatado, b.b.persistent.IdMovimentacao))
                .ToList());

            // Replaces the shared installment lookup, keyed by each installment's Id as a string,
            // with the set just saved.
            InformacaoPadrao.Parcelas = parcelas.Select(p => p.Obj).ToLookup(p => p.Id.ToString());
        }

        public async Task SalvarListaBoletos(IEnumerable<Persistent<Boleto>> boletos)
        {
            // An empty input returns before the repository is called.
            if (!boletos.Any()) return;

            var boletosDomain = boletos.Select(b => b.Obj);

            await _boletoRepositoryWrite.AddAsync(boletosDomain);
        }
    }
}
