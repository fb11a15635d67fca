using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces.Paginavel;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Keys;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.Views;
using Otus.Modulo.OrdensServico.ViewModels.Fabricas;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
    public class PainelDireitoContratoLocacaoOrdemServico : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// The right selector is used to go back and to reach the main order panel; the left
        /// selector reaches the left order panel that Gravar refreshes.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private IWService _service;
        private IBoletoProxyService _boletoProxyService;
        private IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        public PainelDireitoContratoLocacaoOrdemServico(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;

            FecharCommand = new DelegateCommand(FecharMethod);
            // Looking up observations is allowed only for the profiles listed here, and this is
            // evaluated once, at construction.
            PodePesquisarObservacao = DadosSistema.PodeExecutarFuncao(
                typeof (Gerencial),
                typeof (Administrador),
                typeof (AdministradorIndustria)
                );
            // F7 is always enabled; Gravar itself does nothing for movements that are not a DAV.
            F7Command = new DelegateCommand(Gravar, () => true);
            // Both invoice commands share one permission check, so a user has either both or
            // neither.
            CtrlICommand = new AsyncCommand(ImprimirFaturaFiscal, PodeGerarFaturaFiscal);
            CtrlGCommand = new AsyncCommand(GerarFaturaFiscal, PodeGerarFaturaFiscal);
        }

        private bool PodeGerarFaturaFiscal()
        {
            return DadosSistema.VerificarPermissao<MovimentacaoSaida, PermitirGerarFaturaFiscal>();
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }
        public MovimentacaoDto Movimentacao
        {
            get
            {
                return
                    GetProperty(() => Movimentacao);
            }
            set
            {
                SetProperty(() => Movimentacao, value);
            }
        }

        public bool PodePesquisarObservacao
        {
            get { return GetProperty(() => PodePesquisarObservacao); }
            set { SetProperty(() => PodePesquisarObservacao, value); }
        }
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter
        {
            get
            {
                // A new parameter is built on every read. Its callback appends the chosen
                // observations' contents, separated by single spaces. For example, "Clause A  "
                // plus "X" and "Y" becomes "Clause A X Y", and an empty text becomes "X Y".
                return new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>(
                         "ObservacaoDadoAdicionalListaView",
                         observacao =>
                         {

                             if (!string.IsNullOrEmpty(DadosContrato))
                                 DadosContrato = DadosContrato.TrimEnd() + " ";

                             DadosContrato += String.Join(" ", observacao.Select(x => x.Conteudo));
                         });
            }
        }
        public string DadosContrato
        {
            get { return GetProperty(() => DadosContrato); }
            set
            {
                // The callback copies the new text into the movement, so the text that Gravar
                // sends includes the edits; Movimentacao must already be set when this setter
                // runs.
                SetProperty(() => DadosContrato, value,
                    () =>
                    {
                        Movimentacao.DadosContratoDavOs = DadosContrato;
                    });
            }
        }
        /// <summary>
        /// Maps the current movement into a FaturaFiscalDto (items reduced to code, description and
        /// net total), prints it, then adds a history entry. Any error is shown to the user, and
        /// the loader is hidden in every case.
        /// </summary>
        private async Task ImprimirFaturaFiscal()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var movimentacaoDto = Movimentacao;

                var faturaFiscalDto = new FaturaFiscalDto()
                {
                    Empresa = movimentacaoDto.Empresa,
                    Pessoa = movimentacaoDto.Pessoa,
                    Itens = movimentacaoDto.Itens.Select(x => new ItemFaturaFiscalDto
                    {
                        Codigo = x.ProdutoServico.CodigoInterno,
                        Descricao = x.ProdutoServico.Descricao,
                        TotalLiquido = x.TotalLiquido
                    }),
                    Numero = movimentacaoDto.Numero,
                    Observacao = movimentacaoDto.Observacao
                };

                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(new RelatorioFaturaFiscal(faturaFiscalDto));

                // The history entry is written only after the print call returns without throwing.
                await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service =>
                    service.AdicionarHistoricoAsync(
                        new HistoricoDto
                        {
                            DataHora = DateTime.Now,
                            MovimentacaoReferencia = movimentacaoDto.Id,
                            Observacao = "Impresso da fatura gerado com sucesso",
                            SituacaoMovimentacao = movimentacaoDto.Situacao
                        }));

            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
        private async Task GerarFaturaFiscal()
        {
            try
            {
                // Declining here returns early, but the finally block still runs and shows
                // "Concluído!".
                if (DialogoFactory.MostrarDialogoSimNao("Deseja gerar a fatura?") != System.Windows.MessageBoxResult.Yes) return;

                LoaderProcessoService.MostrarLoader("Gerando fatura...");

                var movimentacaoDto = Movimentacao;

                // A previous invoice is detected by a history observation containing "Fatura". The
                // entry written at the end of this method ("Fatura gerada com sucesso") matches.
                // The print entry ("Impresso da fatura…") does not match, because Contains is
                // case-sensitive. The date shown is taken from the last matching entry.
                if (movimentacaoDto.Historicos.Any(x => x.Observacao.Contains("Fatura")))
                {
                    if (
                        DialogoFactory.MostrarDialogoSimNao(
                              string.Format(
                                "Já existe uma fatura gerada em {0}, deseja continuar?",
                                 HelperDate.FormatarData(
                                     movimentacaoDto.Historicos.
                                         Last(x => x.Observacao.Contains("Fatura")).DataHora, FormatoData.DataVisaoCompleta))) != System.Windows.MessageBoxResult.Yes)
                        return;
                }
                // Order numbers start at 0. Installments with a zero value are skipped before the
                // number is consumed, so installments of 100, 0 and 50 get orders 0 and 1.
                int ordem = 0;
                var parcelasGeradas = new Lista<RecebimentoDto>();
                foreach (var pr in movimentacaoDto.PagamentosRecebimentos)
                {
                    // Values of zero or below are never turned into receivables; the user is only
                    // told.
                    if (pr.Valor <= 0)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Parcela com valor zerado não será adicionada.");
                        continue;
                    }

                    var recebimentoDto = new RecebimentoDto()
                    {
                        Descricao = string.Format("Fatura DAV-OS número {0}", movimentacaoDto.Numero),
                        Pessoa = pr.Pessoa,
                        DataEmissao = DateTime.Now,
                        Conta = pr.Conta,
                        Documento = movimentacaoDto.Numero.ToString(),
                        EspeciePagamento = pr.EspeciePagamento,
                        CentroCusto = pr.CentroCusto,
                        PlanoConta = pr.PlanoConta,
                        Valor = pr.Valor,
                        DataVencimento = pr.DataVencimento,
                        Ordem = ordem++,
                        MovimentacaoReferenciaFaturaFiscal = movimentacaoDto.Id,
                        ContratoReferenciaFaturaFiscal = string.Empty,
                        Juro = DadosSistema.ConfiguracaoDto.Financeiro.PercentualJuro.Valor,
                        Multa = DadosSistema.ConfiguracaoDto.Financeiro.PercentualMulta.Valor
                    };
                    var dataVencimento = pr.DataVencimento;
                    // The time of day is ignored, so an installment due today at 15:00 counts as
                    // paid on the spot.
                    recebimentoDto.AVista = dataVencimento.Date.Equals(DateTime.Today);

                    // Species code 8 is the one the message calls Boleto; a boleto already past
                    // due is not created.
                    if (recebimentoDto.EspeciePagamento.Codigo == 8 && recebimentoDto.DataVencimento < DateTime.Today)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Parcela com espécie Boleto e vencimento anterior à data atual não será adicionada.");
                        continue;
                    }
                    // Each receivable is added one by one through the service, and the DTO
                    // returned by the server is kept. Later steps use that DTO's Id and IsBoleto.
                    parcelasGeradas.Adicionar(await _service.Canal<IRecebimentoModuleService, Task<RecebimentoDto>>(x => x.AdicionarAsync(recebimentoDto)));
                }
                // Settles installments due today whose species is not code 8, plus any overdue
                // ones. For example, cash due today, a boleto due today and a card due next month
                // settle only the cash one.
                if (parcelasGeradas.Itens.Any(x => x.AVista || (x.DataVencimento < DateTime.Today)))
                    _service.Canal<IRecebimentoModuleService>(x =>
                     x.QuitarParcelasAvista(parcelasGeradas.Itens.Where(y => (y.AVista && y.EspeciePagamento.Codigo != 8) || (y.DataVencimento < DateTime.Today)).Select(t => t.Id))
                    );

                // Boleto handling applies only when at least one created receivable reports
                // IsBoleto.
                if (parcelasGeradas.Itens.Any(x => x.IsBoleto))
                {
                    ImpressaoBoletoService
                        .Init()
                        .ComBoletoProxyService(_boletoProxyService)
                        .VerificarImpressaoBoletosFaturaFiscal(parcelasGeradas.Itens);

                    var configuracao = await _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailBoletoParaFaturaAsync(movimentacaoDto));

                    var configuracaoEmail = configuracao;

                    // Without an SMTP server this throws to the outer catch. The receivables
                    // already created stay, and no history entry is written.
                    if (string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))
                        throw new Exception(
                            "Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");

                    // Receivables whose payer has no billing email are skipped without notice.
                    foreach (var rec in parcelasGeradas.Itens.Where(x => x.IsBoleto))
                    {
                        if (!string.IsNullOrEmpty(rec.Pessoa.EmailCobrancaPrincipal.Endereco))
                        {
                            // Each email carries a PDF holding just that receivable's boleto. The
                            // file name is built from document and order, so document 123 with
                            // order 0 gives "Boleto_123-0 <guid>.pdf"; the GUID keeps names
                            // unique.
                            var pdf = BoletoService.ObterArquivoPdf(new List<IBoletoProxy> {_boletoProxyService.RetornarBoletoProxy(rec)});
                            var nomeArquivo = string.Format("Boleto_{0} {1}.pdf", string.Join("_", new[] {String.Format("{0}-{1}", rec.Documento, rec.Ordem)}),
                                Guid.NewGuid());

                            try
                            {
                                await
                                    EnvioEmailMovimentacaoService.Criar(_service, movimentacaoDto, _boletoProxyService).
                                        EnviarEmail(configuracaoEmail,
                                            configuracaoEmail.ModeloEmail,
                                            rec.Pessoa.EmailCobrancaPrincipal.Endereco,
                                            new AnexoEmail(pdf, nomeArquivo));
                            }
                            catch (Exception e)
                            {
                                // The error is logged and rethrown, so the outer catch shows it.
                                // The remaining boletos are not sent and no history is written.
                                Console.WriteLine(e);
                                throw;
                            }
                        }
                        
                    }
                }
                // This history entry is what the check above looks for the next time an invoice is
                // generated.
                await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service =>
                    service.AdicionarHistoricoAsync(
                        new HistoricoDto
                        {
                            DataHora = DateTime.Now,
                            MovimentacaoReferencia = movimentacaoDto.Id,
                            Observacao = "Fatura gerada com sucesso",
                            SituacaoMovimentacao = movimentacaoDto.Situacao
                        }));
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            } 
            finally
            {
                // Runs on success, on error and on the early return, so "Concluído!" is always
                // shown; the loader is hidden even if it was never shown.
                DialogoFactory.MostrarDialogoConfirma("Concluído!");
                LoaderProcessoService.EsconderLoader();
            }
        }
        public void Preencher(MovimentacaoDto movimentacaoDto, 
            IWService service,
            IBoletoProxyService boletoProxyService,
            IImpressoraNaoFiscalService impressoraNaoFiscalService)
        {
            // A null movement leaves the panel's previous state and services untouched.
            if (HelperObject.IsNull(movimentacaoDto)) return;
            // Movimentacao is set before DadosContrato because the DadosContrato setter writes
            // into Movimentacao.
            Movimentacao = movimentacaoDto;
            DadosContrato = movimentacaoDto?.DadosContratoDavOs;
            Titulo = string.Format("Contrato locação - Ordem de serviço {0}", Movimentacao.Numero);
            _service = service;
            _boletoProxyService = boletoProxyService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
        }
        /// <summary>
        /// Saves only DAV movements, blocking on the async update through the global service rather
        /// than _service. The returned version is copied onto the in-memory movement so later saves
        /// carry it. The left panel and the main right panel are then refreshed before navigating
        /// back.
        /// </summary>
        void Gravar()
        {
            if (!Movimentacao.Dav) return;

            var dto = DadosSistema.GetService().
                Canal<IDocumentoAuxiliarOrdemServicoModuleService, Task<MovimentacaoDto>>(x => x.AtualizarAsync(Movimentacao)).Result;

            Movimentacao.Versao = dto.Versao;
            Movimentacao.CalculadoPeloSistema = true;
            // The movement object is changed in place, so the change is raised explicitly to
            // refresh the bindings.
            RaisePropertyChanged(() => Movimentacao);
            _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().AtualizarOs(Movimentacao);
            _seletorDireito.Get<PainelDireitoOrdemServico>().SetarFocoAdicionarDavOs(true);
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// Closing does not save, but contract edits are already on the shared movement object
        /// through the DadosContrato setter.
        /// </summary>
        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        /// <summary>
        /// No work is done on load or unload; Preencher supplies all the state.
        /// </summary>
        public void Load()
        {

        }

        public void UnLoad()
        {

        }
        /// <summary>
        /// The selector may always leave this panel, even with unsaved edits.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }
        /// <summary>
        /// FecharCommand has a setter, unlike the key commands, so it can be replaced from outside.
        /// </summary>
        public ICommand FecharCommand { get; set; }
        public ICommand F7Command { get; }
        public ICommand CtrlICommand { get; }
        public ICommand CtrlGCommand { get; }
    }
}
