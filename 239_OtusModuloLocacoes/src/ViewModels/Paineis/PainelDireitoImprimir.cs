/*
 * Right-side panel that prints or shares a rental contract. Load sets the permission flag, fills
 * DadosContrato with a default observation fetched through the service and copies the rental's end
 * date, so Preencher must have set Locacao first. The print command renders
 * ImpressoContratoLocacao with that text in a preview dialog. The share command exports the same
 * report to PDF, base64-encodes it, asks for a phone number and sends it through WhatsAppService.
 * Observations picked in a list view are appended to DadosContrato.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Locacoes.Reports;

namespace Otus.Modulo.Locacoes.ViewModels.Paineis
{
    public class PainelDireitoImprimir : UpdateViewBindableBase, IPainel
    {
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Obtained from DadosSistema once, at construction, and used for the observation lookup.
        /// </summary>
        private readonly IWService _service;

        #region Construtores

        public PainelDireitoImprimir(Seletor<IPainel> seletorDireito)
        {
            _seletorDireito = seletorDireito;
            _service = DadosSistema.GetService();
            ImprimirCommand = new DelegateCommand(ImprimirContratoLocacao, !DadosContrato.IsNullOrEmpty());       
            CompartilharImpressosCommand = new AsyncCommand(CompartilharImpresso, !DadosContrato.IsNullOrEmpty());
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        #endregion Fim Construtores

        #region Propriedades

        public bool PodePesquisarObservacao
        {
            get => GetProperty(() => PodePesquisarObservacao);
            set => SetProperty(() => PodePesquisarObservacao, value);
        }

        public DateTime DataVencimentoContrato
        {
            get => GetProperty(() => DataVencimentoContrato);
            set => SetProperty(() => DataVencimentoContrato, value);
        }

        public string DadosContrato
        {
            get => GetProperty(() => DadosContrato);
            set => SetProperty(() => DadosContrato, value);
        }

        /// <summary>
        /// Appends the selected observations to the contract text with single spaces, e.g. "Taxa  "
        /// plus ["A", "B"] becomes "Taxa " and then "Taxa A B"; when the text is null or empty,
        /// only the joined contents remain.
        /// </summary>
        public SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>> ObservacaoCommandParameter => new SelecaoCommandParameter<IEnumerable<ObservacaoDadoAdicionalDto>>("ObservacaoDadoAdicionalListaView", acceptObject: observacao =>
        {
            if (!string.IsNullOrEmpty(DadosContrato))
            {
                DadosContrato = DadosContrato.TrimEnd() + " ";
            }

            DadosContrato += string.Join(" ", observacao.Select(x => x.Conteudo));
        }, true);

        #endregion Fim Propriedades

        #region Métodos

        #region Services

        public string ObterObservacaoPadrao(string referencia)
        {
            // Returns only the Conteudo of the observation found for the reference through the
            // service channel.
            return _service.Canal<IObservacaoDadoAdicionalModuleService, ObservacaoDadoAdicionalDto>(x => x.ObterObservacao(referencia)).Conteudo;
        }

        #endregion Fim Services

        #region Impressão

        private void ImprimirContratoLocacao()
        {
            // Any failure while building or previewing the report is shown through
            // ShowLastException, and the loader is hidden in every case.
            try
            {
                LoaderProcessoService.MostrarLoader($"Imprimindo...");
                ReportPrintTool printTool = new ReportPrintTool(new ImpressoContratoLocacao(Locacao, DadosContrato).Processar());
                printTool.ShowPreviewDialog();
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
        /// Exceptions reaching this catch are shown as a plain confirmation dialog with their
        /// message, unlike in ImprimirContratoLocacao, and the loader is hidden in every case.
        /// </summary>
        private async Task CompartilharImpresso()
        {
            try
            {
                LoaderProcessoService.MostrarLoader($"Imprimindo...");

                var pagamento = new ImpressoContratoLocacao(Locacao, DadosContrato);
                var arquivos = RetornarArquivoEnvioPdf(pagamento, TipoArquivoWhatsApp.Contrato);
                await CompartilharArquivosAsync(arquivos, ObterTelefone());
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Prefills the dialog with the client's main phone number; any result other than OK yields
        /// null, which makes CompartilharArquivosAsync return without sending anything.
        /// </summary>
        public string ObterTelefone()
        {
            string telefone = Locacao.Pessoa.TelefonePrincipal.Numero.ToStringEmptyWhenNull();
            if (DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp", $"Informe o celular com DDD e número.", null, false, false, true, telefone) != MessageBoxResult.OK)
                return null;
            return telefone;
        }

        private List<DadosArquivoFtp> RetornarArquivoEnvioPdf(IRelatorio impresso, TipoArquivoWhatsApp tipoArquivoWhatsApp)
        {
            string caminho = $"{impresso.Descricao}.pdf";

            var ms = new System.IO.MemoryStream();
            // The report is rendered to PDF in memory, and those bytes become the base64 payload,
            // named after the report's Descricao with a .pdf suffix.
            impresso.Processar().ExportToPdf(ms);

            var dadosArquivoEnvio = DadosArquivoFtp.Criar()
                .ComArquivoEnvio(
                    Objeto<ArquivoEnvio>
                    .Criar.ComNomeArquivo(caminho)
                    .ComArquivoBase64(Convert.ToBase64String(ms.ToArray()))
                ).ComTipoArquivoWhatsApp(tipoArquivoWhatsApp)
                .ComTipoArquivoCompartilhando(tipoArquivoWhatsApp.RetornarDescricao());

            var arquivos = new List<DadosArquivoFtp>();
            // The list therefore holds either zero files or one.
            if (dadosArquivoEnvio.IsNotNull())
            {
                arquivos.Add(dadosArquivoEnvio);
            }

            return arquivos;
        }

        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            // A null phone means the dialog was not confirmed, so nothing is sent.
            if (telefone.IsNull())
            {
                return;
            }

            // Reports the outcome of the share: a faulted task shows its exception, a non-empty
            // result string is shown as returned, and an empty or null result counts as success
            // and names the phone number.
            Action<Task<string>> actionContinueWith = (task) =>
            {
                if (task.IsFaulted)
                {
                    task.Exception.ShowLastException();
                }
                else
                {
                    if (!string.IsNullOrEmpty(task.Result))
                    {
                        DialogoFactory.MostrarDialogoConfirma(task.Result);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                    }
                }
            };

            // Because the continuation handles a faulted share task, such failures are shown there
            // and never reach the catch in CompartilharImpresso; awaiting ContinueWith waits until
            // the continuation's dialogs have run.
            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                    .ComArquivos(arquivos)
                    .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp?.Valor)
                    .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                    .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar()
                .ContinueWith(actionContinueWith);
        }

        #endregion Fim Impressão

        #endregion Fim Métodos

        #region Implementação de IPainel

        public void Preencher(LocacaoDto locacaoDto)
        {
            Locacao = locacaoDto;
            Titulo = "Impresso para locação";
        }

        public LocacaoDto Locacao { get; set; }

        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        public string Titulo { get; set; }

        public void Load()
        {
            // Only users who can run Gerencial, Administrador or AdministradorIndustria may search
            // observations.
            PodePesquisarObservacao = DadosSistema.PodeExecutarFuncao(typeof(Gerencial), typeof(Administrador), typeof(AdministradorIndustria));
            // Observacao que devera conter na folha impressa do contrato
            DadosContrato = !string.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ObservacaoContratoLocacaoPadrao.Referencia)
                ? ObterObservacaoPadrao(DadosSistema.ConfiguracaoDto.Saida.ObservacaoContratoLocacaoPadrao.Referencia)
                : string.Empty;

            // Reads Locacao, so it fails if Preencher has not yet supplied a rental.
            DataVencimentoContrato = Locacao.DataFinalLocacao;
        }

        #region Unload

        public void UnLoad()
        {
        }

        #endregion

        #region PodeVoltar

        public bool PodeVoltar()
        {
            return true;
        }

        #endregion

        #endregion

        #region Commands

        public ICommand FecharCommand { get; set; }

        public ICommand ImprimirCommand { get; set; }

        public ICommand CompartilharImpressosCommand { get; set; }

        #endregion

    }
}
