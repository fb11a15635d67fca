/*
 * Generates a remittance (remessa) file for the selected boletos, then advances the account's
 * daily and overall file counters, marks each boleto as being processed and can print a summary
 * report. A caller builds it fluently with Init and the Com methods. The account, both services
 * and both callbacks must be set before GerarArquivoRemessa is called, because none of them is
 * checked for null. GerarArquivoRemessa hands GerarArquivo to the process service with
 * RetornoGerarArquivo as its completion callback. That callback either reports a failure or clears
 * the search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using DevExpress.XtraReports.UI;
using Otus.Infraestrutura.Models;
using Otus.Modulo.GerenciadorBoletos.Reports;

namespace Otus.Modulo.GerenciadorBoletos.ViewModels
{
    public class GeracaoArquivoRemessa
    {
        /// <summary>
        /// Supplies, through its agency boleto settings, the output directory, the sequence
        /// counters, the layout and the collection type; those counters are overwritten after a
        /// file is generated.
        /// </summary>
        private ContaDto _conta;
        private Action _limparPesquisa;
        private IExecutarProcessoService _executarProcessoService;
        private IWService _service;
        /// <summary>
        /// Receives the boleto DTOs once their file numbers, status and date have been stamped.
        /// </summary>
        private Action<IEnumerable<BoletoDto>> _atualizarBoletosProcessados;

        /// <summary>
        /// Construction goes through Init so that the Com methods can be chained.
        /// </summary>
        private GeracaoArquivoRemessa() { }

        public static GeracaoArquivoRemessa Init()
        {
            return new GeracaoArquivoRemessa();
        }

        public GeracaoArquivoRemessa ComConta(ContaDto conta)
        {
            _conta = conta;
            return this;
        }

        public GeracaoArquivoRemessa ComActioLimparPesquisa(Action limparPesquisa)
        {
            _limparPesquisa = limparPesquisa;
            return this;
        }

        public GeracaoArquivoRemessa ComExecutarProcessoService(IExecutarProcessoService executarProcessoService)
        {
            _executarProcessoService = executarProcessoService;
            return this;
        }

        public GeracaoArquivoRemessa ComService(IWService service)
        {
            _service = service;
            return this;
        }

        public GeracaoArquivoRemessa ComActionAtualizarBoletosProcessados(Action<IEnumerable<BoletoDto>> atualizarBoletosProcessados)
        {
            _atualizarBoletosProcessados = atualizarBoletosProcessados;
            return this;
        }

        /// <summary>
        /// The directory is read from the account before the work is queued and is passed into it,
        /// together with RetornoGerarArquivo as the completion callback.
        /// </summary>
        public void GerarArquivoRemessa(IEnumerable<GerenciadorBoletoViewModel> itensSelecionados)
        {
            var diretorioArquivoRemessa = _conta.Agencia.Boleto.DiretorioArquivoRemessa;
            _executarProcessoService.AdicionarProcesso(() => GerarArquivo(itensSelecionados, diretorioArquivoRemessa, _conta), RetornoGerarArquivo);
        }

        private void GerarArquivo(IEnumerable<GerenciadorBoletoViewModel> itens, string diretorioArquivoRemessa, ContaDto conta)
        {
            // An empty configured directory falls back to a folder picker; if that also yields
            // nothing, the exception below stops the work before any file is written or any
            // counter changes.
            if (string.IsNullOrEmpty(diretorioArquivoRemessa))
                diretorioArquivoRemessa = SelecionarDiretorio("Selecione o diretório onde o arquivo de remessa deve ser salvo");
            if (string.IsNullOrEmpty(diretorioArquivoRemessa))
                throw new Exception("Informe o diretório onde o arquivo de remessa deve ser salvo.");

            // Both numbers come from the current counters but are saved only after the file is
            // written; for example, a stored NumeroSequencialArquivo of 41 gives file number 42.
            var sequenciaRemessaDiaria = RetornarSequenciaRemessaDiaria(conta);
            var numeroArquivoRemessa = conta.Agencia.Boleto.NumeroSequencialArquivo + 1;

            // Layout code 1 selects TipoArquivo.Remessa240; every other code selects Remessa400.
            var tipoArquivo = conta.Agencia.Boleto.LayoutArquivoRemessaRetorno.Codigo == 1 ?
                TipoArquivo.Remessa240 : TipoArquivo.Remessa400;

            var boletosProxy = itens.Select(x => x.BoletoProxy).ToList();
            // For collection type code 99, the user picks one of the bank's other collection
            // types, with 99 left out of the choices, and that code is set on every boleto before
            // generation.
            if (conta.Agencia.Boleto.TipoCobranca.Codigo == 99)
            {
                var tipoCobranca = DialogoFactory.MostrarDialogoComboBox(
                    "Selecione o tipo de cobrança",
                    "Tipo de cobrança",
                    conta.Agencia.Banco.TiposCobranca.Where(x => x.Codigo != 99),
                    "Descricao");

                foreach (var boleto in boletosProxy)
                    boleto.ContaBoleto.SetarTipoCobranca(tipoCobranca.Codigo);
            }

            var arquivoGerado = BoletoService.GerarArquivoRemessa(
                boletosProxy,
                diretorioArquivoRemessa,
                tipoArquivo,
                sequenciaRemessaDiaria,
                numeroArquivoRemessa);

            // Dispatcher.Invoke runs the message on the UI thread and returns only after that call
            // finishes, so the counters are saved afterwards.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
                DialogoFactory.MostrarDialogoConfirma(
                    $"Arquivo {arquivoGerado} gerado com sucesso!"));

            // This method is async void and is not awaited, so the boleto update below runs
            // without waiting for the server to respond.
            SalvarAtualizacaoSequenciaRemessaDiariaENumeroArquivoRemessa(conta, sequenciaRemessaDiaria, numeroArquivoRemessa);
            AtualizarNumeroSequenciaArquivoRemessaNoBoleto(
                itens.Select(x => x.Dto), sequenciaRemessaDiaria, numeroArquivoRemessa);
        }

        /// <summary>
        /// Runs the WinForms folder dialog on the UI dispatcher and returns SelectedPath, which
        /// stays empty when nothing is chosen; the caller treats that as no directory.
        /// </summary>
        private static string SelecionarDiretorio(string descricao)
        {
            return System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                var diretorio = new FolderBrowserDialog
                {
                    Description = descricao
                };
                diretorio.ShowDialog();
                return diretorio.SelectedPath;
            });
        }

        /// <summary>
        /// The daily sequence increments only when the last remittance is dated today and otherwise
        /// restarts at 1; a stored 3 from today gives 4, while a stored 3 from yesterday gives 1.
        /// </summary>
        private static int RetornarSequenciaRemessaDiaria(ContaDto conta)
        {
            var sequencia = conta.Agencia.Boleto.NumeroSequencialArquivoRemessa;
            if (conta.Agencia.Boleto.DataRemessa.Date == DateTime.Now.Date)
                sequencia += 1;
            else sequencia = 1;
            return sequencia;
        }

        /// <summary>
        /// Stamps each boleto with both numbers, the current time and a status: ProcessandoBaixa
        /// when a write-off was requested, otherwise Processando. It then passes the boletos to the
        /// update callback and offers to print the summary.
        /// </summary>
        private void AtualizarNumeroSequenciaArquivoRemessaNoBoleto(
            IEnumerable<BoletoDto> boletos,
            int numeroSequencialArquivoRemessaDiaria,
            int numeroArquivoRemessa)
        {
            foreach (var boleto in boletos)
            {
                boleto.NumeroSequencialArquivoRemessaDiaria = numeroSequencialArquivoRemessaDiaria;
                boleto.NumeroSequencialArquivo = numeroArquivoRemessa;
                boleto.SituacaoBoleto = boleto.SolicitacaoDeBaixa ? SituacaoBoleto.ProcessandoBaixa : SituacaoBoleto.Processando;
                boleto.DataRemessa = DateTime.Now;
            }
            _atualizarBoletosProcessados(boletos);
            if (DialogoFactory.MostrarDialogoSimNao("Imprimir resumo da remessa?") == MessageBoxResult.Yes)
                ImprimirResumo(boletos);
        }

        /// <summary>
        /// Holds the rows of the last printed summary and is rebuilt from scratch on each print.
        /// </summary>
        public Lista<ItemResumoViewModel> Resumos { get; set; }

        private void ImprimirResumo(IEnumerable<BoletoDto> boletosDto)
        {
            Resumos = new Lista<ItemResumoViewModel>();
            foreach (var boleto in boletosDto)
                AdicionarItemResumoQuitado(boleto);
            Imprimir();
        }

        /// <summary>
        /// Adds one summary row per boleto. The document number joins the installment's document
        /// and order with a hyphen, so document 1050 with order 2 gives "1050-2". The boleto Id
        /// goes into the company-use field.
        /// </summary>
        private void AdicionarItemResumoQuitado(BoletoDto boleto)
        {
            Resumos.Adicionar(ItemResumoViewModel.Init()
                .ComStatusProcessamento(boleto.SituacaoBoleto.RetornarDescricao())
                .ComNumeroDocumento($"{boleto.ParcelaRecebimento.Documento}-{boleto.ParcelaRecebimento.Ordem}")
                .ComNossoNumero(boleto.NossoNumeroFormatado)
                .ComSacado(boleto.ParcelaRecebimento.Pessoa.Nome)
                .ComValor(boleto.ParcelaRecebimento.Valor)
                .ComDataVencimento(boleto.ParcelaRecebimento.DataVencimento)
                .ComDescricaoConta(boleto.ParcelaRecebimento.Conta.ToText)
                .ComUsoEmpresa(boleto.Id)
                .ComAntecipado(boleto.Antecipado)
                .ComDataAntecipacao(boleto.DataAntecipacao)
                .Criar());
        }

        /// <summary>
        /// A loader is shown while the report is built and previewed; a failure is reported through
        /// ShowLastException, and the finally block hides the loader in every case.
        /// </summary>
        private void Imprimir()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var relatorio = new ResumoRemessa(Resumos.Itens).Processar();
                relatorio.ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// The new daily sequence, the current date and the file number are written into the
        /// account's boleto settings before the whole account is sent to the account service, so
        /// the in-memory values change even if that remote call fails.
        /// </summary>
        private async void SalvarAtualizacaoSequenciaRemessaDiariaENumeroArquivoRemessa(ContaDto conta, int sequenciaRemessaDiaria, int numeroArquivoRemessa)
        {
            conta.Agencia.Boleto.NumeroSequencialArquivoRemessa = sequenciaRemessaDiaria;
            conta.Agencia.Boleto.DataRemessa = DateTime.Now;
            conta.Agencia.Boleto.NumeroSequencialArquivo = numeroArquivoRemessa;
            await _service.Canal(async (IContaModuleService service) => await service.AtualizarAsync(conta));
        }

        /// <summary>
        /// An Exception argument is rethrown so that the catch below shows its inner message when
        /// there is one, or else its own message; any other argument clears the search through the
        /// supplied action.
        /// </summary>
        private void RetornoGerarArquivo(object obj)
        {
            try
            {
                var ex = obj as Exception;
                if (ex != null)
                    throw ex;
                _limparPesquisa();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message);
            }
        }
    }
}
