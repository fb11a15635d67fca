/*
 * Generates a bank remittance file for the selected boletos and then records the new file numbers
 * on the account and on each boleto. The object is built fluently with Init and the Com* methods,
 * and every dependency must be set before GerarArquivoRemessa is called. GerarArquivoRemessa
 * queues GerarArquivo on the process service and passes RetornoGerarArquivo as its callback.
 * GerarArquivo picks the folder, computes the daily sequence and the file number, and writes the
 * file. It then saves the counters and asks whether to print a summary. The _imprimirResumo flag
 * and the Resumos list carry that choice over to the callback, which shows the report.
 */
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using Otus.Modulo.GestaoBoletos.Reports;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using FolderBrowserDialog = System.Windows.Forms.FolderBrowserDialog;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.GestaoBoletos.ViewModels.BoletoDetalhesViewModel
{
    public class GeracaoArquivoRemessa
    {
        /// <summary>
        /// Holds the account whose agency settings supply the folder, the counters and the layout,
        /// and whose Descricao becomes the report title.
        /// </summary>
        private ContaDto _conta;
        private Action _limparPesquisa;
        private IExecutarProcessoService _executarProcessoService;
        private IWService _service;
        private Action<IEnumerable<BoletoDto>> _atualizarBoletosProcessados;
        /// <summary>
        /// Set during generation and read in RetornoGerarArquivo, so the summary report is shown
        /// only after the queued work has returned.
        /// </summary>
        private bool _imprimirResumo = false;

        /// <summary>
        /// A private constructor, so instances come only from Init.
        /// </summary>
        private GeracaoArquivoRemessa() { }

        public static GeracaoArquivoRemessa Init() => new GeracaoArquivoRemessa();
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

        public void GerarArquivoRemessa(IEnumerable<GerenciadorBoletoViewModel> itensSelecionados)
        {
            // The folder is read before queuing. GerarArquivo validates it and may replace it.
            var diretorioArquivoRemessa = _conta.Agencia.Boleto.DiretorioArquivoRemessa;
            _executarProcessoService.AdicionarProcesso(() => GerarArquivo(itensSelecionados, diretorioArquivoRemessa, _conta), RetornoGerarArquivo);
        }

        private void GerarArquivo(IEnumerable<GerenciadorBoletoViewModel> itens, string diretorioArquivoRemessa, ContaDto conta)
        {
            // A blank or non-existent folder makes the user choose one. Cancelling that dialog
            // leaves an empty path, which the next check rejects.
            if (string.IsNullOrEmpty(diretorioArquivoRemessa) || !Directory.Exists(diretorioArquivoRemessa))
                diretorioArquivoRemessa = SelecionarDiretorio("Selecione o diretório onde o arquivo de remessa deve ser salvo");

            if (string.IsNullOrEmpty(diretorioArquivoRemessa))
                throw new Exception("Informe o diretório onde o arquivo de remessa deve ser salvo.");


            // Both numbers are computed from the account before generation, and they are persisted
            // only after the file has been written.
            var sequenciaRemessaDiaria = RetornarSequenciaRemessaDiaria(conta);
            // For example, a stored NumeroSequencialArquivo of 57 gives file number 58.
            var numeroArquivoRemessa = conta.Agencia.Boleto.NumeroSequencialArquivo + 1;
            // Only a layout code equal to CNAB240 selects CNAB240. Every other code falls back to
            // CNAB400.
            var tipoArquivo = (TipoArquivo)conta.Agencia.Boleto.LayoutArquivoRemessaRetorno.Codigo == TipoArquivo.CNAB240 ? TipoArquivo.CNAB240 : TipoArquivo.CNAB400;

            var listaDeBoletos = itens.Select(x => x.BoletoProxy).ToList();

            // When the agency's collection type code is 99, the user chooses one of the bank's
            // other types. That code is then applied to every boleto before the file is built.
            if (conta.Agencia.Boleto.TipoCobranca.Codigo == 99)
            {
                var tipoCobranca = DialogoFactory.MostrarDialogoComboBox<TipoCobrancaDto>("Selecione o tipo de cobrança",
                   "Tipo de cobrança",
                   conta.Agencia.Banco.TiposCobranca.Where(x => x.Codigo != 99),
                   "Descricao", true);

                foreach (var item in listaDeBoletos)
                {
                    item.ContaBoleto.SetarTipoCobranca(tipoCobranca.Codigo);
                }
            }

            var arquivoGerado = BoletoService.GerarArquivoRemessa(listaDeBoletos, diretorioArquivoRemessa, tipoArquivo, sequenciaRemessaDiaria, numeroArquivoRemessa);
            // Invoked on the application dispatcher, so the dialog is created on the UI thread
            // whatever thread runs this method.
            Application.Current.Dispatcher.Invoke(() => DialogoFactory.MostrarDialogoConfirma($"Arquivo {arquivoGerado} gerado com sucesso!"));

            // This call is async void, so GerarArquivo does not wait for the account update before
            // it updates the boletos.
            SalvarAtualizacaoSequenciaRemessaDiariaENumeroArquivoRemessa(conta, sequenciaRemessaDiaria, numeroArquivoRemessa);
            AtualizarNumeroSequenciaArquivoRemessaNoBoleto(itens.Select(x => x.Dto), sequenciaRemessaDiaria, numeroArquivoRemessa);

        }

        /// <summary>
        /// Runs the folder dialog on the UI dispatcher and returns SelectedPath. That value is
        /// empty when nothing is chosen.
        /// </summary>
        private static string SelecionarDiretorio(string descricao)
        {
            return Application.Current.Dispatcher.Invoke<string>(() =>
            {
                var folderBrowser = new FolderBrowserDialog() { Description = descricao };
                folderBrowser.ShowDialog();
                return folderBrowser.SelectedPath;
            });
        }

        /// <summary>
        /// Continues the sequence only when the last remittance was made today. For example, stored
        /// 3 with DataRemessa today gives 4, and stored 3 with DataRemessa yesterday gives 1.
        /// </summary>
        private static int RetornarSequenciaRemessaDiaria(ContaDto conta)
        {
            var sequenciaRemessaDiaria = conta.Agencia.Boleto.NumeroSequencialArquivoRemessa;

            if (conta.Agencia.Boleto.DataRemessa.Date == DateTime.Now.Date)
                sequenciaRemessaDiaria++;
            else
                sequenciaRemessaDiaria = 1;

            return sequenciaRemessaDiaria;
        }

        /// <summary>
        /// Stamps each boleto with both numbers, the status and the current time, then hands the
        /// set to the refresh callback.
        /// </summary>
        private void AtualizarNumeroSequenciaArquivoRemessaNoBoleto(IEnumerable<BoletoDto> boletos, int numeroSequencialArquivoRemessaDiaria, int numeroArquivoRemessa)
        {
            foreach (var boleto in boletos)
            {
                boleto.NumeroSequencialArquivoRemessaDiaria = numeroSequencialArquivoRemessaDiaria;
                boleto.NumeroSequencialArquivo = numeroArquivoRemessa;
                // A boleto with a pending write-off request gets RemessaBaixa. All others get
                // Remessa.
                boleto.SituacaoBoleto = boleto.SolicitacaoDeBaixa ? SituacaoBoleto.RemessaBaixa : SituacaoBoleto.Remessa;
                boleto.DataRemessa = DateTime.Now;
            }

            _atualizarBoletosProcessados(boletos);
            // Cleared on each run, so an earlier "yes" does not trigger printing again.
            _imprimirResumo = false;
            if (DialogoFactory.MostrarDialogoSimNao("Imprimir resumo da remessa?") == MessageBoxResult.Yes)
            {
                _imprimirResumo = true;
                ImprimirResumo(boletos);
            }
        }

        /// <summary>
        /// Filled by ImprimirResumo and read by Imprimir when the report is built.
        /// </summary>
        public Lista<ItemResumoViewModel> Resumos { get; set; }
        /// <summary>
        /// Only builds the summary rows. The report itself is shown later by RetornoGerarArquivo
        /// through Imprimir.
        /// </summary>
        private void ImprimirResumo(IEnumerable<BoletoDto> boletosDto)
        {
            Resumos = new Lista<ItemResumoViewModel>();
            foreach (var boleto in boletosDto)
            {
                AdicionarItemResumoQuitado(boleto);
            }

        }

        private void AdicionarItemResumoQuitado(BoletoDto boleto)
        {
            // The document number joins Documento and Ordem with a hyphen, for example 1234 and 2
            // give "1234-2". The boleto Id goes into UsoEmpresa.
            Resumos.Adicionar(ItemResumoViewModel.Init()
                  .ComStatusProcessamento(HelperEnum.RetornarDescricao(boleto.SituacaoBoleto))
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
        /// Shows a loader while it builds the ResumoRemessa report from Resumos.Itens and opens its
        /// preview. Errors go to HelperException, and the finally block always hides the loader.
        /// </summary>
        private void Imprimir()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var resumoReport = new ResumoRemessa(Resumos.Itens, _conta.Descricao).Processar();
                resumoReport.ShowPreviewDialog();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Writes the new daily sequence, today's date and the file number onto the agency
        /// settings, then sends the whole account through the account service's AtualizarAsync.
        /// </summary>
        private async void SalvarAtualizacaoSequenciaRemessaDiariaENumeroArquivoRemessa(ContaDto conta, int sequenciaRemessaDiaria, int numeroArquivoRemessa)
        {
            conta.Agencia.Boleto.NumeroSequencialArquivoRemessa = sequenciaRemessaDiaria;
            conta.Agencia.Boleto.DataRemessa = DateTime.Now;
            conta.Agencia.Boleto.NumeroSequencialArquivo = numeroArquivoRemessa;
            _ = await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo.IContaModuleService, Task<ContaDto>>(
               async service => await service.AtualizarAsync(conta));
        }



        /// <summary>
        /// Callback of the queued process. The summary print is checked first. An Exception
        /// received in obj is rethrown so that the catch block shows its inner message, or its own
        /// message when there is no inner one.
        /// </summary>
        private void RetornoGerarArquivo(object obj)
        {
            try
            {
                if (_imprimirResumo)
                {
                    Imprimir();
                }

                if (obj is Exception ex)
                    throw ex;

                // The search is cleared only when no exception arrived.
                _limparPesquisa();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message);
            }
        }
    }

}
