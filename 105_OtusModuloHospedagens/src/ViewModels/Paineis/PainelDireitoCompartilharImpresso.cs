/*
 * Lets the user send a stay's printed reports (statement, consumption statements, summary,
 * reservation receipt) as PDF files over WhatsApp from a right-side panel. Each share command
 * reloads the stay by Id from the hospedagem service, builds a report, and turns it into a Base64
 * PDF through RetornarArquivoEnvioPdf. It then asks for a phone number with ObterTelefone and
 * sends through CompartilharArquivosAsync. Preencher must run before the share commands are used,
 * because they and their CanExecute predicates read Hospedagem. Errors end in a message dialog,
 * and the loader is hidden in every finally block.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Hospedagens.Reports;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class PainelDireitoCompartilharImpresso : UpdateViewBindableBase, IPainel
    {
        #region fields

        /// <summary>
        /// Panel navigator shared with the host; FecharMethod asks it to go back to the previous
        /// panel.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Service channel taken once at construction and used by every share handler to reload the
        /// stay.
        /// </summary>
        private readonly MelriRa.Infrastructure.Crosscutting.Interfaces.IWService _service;

        #endregion

        #region Properties

        /// <summary>
        /// Stay whose reports are shared, set by Preencher. The predicates test both a plain null
        /// and the HospedagemDtoNull null object before reading its situation or guests.
        /// </summary>
        public HospedagemDto Hospedagem
        {
            get { return GetProperty(() => Hospedagem); }
            set { SetProperty(() => Hospedagem, value); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each share command pairs an async handler with a predicate that decides whether it can
        /// run.
        /// </summary>
        public PainelDireitoCompartilharImpresso(Seletor<IPainel> seletorDireito)
        {
            _seletorDireito = seletorDireito;
            _service = DadosSistema.GetService();
            FecharCommand = new DelegateCommand(FecharMethod);
            CompartilharExtratoHospedagemCommand = new AsyncCommand(CompartilharExtratoHospedagem, PodeCompartilharExtratoHospedagem);
            CompartilharDemonstrativoConsumoCommand = new AsyncCommand(CompartilharDemonstrativoConsumo, PodeCompartilharDemonstrativoConsumo);
            CompartilharDemonstrativoConsumoCompletoCommand = new AsyncCommand(CompartilharDemonstrativoConsumoCompleto, PodeCompartilharDemonstrativoConsumoCompleto);
            CompartilharResumoCommand = new AsyncCommand(CompartilharResumo, PodeCompartilharResumo);
            CompartilharComprovanteReservaCommand = new AsyncCommand(CompartilharComprovanteReserva, PodeCompartilharComprovanteReserva);
        }

        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        private async Task CompartilharExtratoHospedagem()
        {
            try
            {
                // The stay is fetched again by Id so the report is built from the server's data,
                // not from the copy held in Hospedagem.
                var hospedagemAtualizada = await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IHospedagemModuleService, Task<HospedagemDto>>(
                    x => x.ObterHospedagemReferencia(Hospedagem.Id));

                // The loader is shown after the fetch here, but the finally block still hides it
                // on every path, including a failed fetch.
                LoaderProcessoService.MostrarLoader("Imprimindo extrato da hospedagem...");
                var impresso = new ExtratoHospedagem(hospedagemAtualizada);
                var arquivos = RetornarArquivoEnvioPdf(impresso, MelriRa.Infrastructure.Crosscutting.Enum.TipoArquivoWhatsApp.ExtratoHospedagem);

                // The phone prompt appears only after the PDF is built; if the user cancels it, a
                // null number reaches CompartilharArquivosAsync, which returns without sending.
                await CompartilharArquivosAsync(arquivos, ObterTelefone());
            }
            catch (Exception ex)
            {
                // Exceptions from the fetch, the report or the send setup are shown as a message
                // instead of escaping the async command.
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private bool PodeCompartilharExtratoHospedagem()
        {
            // Enabled only when the stay's situation code is exactly 3.
            return Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>() && Hospedagem.SituacaoHospedagem.Codigo.Equals(3);
        }

        /// <summary>
        /// An empty reference returns the PessoaDtoNull null object without calling the service;
        /// otherwise the person is loaded synchronously by Id.
        /// </summary>
        private PessoaDto ObterPessoa(string pessoaReferencia)
        {
            return pessoaReferencia.IsEmpty()
                ? new PessoaDtoNull()
                : DadosSistema.GetService().Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(pessoaReferencia));
        }

        /// <summary>
        /// Must be called before the panel is shown, since the predicates and handlers all depend
        /// on Hospedagem.
        /// </summary>
        public void Preencher(HospedagemDto hospedagemDto)
        {
            Hospedagem = hospedagemDto;
            Titulo = "Compartilhar impressos whatsapp";
        }

        private async Task CompartilharDemonstrativoConsumo()
        {
            try
            {
                var hospedagemAtualizada = await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IHospedagemModuleService, Task<HospedagemDto>>(
                    x => x.ObterHospedagemReferencia(Hospedagem.Id));

                // Only the first guest's Comanda decides the path: with guests whose comandas are
                // [0, 5], the first is 0, so the report without a client is produced even though a
                // comanda exists.
                if (hospedagemAtualizada.Hospedes.Select(x => x.Comanda).FirstOrDefault() == 0)
                {
                    LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");

                    var impresso = new DemonstrativoConsumoSemCliente(hospedagemAtualizada);

                    var arquivos = RetornarArquivoEnvioPdf(impresso, MelriRa.Infrastructure.Crosscutting.Enum.TipoArquivoWhatsApp.DemonstrativoConsumo);

                    await CompartilharArquivosAsync(arquivos, ObterTelefone());
                    return;
                }

                // The user picks a guest entry by its Comanda; a cancelled dialog gives null and
                // the method returns before any loader or send.
                var comandaAcesso = DialogoFactory.MostrarDialogoComboBox("Informe de qual comanda você deseja obter o demonstrativo de consumo", "Comandas", hospedagemAtualizada.Hospedes, "Comanda");

                if (comandaAcesso.IsNull())
                    return;

                // A guest without a linked person reference yields PessoaDtoNull, which the next
                // step replaces with a person built from the name and document stored on the guest
                // entry.
                var clienteSelecionado = ObterPessoa(comandaAcesso.PessoaReferencia);

                var cliente = (clienteSelecionado.Is<PessoaDtoNull>())
                    ? new PessoaDto { Nome = comandaAcesso.PessoaNome, CpfCnpjFormatado = comandaAcesso.PessoaDocumento }
                    : clienteSelecionado;

                // The loader appears only after the selection dialog closes, so it is never shown
                // while the user is choosing.
                LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");

                var selecinado = new DemonstrativoConsumo(hospedagemAtualizada, cliente, comandaAcesso.Comanda);

                var arquivosEnvio = RetornarArquivoEnvioPdf(selecinado, MelriRa.Infrastructure.Crosscutting.Enum.TipoArquivoWhatsApp.DemonstrativoConsumo);

                await CompartilharArquivosAsync(arquivosEnvio, ObterTelefone());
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
        /// Returns the text exactly as typed when the dialog ends with OK, and null on any other
        /// result, which callers treat as "do not send".
        /// </summary>
        public string ObterTelefone()
        {
            string telefone = string.Empty;

            var tela = DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp", "Informe o celular com DDD e número.", null, false, false, true);

            if (tela != System.Windows.MessageBoxResult.OK)
                return null;

            return telefone;
        }


        private bool PodeCompartilharDemonstrativoConsumo()
        {
            return Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>() && Hospedagem.SituacaoHospedagem.Codigo.Equals(3);
        }

        private async Task CompartilharDemonstrativoConsumoCompleto()
        {
            try
            {
                // Unlike the statement handler, this one shows the loader before the stay is
                // fetched.
                LoaderProcessoService.MostrarLoader("Imprimindo demonstrativo consumo...");

                var hospedagemAtualizada = await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IHospedagemModuleService, Task<HospedagemDto>>(
                   x => x.ObterHospedagemReferencia(Hospedagem.Id));

                var impresso = new DemonstrativoConsumoTodasComandas(hospedagemAtualizada);

                var arquivosEnvio = RetornarArquivoEnvioPdf(impresso, MelriRa.Infrastructure.Crosscutting.Enum.TipoArquivoWhatsApp.DemonstrativoConsumo);

                await CompartilharArquivosAsync(arquivosEnvio, ObterTelefone());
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

        private bool PodeCompartilharDemonstrativoConsumoCompleto()
        {
            // Requires code 3 and at least one guest with a comanda above zero, since this report
            // covers all comandas.
            return Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>()
                && Hospedagem.Hospedes.Any(x => x.Comanda > 0) && Hospedagem.SituacaoHospedagem.Codigo.Equals(3);
        }

        private async Task CompartilharResumo()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo resumo da hospedagem...");

                var hospedagemAtualizada = await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IHospedagemModuleService, Task<HospedagemDto>>(
                    x => x.ObterHospedagemReferencia(Hospedagem.Id));

                var impresso = new ResumoHospedagem(hospedagemAtualizada);

                var arquivos = RetornarArquivoEnvioPdf(impresso, MelriRa.Infrastructure.Crosscutting.Enum.TipoArquivoWhatsApp.ResumoHospedagem);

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

        private bool PodeCompartilharResumo()
        {
            // Needs only a loaded stay; the situation code is not checked.
            return Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>();
        }

        private bool PodeCompartilharComprovanteReserva()
        {
            // Enabled for situation codes 1 or 2 only, the opposite of the code-3 reports.
            return Hospedagem != null && Hospedagem.IsNot<HospedagemDtoNull>()
                && (Hospedagem.SituacaoHospedagem.Codigo.Equals(2) || Hospedagem.SituacaoHospedagem.Codigo.Equals(1));
        }

        private async Task CompartilharComprovanteReserva()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo comprovante de reserva...");

                var hospedagemAtualizada = await _service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IHospedagemModuleService, Task<HospedagemDto>>(
                    x => x.ObterHospedagemReferencia(Hospedagem.Id));

                var impresso = new ComprovanteReservaHospedagem(hospedagemAtualizada);

                var arquivos = RetornarArquivoEnvioPdf(impresso, MelriRa.Infrastructure.Crosscutting.Enum.TipoArquivoWhatsApp.ComprovanteReservaHospedagem);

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
        /// Builds the send list for one report. The file name is the report description plus
        /// ".pdf", and the report's Processar output is exported as PDF into memory and encoded as
        /// Base64. The WhatsApp file type and its description are attached. The list is empty only
        /// if the builder yields null.
        /// </summary>
        private System.Collections.Generic.List<DadosArquivoFtp> RetornarArquivoEnvioPdf(IRelatorio impresso, MelriRa.Infrastructure.Crosscutting.Enum.TipoArquivoWhatsApp tipoArquivoWhatsApp)
        {
            string nomeArquivoEnvioComExtensao = $"{impresso.Descricao}.pdf";
            var memoryStream = new System.IO.MemoryStream();
            // ToArray copies the whole buffer whatever the stream position after export, so no
            // rewind is needed before encoding.
            impresso.Processar().ExportToPdf(memoryStream);
            string arquivoBase64 = Convert.ToBase64String(memoryStream.ToArray());

            var arquivo = DadosArquivoFtp.Criar()
                .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivoEnvioComExtensao)
                .ComArquivoBase64(arquivoBase64))
                .ComTipoArquivoWhatsApp(tipoArquivoWhatsApp)
                .ComTipoArquivoCompartilhando(tipoArquivoWhatsApp.RetornarDescricao());

            var arquivosEnvio = new System.Collections.Generic.List<DadosArquivoFtp>();

            if (arquivo.IsNotNull())
            {
                arquivosEnvio.Add(arquivo);
            }

            return arquivosEnvio;
        }

        /// <summary>
        /// Sends the files and reports the outcome in a dialog; a null phone means the user
        /// cancelled, so nothing is sent.
        /// </summary>
        private async Task CompartilharArquivosAsync(System.Collections.Generic.IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            if (telefone.IsNull())
                return;

            // The message text comes through a null-conditional chain, so missing configuration
            // gives a null message rather than an exception. Awaiting the ContinueWith task means
            // the caller's finally, and so the loader, waits until the continuation has finished.
            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp?.Valor)
                .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar()
                .ContinueWith(task =>
                {
                    // A send failure is handled inside the continuation, not by the caller's
                    // catch. A non-empty result string is shown as the service's message, and an
                    // empty one counts as success and shows the phone number.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else if (!string.IsNullOrEmpty(task.Result))
                    {
                        DialogoFactory.MostrarDialogoConfirma(task.Result);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                    }
                });
        }

        #endregion

        #region Implementation of IPainel

        /// <summary>
        /// Panel title, filled in by Preencher.
        /// </summary>
        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }

        /// <summary>
        /// No loading work here; all state arrives through Preencher.
        /// </summary>
        public void Load()
        {
        }

        public void UnLoad()
        {
        }

        /// <summary>
        /// The panel never blocks navigation back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Commands bound by the view; each is enabled only when its predicate allows.
        /// </summary>
        public ICommand FecharCommand { get; set; }
        public ICommand CompartilharRegistroHospedeCommand { get; set; }
        public ICommand CompartilharExtratoHospedagemCommand { get; set; }
        public ICommand CompartilharDemonstrativoConsumoCommand { get; set; }
        public ICommand CompartilharDemonstrativoConsumoCompletoCommand { get; set; }
        public ICommand CompartilharResumoCommand { get; set; }
        public ICommand CompartilharComprovanteReservaCommand { get; set; }

        #endregion

    }
}
