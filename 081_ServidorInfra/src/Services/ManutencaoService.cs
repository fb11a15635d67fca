/*
 * Runs batch maintenance jobs for the server, such as stock and price adjustments, rebuilding
 * search data, resizing images, recalculating balances and costs, resetting document sequence
 * counters, and purging old shifts and table items. Most public methods hand a single call to a
 * repository that the constructor resolves once from the instance service. The methods that do
 * their own work are the dashboard load, the account balance recalculation, the tax replication
 * and the counter resets. The dashboard load pages through several repositories 1000 records at a
 * time and builds one sync object per record. It deletes any existing DigiWeb rows with the same
 * references, then adds the new ones. Some jobs also write a text report to the desktop or return
 * a user-facing message instead of throwing when there is nothing to do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sngpcs;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Turnos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AnuncioMercadoLivre;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Financeiros;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.DigiWebAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatario;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.ManifestacoesDestinatarioCte;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Servidor.Infra.Interfaces;

namespace Servidor.Infra.Services
{
    /// <summary>
    /// Holds no state besides the repository references, so its methods can be called in any order.
    /// Each job reads and writes only through those repositories.
    /// </summary>
    public class ManutencaoService : IManutencaoService
    {

        #region Membros de IManutencaoService

        /// <summary>
        /// Despite the read-side type, this repository also receives the stock adjustment, reserved
        /// quantity, identifier, average cost and physical stock cleanup calls below.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositorioRead;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositorioWrite;
        private readonly IProdutoServicoRepositoryWrite _produtoServicoRepositorioWrite;
        private readonly IMenuRapidoRepositoryWrite _menuRapidoRepositorioWrite;
        private readonly IGrupoMenuRepositoryWrite _grupoMenuRepositorioWrite;
        private readonly IReceitaRepositoryWrite _receitaRepositoryWrite;
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IParcelaRecebimentoRepositoryWrite _parcelaRecebimentoRepositoryWrite;
        private readonly IParcelaPagamentoRepositoryWrite _parcelaPagamentoRepositoryWrite;
        private readonly IMovimentoContaRepositoryWrite _movimentoContaRepositoryWrite;
        private readonly IMovimentoContaRepositoryRead _movimentoContaRepositoryRead;
        private readonly IRepositoryRead<Movimentacao> _movimentacaoRepositoryRead;
        private readonly IMovimentacaoRepositoryWrite _movimentacaoRepositoryWrite;
        private readonly IAnuncioMercadoLivreRepositoryWrite _anuncioMercadoLivreRepositoryWrite;
        private readonly IRepositoryRead<Conta> _contaRepositoryRead;
        private readonly IRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IRepositoryRead<ParcelaPagamento> _parcelaPagamentoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryTreeRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryTreeRead;
        private readonly IRepositoryRead<Pessoa> _pessoaRepositoryRead;
        private readonly IRepositoryRead<RegistroAbastecimento> _abastecimentoRepositoryRead;
        private readonly IRepositoryRead<Objeto> _objetoRepositoryRead;
        /// <summary>
        /// Shared by both dashboard load methods: rows found under the new references are deleted
        /// here before the fresh set is added.
        /// </summary>
        private readonly IRepositoryWrite<ObjetoDigiWeb> _digiWebRepositoryWrite;
        /// <summary>
        /// Used only to look up existing DigiWeb rows whose reference matches one about to be
        /// added.
        /// </summary>
        private readonly IRepositoryRead<ObjetoDigiWeb> _digiWebRepositoryRead;
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private readonly IManifestacaoDestinatarioRepositoryWrite _manifestacaoDestinatarioRepositoryWrite;
        private readonly ISequenciaMovimentacaoRepositoryRead _sequenciaMovimentacaoRepositoryRead;
        private readonly ISequenciaMovimentacaoRepositoryWrite _sequenciaMovimentacaoRepositoryWrite;
        private readonly IRepositoryRead<UltimaConsultaManifestacaoDestinatario> _ultimaConsultaManifestacaoDestinatarioRepositoryRead;
        private readonly IRepositoryWrite<UltimaConsultaManifestacaoDestinatario> _ultimaConsultaManifestacaoDestinatarioRepositoryWrite;
        private readonly IRepositoryRead<UltimaConsultaManifestacaoDestinatarioCte> _ultimaConsultaManifestacaoDestinatarioCteRepositoryRead;
        private readonly IRepositoryWrite<UltimaConsultaManifestacaoDestinatarioCte> _ultimaConsultaManifestacaoDestinatarioCteRepositoryWrite;
        private readonly IRepositoryWrite<Turno> _turnoRepositoryWrite;
        private readonly IRepositoryWrite<TurnoLancamento> _turnoLancamentoRepositoryWrite;
        /// <summary>
        /// Typed as a base write repository, unlike most fields. Only its asynchronous delete is
        /// used, for closed table and customer-tab items.
        /// </summary>
        private readonly IRepositoryBaseWrite<ItemMesaConta> _itemMesaContaRepositoryWrite;
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;

        /// <summary>
        /// Resolves each repository exactly once and keeps it in a readonly field. If the instance
        /// service cannot supply one, the failure happens here, not when a maintenance method runs.
        /// </summary>
        public ManutencaoService(IInstanciaService instanciaService)
        {
            _anuncioMercadoLivreRepositoryWrite = instanciaService.RetornarInstancia<IAnuncioMercadoLivreRepositoryWrite>();
            _produtoServicoEmpresaRepositorioRead = instanciaService.RetornarInstancia<IProdutoServicoEmpresaRepositoryRead>();
            _produtoServicoEmpresaRepositorioWrite = instanciaService.RetornarInstancia<IProdutoServicoEmpresaRepositoryWrite>();
            _produtoServicoRepositorioWrite = instanciaService.RetornarInstancia<IProdutoServicoRepositoryWrite>();
            _menuRapidoRepositorioWrite = instanciaService.RetornarInstancia<IMenuRapidoRepositoryWrite>();
            _grupoMenuRepositorioWrite = instanciaService.RetornarInstancia<IGrupoMenuRepositoryWrite>();
            _receitaRepositoryWrite = instanciaService.RetornarInstancia<IReceitaRepositoryWrite>();
            _pessoaRepositoryWrite = instanciaService.RetornarInstancia<IPessoaRepositoryWrite>();
            _parcelaRecebimentoRepositoryWrite = instanciaService.RetornarInstancia<IParcelaRecebimentoRepositoryWrite>();
            _parcelaPagamentoRepositoryWrite = instanciaService.RetornarInstancia<IParcelaPagamentoRepositoryWrite>();
            _movimentoContaRepositoryWrite = instanciaService.RetornarInstancia<IMovimentoContaRepositoryWrite>();
            _movimentacaoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Movimentacao>>();
            _movimentacaoRepositoryWrite = instanciaService.RetornarInstancia<IMovimentacaoRepositoryWrite>();
            _movimentoContaRepositoryRead = instanciaService.RetornarInstancia<IMovimentoContaRepositoryRead>();
            _contaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Conta>>();
            _parcelaRecebimentoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ParcelaRecebimento>>();
            _parcelaPagamentoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ParcelaPagamento>>();
            _planoContaRepositoryTreeRead = instanciaService.RetornarInstancia<IRepositoryTreeRead<PlanoConta>>();
            _centroCustoRepositoryTreeRead = instanciaService.RetornarInstancia<IRepositoryTreeRead<CentroCusto>>();
            _pessoaRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Pessoa>>();
            _abastecimentoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<RegistroAbastecimento>>();
            _objetoRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<Objeto>>();
            _digiWebRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<ObjetoDigiWeb>>();
            _digiWebRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<ObjetoDigiWeb>>();
            _tributacaoEstadualRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<TributacaoEstadual>>();
            _tributacaoEstadualRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<TributacaoEstadual>>();
            _manifestacaoDestinatarioRepositoryWrite = instanciaService.RetornarInstancia<IManifestacaoDestinatarioRepositoryWrite>();
            _sequenciaMovimentacaoRepositoryRead = instanciaService.RetornarInstancia<ISequenciaMovimentacaoRepositoryRead>();
            _sequenciaMovimentacaoRepositoryWrite = instanciaService.RetornarInstancia<ISequenciaMovimentacaoRepositoryWrite>();
            _ultimaConsultaManifestacaoDestinatarioRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<UltimaConsultaManifestacaoDestinatario>>();
            _ultimaConsultaManifestacaoDestinatarioRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<UltimaConsultaManifestacaoDestinatario>>();
            _ultimaConsultaManifestacaoDestinatarioCteRepositoryRead = instanciaService.RetornarInstancia<IRepositoryRead<UltimaConsultaManifestacaoDestinatarioCte>>();
            _ultimaConsultaManifestacaoDestinatarioCteRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<UltimaConsultaManifestacaoDestinatarioCte>>();
            _turnoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<Turno>>();
            _turnoLancamentoRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryWrite<TurnoLancamento>>();
            _itemMesaContaRepositoryWrite = instanciaService.RetornarInstancia<IRepositoryBaseWrite<ItemMesaConta>>();
            _estoqueRepositoryWrite = instanciaService.RetornarInstancia<IEstoqueRepositoryWrite>();
        }

        /// <summary>
        /// The repository does the adjustment and returns the report lines. This method only
        /// decides whether a file is needed and which message to return.
        /// </summary>
        public string AjustarEstoque(string idEmpresa, bool apenasEstoquesComDivergencia, string produtoServicoEmpresaReferencia)
        {
            var dados = _produtoServicoEmpresaRepositorioRead.AjustarEstoque(idEmpresa, apenasEstoquesComDivergencia, produtoServicoEmpresaReferencia);

            // With no lines there is nothing to report, so no file is created and the caller gets
            // the no-divergence message.
            if (!dados.Any())
                return "Não existem divergências para ajustar! Nenhum estoque foi alterado.";

            const string nomeArquivo = "AjustesEstoque.txt";

            // The report goes to the desktop of the account running this process, which may not be
            // the desktop of the user who asked for it.
            var arquivo = TxtFile.Criar()
                .ComConteudo(dados)
                .ComNomeArquivo(nomeArquivo)
                .ComDiretorioArquivo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
                .Build();

            arquivo.Gerar();

            return "Concluído! O arquivo com as informações dos ajustes de estoque está salvo na área de trabalho!";
        }

        /// <summary>
        /// Finds products whose last sale is on or before the given date, optionally only those
        /// with zero quantity, and deactivates them in one batch call.
        /// </summary>
        public string DesativarProdutos(DateTime dataUltimaMovimentacao, bool somenteQuantidadeZerada)
        {
            // Materialized with ToList so the count in the message and the references passed to
            // Desativar come from the same set of products.
            var produtos = _produtoServicoEmpresaRepositorioRead.ObterProdutosPorDataUltimaVendaMenorIgual(dataUltimaMovimentacao, somenteQuantidadeZerada).ToList();

            if (!produtos.Any())
                return "Não existem produtos para desativar.";

            _produtoServicoRepositorioWrite.Desativar(produtos.Select(x => x.ProdutoServicoReferencia));

            // Zero never reaches this point because of the early return. A count of 1 gives the
            // singular "1 produto foi desativado", and 3 gives "3 produtos foram desativados.".
            return produtos.Count != 1 ? string.Format("{0} produtos foram desativados.", produtos.Count) : string.Format("{0} produto foi desativado", produtos.Count);
        }

        /// <summary>
        /// Mirrors AjustarEstoque: the write repository replicates the products and returns the
        /// report lines, and a desktop file is written only when there is at least one line.
        /// </summary>
        public string ReplicarProdutos()
        {
            var dados = _produtoServicoEmpresaRepositorioWrite.ReplicarProdutos();

            if (!dados.Any())
                return "Não existem produtos/serviços para replicar.";

            const string nomeArquivo = "ProdutosReplicados.txt";

            var arquivo = TxtFile.Criar()
                .ComConteudo(dados)
                .ComNomeArquivo(nomeArquivo)
                .ComDiretorioArquivo(Environment.GetFolderPath(Environment.SpecialFolder.Desktop))
                .Build();

            arquivo.Gerar();

            return "Concluído! O arquivo com as informações dos produtos/serviços replicados está salvo na área de trabalho!";
        }

        /// <summary>
        /// Each of the following parameterless jobs is one repository call with no checks here. Any
        /// failure comes straight from the repository to the caller.
        /// </summary>
        public void AjustarQuantidadeReservada()
        {
            _produtoServicoEmpresaRepositorioRead.AjustarQuantidadeReservada();
        }

        public void RecriarIdentificadores()
        {
            _produtoServicoEmpresaRepositorioRead.RecriarIdentificadores();
        }

        public void RecriarInformacoesPesquisaProdutoServico()
        {
            _produtoServicoRepositorioWrite.RecriarInformacoesPesquisaProdutoServico();
        }

        public void RedimensionarImagensProdutoServico()
        {
            _produtoServicoRepositorioWrite.RedimensionarImagensProdutoServico();
        }

        public void RedimensionarImagensMenuRapido()
        {
            _menuRapidoRepositorioWrite.RedimensionarImagensMenuRapido();
        }

        public void RedimensionarImagensGrupoMenu()
        {
            _grupoMenuRepositorioWrite.RedimensionarImagensGrupoMenu();
        }

        /// <summary>
        /// Deletes, for one company, shifts whose closing date is before dataTurno and shift
        /// entries dated before it. The two deletes run one after the other, not as a single
        /// operation.
        /// </summary>
        public async Task<string> ExcluirTurnosAsync(string idEmpresa, DateTime dataTurno)
        {
            // Shifts are filtered by closing date. The next line filters entries by their own
            // date, so an entry of a shift closed later can still be removed when the entry itself
            // is older than the cutoff.
            await _turnoRepositoryWrite.DeleteAsync(TurnoSpecification.PorDataFechamentoAnteriorA(EntityBaseEmpresaSpecification<Turno>.PorEmpresa(idEmpresa), dataTurno));
            await _turnoLancamentoRepositoryWrite.DeleteAsync(TurnoLancamentoSpecification.PorDataAnteriorA(EntityBaseEmpresaSpecification<TurnoLancamento>.PorEmpresa(idEmpresa), dataTurno));

            // The message is the same whether or not any record matched.
            return "Registros excluídos.";
        }

        public void RecriarInformacoesPesquisaNotaFiscalServico()
        {
            _movimentacaoRepositoryWrite.RecriarInformacoesPesquisaNotaFiscalServico();
        }

        public void RecriarInformacoesPesquisaReceita()
        {
            _receitaRepositoryWrite.RecriarInformacoesPesquisaReceita();
        }

        public void RecriarInformacoesPesquisaAnuncioMercadoLivre()
        {
            _anuncioMercadoLivreRepositoryWrite.RecriarInformacoesPesquisaAnuncio();
        }

        /// <summary>
        /// Recomputes the stored balance of each account from its movements. The balance is read at
        /// the end of a day 1000 years from now, so the cutoff falls after any realistic movement
        /// date.
        /// </summary>
        public void RecalcularSaldoContas(string idEmpresa)
        {
            // Every account is loaded regardless of company. The company filter is applied only
            // through idEmpresa in the balance query. ToListEmptyWhenNull lets the loop simply not
            // run when nothing comes back.
            var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.All())
                .ToListEmptyWhenNull();

            foreach (var conta in contas)
            {
                // Each account gets its own query and its own SetarSaldo write, so the number of
                // round trips grows with the number of accounts.
                var saldo = _movimentoContaRepositoryRead.ObterSaldoDia(HelperDate.ToFinalDia(DateTime.Now.AddYears(1000)), false, idEmpresa, conta.Id.ToString());
                _movimentoContaRepositoryWrite.SetarSaldo(saldo);
            }
        }

        /// <summary>
        /// Receivable installments are rebuilt first and payable installments second. The two calls
        /// are independent of each other.
        /// </summary>
        public void RecriarInformacoesPesquisaParcelas()
        {
            _parcelaRecebimentoRepositoryWrite.RecriarInformacoesPesquisaParcela();
            _parcelaPagamentoRepositoryWrite.RecriarInformacoesPesquisaParcela();
        }

        public void AdicionarValorInformacoesPesquisaMovimentoConta()
        {
            _movimentoContaRepositoryWrite.AdicionarValorInformacoesPesquisaMovimentoConta();
        }

        public void RecriarInformacoesPesquisaPessoa()
        {
            _pessoaRepositoryWrite.RecriarInformacoesPesquisaPessoa();
        }

        public void RecalcularCustoMedio(bool todosProdutos)
        {
            _produtoServicoEmpresaRepositorioRead.RecalcularCustoMedio(todosProdutos);
        }

        /// <summary>
        /// Blocks on the asynchronous repository call. GetAwaiter().GetResult() surfaces the
        /// original exception instead of wrapping it in an AggregateException.
        /// </summary>
        public int RecalcularDatasUltimaMovimentacao()
        {
            return _estoqueRepositoryWrite.RecalcularDatasUltimaMovimentacao().GetAwaiter().GetResult();
        }

        public IEnumerable<ProdutoTributosListaDto> ObterProdutosParaExportarArquivo(int ufCodigoIbge, string idEmpresa)
        {
            // Only the UF code and company come from the caller. The numeric, boolean and null
            // arguments are fixed here and passed through as they stand.
            return _produtoServicoEmpresaRepositorioRead.ObterListaProdutosComTributos(6, ufCodigoIbge, idEmpresa, true, null);
        }

        /// <summary>
        /// Marks each product as divergent when system stock and counted stock differ. For example,
        /// 10 in stock and 8 counted gives Divergente true, and 5 and 5 gives false.
        /// </summary>
        public IEnumerable<ProdutoDivergenciaEstoqueFisicoDto> ExportarArquivoDivergenciaEstoqueFisico(string idEmpresa)
        {
            var produtos = _produtoServicoEmpresaRepositorioRead.ObterListaProdutosComEstoqueFisico(idEmpresa);

            // The flag is set on the same objects that are returned, so the caller sees the values
            // computed in this loop.
            foreach (var produto in produtos)
            {
                produto.Divergente = produto.QuantidadeEstoque != produto.QuantidadeFisico;
            }

            return produtos;
        }

        /// <summary>
        /// Removes the divergent physical stock records for one company. The comparison itself is
        /// done by the repository, not by the flag computed above.
        /// </summary>
        public void ExcluirEstoqueFisicoDivergente(string idEmpresa)
        {
            _produtoServicoEmpresaRepositorioRead.ExcluirEstoqueFisicoDivergente(idEmpresa);
        }

        /// <summary>
        /// This method and the next few are plain pass-throughs. Validation and error collection
        /// happen in the write repository, which returns one error entry per rejected record.
        /// </summary>
        public IList<RetornoInformacaoErro> AtualizarProdutoServico(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, UFDto uf)
        {
            return _produtoServicoEmpresaRepositorioWrite.AtualizarProdutoServico(registrosRetornoProdutoServicos, uf);
        }

        public IList<RetornoInformacaoErro> AjustarEstoques(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, string nomeUsuario)
        {
            return _produtoServicoEmpresaRepositorioWrite.AjustarEstoques(registrosRetornoProdutoServicos, nomeUsuario);
        }

        public void CriarAlteracoesPreco()
        {
            _produtoServicoEmpresaRepositorioWrite.CriarAlteracoesPreco();
        }

        public IList<RetornoInformacaoErroAdvIntegra> AtualizarProdutoServicoAdvIntegra(IEnumerable<RegistroRetornoProdutoServicoAdvIntegra> registrosRetornoProdutoServicosAdvIntegra, UFDto uf)
        {
            return _produtoServicoEmpresaRepositorioWrite.AtualizarProdutoServicoAdvIntegra(registrosRetornoProdutoServicosAdvIntegra, uf);
        }

        public void AtualizarDescricaoNcmNbs(int ufCodigoIbge, string idEmpresa)
        {
            _produtoServicoEmpresaRepositorioWrite.AtualizarDescricaoNcmNbs(ufCodigoIbge, idEmpresa);
        }

        /// <summary>
        /// Builds the dashboard load for the whole calendar year of dataReferencia: any day in year
        /// Y gives bounds of 1 January and 31 December of Y. Each source is read in pages of 1000,
        /// sorted ascending, until a page comes back empty.
        /// </summary>
        public async Task GerarCargaMovimentacoesDashboardAsync(DateTime dataReferencia)
        {
            var dataInicio = new DateTime(dataReferencia.Year, 1, 1);
            var dataFim = new DateTime(dataReferencia.Year, 12, 31);

            // Every sync object from all five sources is collected here before anything is
            // written, so memory use grows with a full year of records.
            var adicionar = new List<ObjetoDigiWeb>();

            // Pages start at 1. As a short, the counter overflows after 32767 pages, which at 1000
            // per page is about 32.7 million records per source.
            short page_num = 1;

            while (true)
            {
                // Receivable installments are selected by inclusion date. Payables further down
                // use issue date, account movements use movement date, and fueling records use
                // date and time.
                var paginaRecebimentos = (await _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorInclusao(EntitySpecification<ParcelaRecebimento>.All(),
                    dataInicio, dataFim), string.Empty, page_num, 1000,
                    SortType.Asc))
                    .Lista;

                // The empty page ends the loop. For 2500 matching records, pages 1 to 3 return
                // 1000, 1000 and 500, page 4 is empty, and the loop stops after four queries.
                if (!paginaRecebimentos.Any())
                    break;

                var recebimentos = paginaRecebimentos.ToListEmptyWhenNull();

                // Each record becomes one sync object that carries only its id. The factory
                // decides what reference the object gets.
                adicionar.AddRange(recebimentos.Select(recebimento => FluentFactory<RecebimentoSincronizacaoFactory>.Init()
                    .SetarRecebimentoId(recebimento.Id)
                    .Criar()));

                page_num++;
            }

            // Must be reset before each new source. Otherwise the next loop would start past its
            // first pages and skip records.
            page_num = 1;

            while (true)
            {
                var paginaPagamentos = (await _parcelaPagamentoRepositoryRead.Find(ParcelaPagamentoSpecifications.PorEmissao(EntitySpecification<ParcelaPagamento>.All(),
                    dataInicio, dataFim), string.Empty, page_num, 1000,
                    SortType.Asc))
                    .Lista;

                if (!paginaPagamentos.Any())
                    break;

                var pagamentos = paginaPagamentos.ToListEmptyWhenNull();

                adicionar.AddRange(pagamentos.Select(pagamento => FluentFactory<PagamentoSincronizacaoFactory>.Init()
                    .SetarPagamentoId(pagamento.Id)
                    .Criar()));

                page_num++;
            }

            page_num = 1;

            while (true)
            {
                var paginaMovimentosConta = (await _movimentoContaRepositoryRead.Find(MovimentoContaSpecificationEx.PorData(EntitySpecification<MovimentoConta>.All(),
                    dataInicio, dataFim), string.Empty, page_num, 1000,
                    SortType.Asc))
                    .Lista;

                if (!paginaMovimentosConta.Any())
                    break;

                var movimentosConta = paginaMovimentosConta.ToListEmptyWhenNull();

                adicionar.AddRange(movimentosConta.Select(movimento => FluentFactory<MovimentoContaSincronizacaoFactory>.Init()
                    .SetarMovimentoContaId(movimento.Id)
                    .Criar()));

                page_num++;
            }

            page_num = 1;

            while (true)
            {
                // Movements are selected by issue date and go through the same paging and
                // empty-page stop as the sources above.
                var paginaMovimentacoes = (await _movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorDataEmissao(EntitySpecification<Movimentacao>.All(), dataInicio, dataFim),
                    string.Empty, page_num, 1000, SortType.Asc)).Lista;

                if (!paginaMovimentacoes.Any())
                    break;

                var movimentacoes = paginaMovimentacoes.ToListEmptyWhenNull();

                adicionar.AddRange(movimentacoes.Select(movimentacao => FluentFactory<MovimentacaoSincronizacaoFactory>.Init()
                    .SetarMovimentacaoId(movimentacao.Id)
                    .Criar()));

                page_num++;
            }

            page_num = 1;

            while (true)
            {
                // Fueling records use the base-entity specification root instead of
                // EntitySpecification, unlike the other sources in this method.
                var paginaAbastecimentos = (await _abastecimentoRepositoryRead.Find(AbastecimentoSpecifications.PorDataHora(EntityBaseSpecification<RegistroAbastecimento>.All(), dataInicio,
                    dataFim), string.Empty, page_num, 1000, SortType.Asc)).Lista;

                if (!paginaAbastecimentos.Any())
                    break;

                var abastecimentos = paginaAbastecimentos.ToListEmptyWhenNull();

                adicionar.AddRange(abastecimentos.Select(abastecimento => FluentFactory<AbastecimentoSincronizacaoFactory>.Init()
                    .SetarRegistroAbastecimentoId(abastecimento.Id)
                    .Criar()));

                page_num++;
            }

            // Nothing is written when all sources are empty for the year.
            if (adicionar.Any())
            {
                var aExcluir = new List<ObjetoDigiWeb>();
                // The lookup is turned into a list before Add runs, so only rows that already
                // existed with a matching reference are deleted. Rerunning the load therefore
                // replaces entries instead of duplicating them.
                aExcluir.AddRange(_digiWebRepositoryRead.GetIn(x => x.Referencia, adicionar.Select(a => a.Referencia))
                    .ToListEmptyWhenNull());

                // Delete runs before Add. In the other order, an existing row with the same
                // reference would sit next to the new one until it was removed.
                _digiWebRepositoryWrite.Delete(aExcluir);
                _digiWebRepositoryWrite.Add(adicionar);
            }

            // Registration data is loaded after the movement data has been written. It does not
            // depend on dataReferencia, so it is fully reloaded each time.
            await GerarCargaCadastrosDashboardAsync();
        }
        
        /// <summary>
        /// Loads every person and object through the same empty-page paging, then adds all
        /// accounts, chart-of-accounts nodes and cost centers from single unpaged queries.
        /// </summary>
        private async Task GerarCargaCadastrosDashboardAsync()
        {
            var adicionar = new List<ObjetoDigiWeb>();

            short page_num = 1;
            
            while (true)
            {
                // No date filter is applied: every person record becomes a sync object on each
                // run.
                var paginaPessoas = (await _pessoaRepositoryRead.Find(EntitySpecification<Pessoa>.All(), string.Empty, page_num,
                    1000, SortType.Asc)).Lista;

                if (!paginaPessoas.Any())
                    break;

                var pessoas = paginaPessoas.ToListEmptyWhenNull();

                adicionar.AddRange(pessoas.Select(pessoa => FluentFactory<PessoaSincronizacaoFactory>.Init()
                    .SetarPessoaId(pessoa.Id)
                    .Criar()));

                page_num++;
            }

            page_num = 1;

            while (true)
            {
                var paginaObjetos = (await _objetoRepositoryRead.Find(EntitySpecification<Objeto>.All(), string.Empty, page_num,
                    1000, SortType.Asc)).Lista;

                if (!paginaObjetos.Any())
                    break;

                var objetos = paginaObjetos.ToListEmptyWhenNull();

                adicionar.AddRange(objetos.Select(objeto => FluentFactory<ObjetoSincronizacaoFactory>.Init()
                    .SetarObjetoId(objeto.Id)
                    .Criar()));

                page_num++;
            }

            // Accounts, chart of accounts and cost centers are fetched in one call each, so their
            // full sets are held in memory at once.
            var contas = _contaRepositoryRead.Find(EntitySpecification<Conta>.All())
                .ToListEmptyWhenNull();

            // The tree repositories return every node matched by the All specification, and each
            // node gets its own sync object.
            var planoContas = _planoContaRepositoryTreeRead.Find(EntitySpecification<PlanoConta>.All());

            var centroCustos = _centroCustoRepositoryTreeRead.Find(EntitySpecification<CentroCusto>.All());

            adicionar.AddRange(planoContas.Select(planoConta => FluentFactory<PlanoContaSincronizacaoFactory>.Init().SetarPlanoContaId(planoConta.Id).Criar()));
            adicionar.AddRange(centroCustos.Select(centroCusto => FluentFactory<CentroCustoSincronizacaoFactory>.Init().SetarCentroCustoId(centroCusto.Id).Criar()));
            adicionar.AddRange(contas.Select(conta => FluentFactory<ContaSincronizacaoFactory>.Init().SetarContaId(conta.Id).Criar()));

            // Uses the same delete-then-add step as the movement load, restricted to references
            // produced in this method.
            if (adicionar.Any())
            {
                var aExcluir = new List<ObjetoDigiWeb>();
                aExcluir.AddRange(_digiWebRepositoryRead.GetIn(x => x.Referencia, adicionar.Select(a => a.Referencia))
                    .ToListEmptyWhenNull());

                _digiWebRepositoryWrite.Delete(aExcluir);
                _digiWebRepositoryWrite.Add(adicionar);
            }
        }

        /// <summary>
        /// The public name says adjust, but the call goes to AtualizarPrecos on the write
        /// repository. The user name is passed along with the records.
        /// </summary>
        public IList<RetornoInformacaoErro> AjustarPrecos(IEnumerable<RegistroRetornoProdutoServico> registrosRetornoProdutoServicos, string nomeUsuario)
        {
            return _produtoServicoEmpresaRepositorioWrite.AtualizarPrecos(registrosRetornoProdutoServicos, nomeUsuario);
        }

        /// <summary>
        /// For each active state tax rule, copies the non-taxpayer setting of every UF entry to the
        /// other person types. The rule is saved once, after all its UF entries have been changed.
        /// </summary>
        public void ReplicarTributacaoNaoContribuinteParaOutrosTiposDePessoa()
        {
            var tributacoes = _tributacaoEstadualRepositoryRead.Find(EntitySpecification<TributacaoEstadual>.Ativo());

            foreach (var tributacao in tributacoes)
            {
                foreach (var ufTributacao in tributacao.UfsTributacao)
                {
                    ufTributacao.SetarTributacaoNaoContribuinteParaDemaisTiposDePessoa(ufTributacao.NaoContribuinte);
                }

                // One Update per rule, so an error partway through leaves earlier rules already
                // saved.
                _tributacaoEstadualRepositoryWrite.Update(tributacao);
            }
        }

        public void AdicionarInformacoesPesquisaManifestacaoDestinatario()
        {
            _manifestacaoDestinatarioRepositoryWrite.AdicionarInformacoesPesquisaManifestacaoDestinario();
        }

        /// <summary>
        /// The text argument is passed unchanged. How several NCM matches for one product are
        /// resolved is decided by the repository.
        /// </summary>
        public IList<ProdutoCorrelacaoNcmDto> CorrelacionarNcms(string procedimentoAAdotarEmCasoDeVariosResultados)
        {
            return _produtoServicoEmpresaRepositorioWrite.CorrelacionarNcms(procedimentoAAdotarEmCasoDeVariosResultados);
        }

        /// <summary>
        /// Resets the company's last NFe NSU counter to zero and saves it. The next distribution
        /// query then starts from the first NSU.
        /// </summary>
        public void ZerarNsuNfe(string idEmpresa)
        {
            // The company id string is converted to a reference first. The generic lookup result
            // is then cast to the NFe sequence type so SetarContador is available.
            var sequencia = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaUltimoNSUNFe>(HelperObjectId.TryParseReferencia(idEmpresa)) as SequenciaUltimoNSUNFe;
            sequencia.SetarContador(0);

            _sequenciaMovimentacaoRepositoryWrite.Update(sequencia);
        }

        /// <summary>
        /// Deletes the stored last-query record for the company's NFe recipient manifestation. When
        /// there is none, the method does nothing.
        /// </summary>
        public void LimparHoraUltimaConsultaNfe(string idEmpresa)
        {
            var ultimaConsulta = _ultimaConsultaManifestacaoDestinatarioRepositoryRead.FindOne(EntityBaseEmpresaSpecification<UltimaConsultaManifestacaoDestinatario>.PorEmpresa(HelperObjectId.TryParseReferencia(idEmpresa)));

            if(HelperObject.IsNotNull(ultimaConsulta))
                _ultimaConsultaManifestacaoDestinatarioRepositoryWrite.Delete(ultimaConsulta);
        }

        /// <summary>
        /// Same as ZerarNsuNfe, but for the CTe sequence type.
        /// </summary>
        public void ZerarNsuCte(string idEmpresa)
        {
            var sequencia = _sequenciaMovimentacaoRepositoryRead.ObterPorEmpresa<SequenciaUltimoNSUCTe>(HelperObjectId.TryParseReferencia(idEmpresa)) as SequenciaUltimoNSUCTe;
            sequencia.SetarContador(0);

            _sequenciaMovimentacaoRepositoryWrite.Update(sequencia);
        }

        /// <summary>
        /// Same as LimparHoraUltimaConsultaNfe, but for the CTe last-query record.
        /// </summary>
        public void LimparHoraUltimaConsultaCte(string idEmpresa)
        {
            var ultimaConsulta = _ultimaConsultaManifestacaoDestinatarioCteRepositoryRead.FindOne(EntityBaseEmpresaSpecification<UltimaConsultaManifestacaoDestinatarioCte>.PorEmpresa(HelperObjectId.TryParseReferencia(idEmpresa)));

            if (HelperObject.IsNotNull(ultimaConsulta))
                _ultimaConsultaManifestacaoDestinatarioCteRepositoryWrite.Delete(ultimaConsulta);
        }

        /// <summary>
        /// Deletes, for one company, table and customer-tab items that are closed and dated before
        /// the given date. Open items are kept whatever their date.
        /// </summary>
        public async Task<string> ExcluirMesasContasClienteAsync(string idEmpresa, DateTime dataMesasContasCliente)
        {
            await _itemMesaContaRepositoryWrite.DeleteAsync(ItemMesaContaSpecification.PorSituacaoFechadaComDataAnteriorA(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), dataMesasContasCliente));
            // Returned whether or not any item matched.
            return "Registros excluídos.";
        }

        #endregion Membros de IManutencaoService

    }
}
