/*
 * Sends one WhatsApp message, with an optional attachment, to people selected in a grid. The
 * people and the report description arrive as navigation parameters through the ParametroInformado
 * event. The message text is typed by the user or copied from a chosen template. It is validated
 * through IDataErrorInfo. The send command is enabled only when there is text and at least one
 * selected grid row. On send, the command checks the WhatsApp setup and asks for confirmation. It
 * then reads the attachment once and queues one CompartilhamentoWhatsAppDto per person who has a
 * phone. Finally it reports the people it skipped and the number of messages created.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto.Auxiliares.CompartilhamentosWhatsApp;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using MessageBoxResult = System.Windows.MessageBoxResult;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public class RelatorioMalaDiretaFichaViewModel : NavigationBase, IDataErrorInfo
    {
        /// <summary>
        /// Answers the IDataErrorInfo members below for this instance.
        /// </summary>
        private readonly ValidationProvider _validacao;

        public RelatorioMalaDiretaFichaViewModel() : base("Mala direta")
        {
            _validacao = new ValidationProvider(this);

            Pessoas = new Lista<PessoaMalaDiretaDto>();
            Anexos = new Lista<AnexoEmail>();

            CarregarAnexoCommand = new DelegateCommand(CarregarAnexo, PodeCarregarAnexo);
            RemoverAnexoCommand = new DelegateCommand<object>(RemoverAnexo);
            EnviarMensagemCommand = new AsyncCommand<object>(EnviarMensagem, PodeEnviarMensagem);

            // Navigation parameters arrive only through this event. The handler is detached in
            // Dispose.
            ParametroInformado += OnParametroInformado;
        }

        public Lista<PessoaMalaDiretaDto> Pessoas
        {
            get => GetProperty(() => Pessoas);
            set => SetProperty(() => Pessoas, value);
        }

        public Lista<AnexoEmail> Anexos
        {
            get => GetProperty(() => Anexos);
            set => SetProperty(() => Anexos, value);
        }

        /// <summary>
        /// The required rule makes an empty body show as a validation error on Mensagem.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Corpo da mensagem' é obrigatório.")]
        public string Mensagem
        {
            get => GetProperty(() => Mensagem);
            set => SetProperty(() => Mensagem, value);
        }

        public string DescricaoModelo
        {
            get => GetProperty(() => DescricaoModelo);
            set => SetProperty(() => DescricaoModelo, value);
        }

        public string DescricaoRelatorio
        {
            get => GetProperty(() => DescricaoRelatorio);
            set => SetProperty(() => DescricaoRelatorio, value);
        }

        /// <summary>
        /// Each read builds a new selection parameter. Picking a template overwrites both the
        /// template description and any text already typed in Mensagem.
        /// </summary>
        public ISelecaoCommandParameter ModeloMensagemCommandParameter =>
            new SelecaoCommandParameter<MensagemWhatsappModeloDto>("MensagemWhatsappModeloListaView",
                modelo =>
                {
                    DescricaoModelo = modelo.Descricao;
                    Mensagem = modelo.Mensagem;
                });

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // A missing or non-string value leaves the description empty instead of null.
            DescricaoRelatorio = navigationParameters["DescricaoRelatorio"] as string ?? "";

            var pessoas = navigationParameters["Pessoas"] as IEnumerable<PessoaMalaDiretaDto>;

            // If no people list of the expected type arrives, the current list is kept.
            if (pessoas == null)
                return;

            // A fresh list replaces the old one, so people from an earlier navigation are not
            // appended to.
            Pessoas = new Lista<PessoaMalaDiretaDto>();
            Pessoas.Adicionar(pessoas.ToListEmptyWhenNull());
        }

        private bool PodeCarregarAnexo()
        {
            // Only one attachment is allowed. The load command is disabled while one is present.
            return Anexos.Itens.Count == 0;
        }

        private void CarregarAnexo()
        {
            var dialog = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione um anexo"
            };

            // Cancelling the dialog leaves the attachments unchanged.
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            // Keeps the full path, used to read the bytes at send time, and the bare file name,
            // which is sent as NomeArquivo.
            Anexos.Adicionar(new AnexoEmail(dialog.FileName, dialog.SafeFileName));
        }

        private void RemoverAnexo(object obj)
        {
            Anexos.Remover(obj as AnexoEmail);
        }

        /// <summary>
        /// The command parameter is expected to be the people grid. Any other object gives null,
        /// not an empty sequence.
        /// </summary>
        private static IEnumerable<PessoaMalaDiretaDto> RetornarSelecionados(object obj)
        {
            var gridPessoas = obj as GridControl;
            return gridPessoas is GridControl ? gridPessoas.SelectedItems.OfType<PessoaMalaDiretaDto>() : null;
        }

        /// <summary>
        /// For example, with text but no selected rows, or with no grid, this returns false.
        /// </summary>
        private bool PodeEnviarMensagem(object obj)
        {
            if (string.IsNullOrWhiteSpace(Mensagem))
                return false;

            var retornarSelecionados = RetornarSelecionados(obj);

            if (retornarSelecionados == null)
                return false;

            return retornarSelecionados.Any();
        }

        private Task EnviarMensagem(object obj)
        {
            try
            {
                // This check runs first, so nothing is read or queued while WhatsApp isn't
                // configured.
                if (!DadosSistema.WhatsAppConfigurado)
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "Informe o IP ou nome do servidor WhatsApp (WD Connect) em Configurações > Auxiliares para enviar mensagens pelo WhatsApp.",
                        false, HorizontalAlignment.Center);
                    return Task.CompletedTask;
                }

                var pessoasSelecionadas = RetornarSelecionados(obj)
                    .ToListEmptyWhenNull();

                if (!pessoasSelecionadas.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma(
                        "Selecione ao menos um cliente para enviar a mensagem.",
                        false, HorizontalAlignment.Center);
                    return Task.CompletedTask;
                }

                // For example, 3 selected people give "...para 3 clientes selecionados?".
                var mensagemConfirmacao = pessoasSelecionadas.Count == 1
                    ? "Confirma o envio da mensagem para 1 cliente selecionado?"
                    : $"Confirma o envio da mensagem para {pessoasSelecionadas.Count} clientes selecionados?";

                if (DialogoFactory.MostrarDialogoSimNao(mensagemConfirmacao) != MessageBoxResult.Yes)
                    return Task.CompletedTask;

                // The finally block hides the loader on every exit, including the early returns
                // above where it was never shown.
                LoaderProcessoService.MostrarLoader("Enviando mensagens...");

                // Only the first attachment is used. It is read and encoded once, and the same
                // Base64 string goes to every recipient.
                var anexo = Anexos.Itens.FirstOrDefault(x => x.IsNotNull());
                string nomeArquivo = null;
                string base64 = null;
                var tipoMidia = TipoMidiaWhatsApp.Documento;

                if (anexo != null)
                {
                    nomeArquivo = anexo.NomeArquivo;
                    // The whole file is loaded into memory and Base64-encoded.
                    base64 = Convert.ToBase64String(System.IO.File.ReadAllBytes(anexo.CaminhoArquivo));
                    tipoMidia = ObterTipoMidia(anexo.NomeArquivo);
                }

                var pessoasSemTelefone = new List<string>();
                var pessoasParaEnvio = 0;

                // People without any phone are collected by name and skipped. Only those sent are
                // counted.
                foreach (var pessoa in pessoasSelecionadas)
                {
                    var telefoneEnvio = ObterTelefoneEnvio(pessoa);

                    if (string.IsNullOrEmpty(telefoneEnvio))
                    {
                        pessoasSemTelefone.Add(pessoa.Nome);
                        continue;
                    }

                    var dto = new CompartilhamentoWhatsAppDto
                    {
                        PessoaReferencia = pessoa.PessoaReferencia.ToStringEmptyWhenNull(),
                        TipoMensagem = TipoMensagemWhatsApp.CompartilharRelatorio,
                        Telefone = telefoneEnvio.ToStringEmptyWhenNull(),
                        Mensagem = Mensagem.ToStringEmptyWhenNull(),
                        CpfCnpjEmitente = DadosSistema.EmpresaLogada.CpfCnpj.ToStringEmptyWhenNull(),
                        NomeArquivo = nomeArquivo.ToStringEmptyWhenNull(),
                        Base64Arquivo = base64.ToStringEmptyWhenNull(),
                        TipoMidia = tipoMidia,
                        ChaveEvento = ""
                    };

                    // Queues one message per recipient through the WhatsApp sharing service, with
                    // ChaveEvento left empty.
                    DadosSistema.GetService().Canal<ICompartilhamentoWhatsAppModuleService>(service => service.AdicionarAsync(dto));

                    pessoasParaEnvio = pessoasParaEnvio + 1;
                }

                if (pessoasSemTelefone.Count > 0)
                {
                    // Builds the warning from a singular or plural header, followed by one name
                    // per line. For two people "A" and "B", the text is the plural header, then
                    // "A", a newline, "B" and a newline.
                    var mensagemAviso =
                        pessoasSemTelefone.Aggregate(
                            pessoasSemTelefone.Count == 1
                                ? "Não foi possível enviar para o seguinte destinatário, pois está sem telefone no cadastro: \n"
                                : "Não foi possível enviar mensagem para os seguintes destinatários, pois estão sem telefone no cadastro: \n",
                            (current, s) => current + s + Environment.NewLine);

                    DialogoFactory.MostrarDialogoConfirma(mensagemAviso, false, HorizontalAlignment.Center);
                }

                // Success is reported only when at least one message was queued, with a count such
                // as "...para 4 destinatários".
                if (pessoasParaEnvio > 0)
                {
                    var mensagemSucesso = pessoasParaEnvio == 1
                        ? "Mensagem criada com sucesso."
                        : $"Mensagens criadas com sucesso para {pessoasParaEnvio} destinatários.";

                    DialogoFactory.MostrarDialogoConfirma(mensagemSucesso, false, HorizontalAlignment.Center);
                }
            }
            catch (Exception exception)
            {
                // Any failure, including reading the attachment, is shown to the user instead of
                // being thrown.
                exception.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }

            // All the work above runs synchronously, so an already completed task is returned.
            return Task.CompletedTask;
        }

        /// <summary>
        /// Picks the first non-empty number in the order WhatsApp, Celular, Telefone. If all are
        /// empty, the caller skips this person.
        /// </summary>
        private static string ObterTelefoneEnvio(PessoaMalaDiretaDto pessoa)
        {
            if (!string.IsNullOrEmpty(pessoa.WhatsApp))
                return pessoa.WhatsApp;
            if (!string.IsNullOrEmpty(pessoa.Celular))
                return pessoa.Celular;
            return pessoa.Telefone;
        }

        private static TipoMidiaWhatsApp ObterTipoMidia(string nomeArquivo)
        {
            // Lower-casing makes ".PNG" match ".png". A name without an extension, or a null name,
            // falls to Documento.
            var extensao = Path.GetExtension(nomeArquivo)?.ToLower();

            switch (extensao)
            {
                case ".jpg":
                case ".jpeg":
                case ".png":
                case ".gif":
                case ".webp":
                    return TipoMidiaWhatsApp.Imagem;
                case ".mp3":
                case ".ogg":
                case ".aac":
                case ".m4a":
                    return TipoMidiaWhatsApp.Audio;
                case ".mp4":
                case ".avi":
                case ".mov":
                case ".mkv":
                    return TipoMidiaWhatsApp.Video;
                default:
                    return TipoMidiaWhatsApp.Documento;
            }
        }

        #region IDataErrorInfo

        /// <summary>
        /// Both IDataErrorInfo members delegate to the validation provider.
        /// </summary>
        public string Error => _validacao.Erro;

        public string this[string nomePropriedade] => _validacao.Obter(nomePropriedade);

        #endregion

        #region Commands

        public ICommand EnviarMensagemCommand { get; set; }
        public ICommand CarregarAnexoCommand { get; set; }
        public ICommand RemoverAnexoCommand { get; set; }

        #endregion

        public override void Dispose()
        {
            ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }
    }
}
