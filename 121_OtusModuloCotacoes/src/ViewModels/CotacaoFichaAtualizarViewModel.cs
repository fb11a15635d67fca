/*
 * Edits a single purchase quotation and moves it through its lifecycle from an update form. The
 * quotation arrives through navigation parameters and is kept in _cotacaoDto. CriarFormulario
 * wraps it in a CotacaoFormulario whose callbacks register responses, simulate or confirm the
 * tally, and link products to items. Each command's can-execute predicate reads the quotation's
 * situation code or its flags. Server operations mostly go through ExecutarAcao, which hands the
 * returned DTO to RecarregarFormulario to rebuild the form in place. Sending to suppliers writes
 * one HTML form per participant, publishes it for a link, mails it or sends it by WhatsApp, and
 * registers the successful sends; replies come back as a file or pasted text and are matched by
 * access token.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Application.Main.Dto.Seguranca;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.ComprasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Util;
using Microsoft.Win32;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Cotacoes.Services;
using Otus.Modulo.Cotacoes.ViewModels.Itens;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Right = MelriRa.Infrastructure.Crosscutting.Right;

namespace Otus.Modulo.Cotacoes.ViewModels
{
    public class CotacaoFichaAtualizarViewModel : FichaBaseAtualizar<CotacaoDto, CotacaoViewModel, ICotacaoModuleService>
    {
        /// <summary>
        /// Number of days the published form link is announced as valid. AvisoValidadeLink uses it
        /// for the warning shown before sending, and the e-mail and WhatsApp instructions use it
        /// for the text the supplier reads, so changing it changes all of them together.
        /// </summary>
        private const int DiasValidadeLinkFormulario = 7;
        #region Propriedades

        /// <summary>
        /// Current quotation snapshot. It is set from navigation and replaced by each non-null DTO
        /// that reaches RecarregarFormulario. While it is null, CriarFormulario falls back to the
        /// base form and CotacaoPodeSerAlterada reports true.
        /// </summary>
        private CotacaoDto _cotacaoDto;
        /// <summary>
        /// Created with this view model and handed to the form as its last callback (Abrir), so the
        /// form can open grid navigation for an item.
        /// </summary>
        private NavegacaoGradeItem _navegacaoGrade;

        /// <summary>
        /// Bound by the view. Each one is an AsyncCommand built in the constructor from an action
        /// and a predicate near the end of the class.
        /// </summary>
        public ICommand AbrirCommand { get; set; }
        public ICommand ReabrirCommand { get; set; }
        public ICommand FecharCotacaoCommand { get; set; }
        public ICommand CancelarCotacaoCommand { get; set; }
        public ICommand GerarPedidosCompraCommand { get; set; }
        public ICommand EnviarAosFornecedoresCommand { get; set; }
        public ICommand EnviarAosFornecedoresWhatsAppCommand { get; set; }
        public ICommand ImportarRespostaArquivoCommand { get; set; }
        public ICommand ImportarRespostaTextoCommand { get; set; }

        #endregion

        /// <summary>
        /// Commands are created once, here. ImportarRespostaArquivoCommand and
        /// ImportarRespostaTextoCommand share PodeImportarResposta and differ only in where the
        /// content comes from.
        /// </summary>
        public CotacaoFichaAtualizarViewModel(IWService service)
            : base(service)
        {
            _navegacaoGrade = new NavegacaoGradeItem(this);

            AbrirCommand = new AsyncCommand(Abrir, PodeAbrir);
            ReabrirCommand = new AsyncCommand(Reabrir, PodeReabrir);
            FecharCotacaoCommand = new AsyncCommand(FecharCotacao, PodeFecharCotacao);
            CancelarCotacaoCommand = new AsyncCommand(CancelarCotacao, PodeCancelarCotacao);
            GerarPedidosCompraCommand = new AsyncCommand(GerarPedidosCompra, PodeGerarPedidosCompra);
            EnviarAosFornecedoresCommand = new AsyncCommand(EnviarAosFornecedores, PodeEnviarAosFornecedores);
            EnviarAosFornecedoresWhatsAppCommand = new AsyncCommand(EnviarAosFornecedoresWhatsApp, PodeEnviarAosFornecedoresWhatsApp);
            ImportarRespostaArquivoCommand = new AsyncCommand(ImportarRespostaArquivo, PodeImportarResposta);
            ImportarRespostaTextoCommand = new AsyncCommand(ImportarRespostaTexto, PodeImportarResposta);
        }

        /// <summary>
        /// Typed view of the base Formulario. It is null when the base form was created because
        /// there was no DTO, which is why callers test it for null before use.
        /// </summary>
        public CotacaoFormulario FormularioCotacao
        {
            get { return Formulario as CotacaoFormulario; }
        }

        /// <summary>
        /// Read straight from _cotacaoDto rather than from the form. For that reason
        /// RecarregarFormulario raises its change notification explicitly after the DTO is
        /// replaced. Returns empty when there is no quotation or no situation.
        /// </summary>
        public string DescricaoSituacao
        {
            get
            {
                return (_cotacaoDto != null && _cotacaoDto.Situacao != null) ? _cotacaoDto.Situacao.Descricao : string.Empty;
            }
        }

        /// <summary>
        /// Looks up the parameter keyed by the CotacaoViewModel type name. If it is absent or of
        /// another type, _cotacaoDto keeps its previous value. The DTO is stored before calling the
        /// base so that it is already in place when the base processing runs.
        /// </summary>
        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            CotacaoViewModel cotacaoSelecionada = navigationParameters[typeof(CotacaoViewModel).Name] as CotacaoViewModel;

            if (cotacaoSelecionada != null)
            {
                _cotacaoDto = cotacaoSelecionada.Dto;
            }

            base.OnParametroInformado(sender, navigationParameters);
        }

        /// <summary>
        /// True for a quotation not loaded yet (null DTO) or one still in progress (EmAndamento).
        /// It gates both saving and the confirmation when the view closes.
        /// </summary>
        private bool CotacaoPodeSerAlterada
        {
            get { return _cotacaoDto == null || _cotacaoDto.EmAndamento; }
        }

        /// <summary>
        /// Saving needs both the base conditions and an editable quotation. A quotation past the
        /// in-progress state therefore cannot be saved from this form.
        /// </summary>
        protected override bool PodeGravar()
        {
            return base.PodeGravar() && CotacaoPodeSerAlterada;
        }

        /// <summary>
        /// For a read-only quotation the close confirmation is turned off before the base handles
        /// navigation. PodeGravar is false in that state, so there would be no way to save the
        /// pending edits anyway.
        /// </summary>
        public override void ConfirmNavigationRequest(Prism.Regions.NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            //Cotação não pode ser alterada - desabilitar o confirmar
            if (!CotacaoPodeSerAlterada)
            {
                DisableConfirmOnClose();
            }

            base.ConfirmNavigationRequest(navigationContext, continuationCallback);
        }

        /// <summary>
        /// Requires the ManterCotacao right. On success it stores the persisted DTO in
        /// DtoAtualizado, marks the list for refresh and closes the view without confirmation. On
        /// failure it shows the exception and closes only when the server reports that the
        /// quotation can no longer be changed.
        /// </summary>
        protected override async Task Gravar()
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            try
            {
                LoaderProcessoService.MostrarLoader("Gravando...");
                // Persistir receives the form as IFormularioEntity. The cast yields null when the
                // form does not implement that interface.
                IFormularioEntity dtoGravar = (Formulario as IFormularioEntity);
                DtoAtualizado = await Persistir(dtoGravar);

                LoaderProcessoService.EsconderLoader();
                MarcarRetornoParaLista();
                DisableConfirmOnClose();
                this.FecharView();
            }
            catch (Exception excecao)
            {
                LoaderProcessoService.EsconderLoader();
                HelperException.ShowLastException(excecao);

                // Closing here leaves a form the server has refused to update. Staying open would
                // only let the user hit the same rejection again.
                if (CotacaoFoiConcluidaPorOutroUsuario(excecao))
                {
                    DisableConfirmOnClose();
                    this.FecharView();
                }
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Searches the exception message case-insensitively, using the current culture, for the
        /// server's wording. A null exception or null message becomes an empty string, which gives
        /// false. The result therefore depends on that exact text.
        /// </summary>
        private static bool CotacaoFoiConcluidaPorOutroUsuario(Exception excecao)
        {
            string mensagem = HelperString.ToStringEmptyWhenNull(excecao == null ? null : excecao.Message);
            return mensagem.IndexOf("não pode ser alterada", StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        /// <summary>
        /// With no DTO the base builds its default form. Otherwise the form receives the DTO plus
        /// five callbacks, and those callbacks are how the form triggers server actions in this
        /// view model.
        /// </summary>
        protected override void CriarFormulario()
        {
            if (_cotacaoDto == null)
            {
                base.CriarFormulario();
                return;
            }

            Formulario = new CotacaoFormulario(
                _cotacaoDto,
                RegistrarResposta,
                SimularApuracao,
                Apurar,
                VincularProdutoItem,
                _navegacaoGrade.Abrir);
        }

        /// <summary>
        /// Declared async void because the form receives it as a delegate, so it cannot be awaited.
        /// Service failures are caught and shown inside ExecutarAcao, and the returned DTO reloads
        /// the form.
        /// </summary>
        private async void RegistrarResposta(string participanteReferencia, RespostaCotacaoDto respostaDto)
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            await ExecutarAcao("Gravando resposta...", () =>
            {
                return Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                {
                    return s.RegistrarRespostaAsync(_cotacaoDto.Id, participanteReferencia, respostaDto);
                });
            });
        }

        /// <summary>
        /// Simulation does not reload the form or replace _cotacaoDto. The result only feeds the
        /// current form's ApuracaoViewModel. If FormularioCotacao is null when the call returns,
        /// the results are dropped.
        /// </summary>
        private async void SimularApuracao()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Apurando...");

                IEnumerable<ApuracaoItemDto> apuracoes = await Service.Canal<ICotacaoModuleService, Task<IEnumerable<ApuracaoItemDto>>>((s) =>
                {
                    return s.SimularApuracaoAsync(_cotacaoDto.Id);
                });

                LoaderProcessoService.EsconderLoader();

                if (FormularioCotacao == null)
                    return;

                FormularioCotacao.ApuracaoViewModel.CarregarApuracoes(apuracoes);
            }
            catch (Exception excecao)
            {
                HelperException.ShowLastException(excecao);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Asks for confirmation before tallying, because the dialog states that no further
        /// proposals will be accepted afterwards. On success ExecutarAcao reloads the form with the
        /// tallied quotation.
        /// </summary>
        private async void Apurar(IEnumerable<ApuracaoItemDto> apuracoesDto)
        {
            if (DialogoFactory.MostrarDialogoSimNao("Confirmar a apuração desta cotação? Após confirmar, novas propostas não serão aceitas.") != MessageBoxResult.Yes)
                return;

            await ExecutarAcao("Apurando...", () =>
            {
                return Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                {
                    return s.ApurarAsync(_cotacaoDto.Id, apuracoesDto, string.Empty);
                });
            });
        }

        /// <summary>
        /// Returns without a call when the product is null or the item reference is blank.
        /// </summary>
        private async void VincularProdutoItem(string itemReferencia, ProdutoServicoEmpresaDto produtoDto, IEnumerable<GradeItemCotacaoDto> grades)
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            if (HelperObject.IsNull(produtoDto) || string.IsNullOrWhiteSpace(itemReferencia))
                return;

            // Each descriptive field falls back to an empty string when any level is missing. For
            // example, with ProdutoServico present but Produto null, codigoInterno and
            // unidadeMedida are filled while codigoBarras and marca are sent empty.
            ProdutoServicoDto produtoServico = produtoDto.ProdutoServico;
            ProdutoDto produto = produtoServico == null ? null : produtoServico.Produto;

            string codigoInterno = produtoServico == null ? string.Empty : produtoServico.CodigoInterno;
            string codigoBarras = produto == null ? string.Empty : produto.CodigoBarras;
            string unidadeMedida = produtoServico == null || produtoServico.UnidadeMedida == null ? string.Empty : produtoServico.UnidadeMedida.Descricao;
            string marca = produto == null || produto.Marca == null ? string.Empty : produto.Marca.Descricao;

            await ExecutarAcao("Vinculando produto...", () =>
            {
                return Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                {
                    return s.VincularProdutoItemAsync(
                        _cotacaoDto.Id,
                        itemReferencia,
                        produtoDto.Id,
                        codigoInterno,
                        codigoBarras,
                        unidadeMedida,
                        marca,
                        grades);
                });
            });
        }

        /// <summary>
        /// Generation itself lives in GeradorPedidoCompraCotacao. A null result leaves the view
        /// open and unchanged. Otherwise the view closes and returns the updated DTO to the list,
        /// unlike ExecutarAcao, which reloads in place.
        /// </summary>
        private async Task GerarPedidosCompra()
        {
            if (!Autorizado<Right.GerarPedidoCompraDaCotacao>())
                return;

            CotacaoDto cotacaoAtualizada = await GeradorPedidoCompraCotacao.Gerar(Service, _cotacaoDto);

            if (cotacaoAtualizada == null)
                return;

            DtoAtualizado = cotacaoAtualizada;
            MarcarRetornoParaLista();
            DisableConfirmOnClose();
            this.FecharView();
        }

        /// <summary>
        /// Requires the ManterCotacao right. Only participants whose supplier exists and has a
        /// non-blank e-mail are sent. The rest are counted and reported, both in the confirmation
        /// and in the final summary.
        /// </summary>
        private async Task EnviarAosFornecedores()
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            List<ParticipanteCotacaoDto> participantes = _cotacaoDto.Participantes.ToListEmptyWhenNull();
            List<ParticipanteCotacaoDto> comEmail = participantes.Where((x) => x.Fornecedor != null && !string.IsNullOrWhiteSpace(x.Fornecedor.Email)).ToList();
            // For example, 5 participants with 3 usable e-mails give semEmail = 2. The dialog then
            // offers to send to 3 and warns that 2 will be left out.
            int semEmail = (participantes.Count - comEmail.Count);

            if (!comEmail.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum fornecedor desta cotação possui e-mail cadastrado.");
                return;
            }

            // Joins the missing-e-mail notice with the link validity warning. The argument true
            // selects the wording that mentions the attachment as the fallback.
            string avisoPrazo = (semEmail > 0 ? string.Format("\n{0} fornecedor(es) sem e-mail cadastrado ficarão de fora.", semEmail) : string.Empty)
                + AvisoValidadeLink(true);

            MessageBoxResult confirma = DialogoFactory.MostrarDialogoSimNao(string.Format("Enviar o formulário da cotação por e-mail para {0} fornecedor(es)?{1}", comEmail.Count, avisoPrazo));

            if (confirma != MessageBoxResult.Yes)
                return;

            // enviados holds the participant Ids to register with the server. falhas holds one
            // "name: message" line per supplier that failed.
            List<string> enviados = new List<string>();
            List<string> falhas = new List<string>();
            try
            {
                LoaderProcessoService.MostrarLoader("Enviando cotação aos fornecedores...");

                // E-mail settings are fetched once before the loop. If that call fails, the outer
                // catch shows the error and no supplier is contacted.
                ConfiguracaoEmailDto configuracaoEmail = await Service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>((s) =>
                {
                    return s.ObterConfiguracaoEmailCotacaoAsync();
                });

                // Shared folder under the system temp path. CreateDirectory does nothing when the
                // folder already exists. Each file is named after the quotation number and the
                // cleaned supplier name.
                string pasta = Path.Combine(Path.GetTempPath(), "ZenrizoCotacoes");
                Directory.CreateDirectory(pasta);

                // Supplier item codes are loaded once for all participants. Any failure there
                // yields an empty map, so the forms are generated without codes.
                Dictionary<string, IDictionary<string, string>> codigosFornecedor = await ObterCodigosFornecedorPorParticipante();

                foreach (ParticipanteCotacaoDto participante in comEmail)
                {
                    // A try per participant means one failure is recorded and the loop moves on to
                    // the next supplier.
                    try
                    {
                        string html = GeradorFormularioCotacaoHtml.Gerar(_cotacaoDto, participante, DadosSistema.EmpresaLogada.Nome, ObterCodigosFornecedor(codigosFornecedor, participante.Id));
                        string caminho = Path.Combine(pasta, string.Format("Cotacao_{0}_{1}.html", _cotacaoDto.Numero, LimparNomeArquivo(participante.Fornecedor.Nome)));
                        File.WriteAllText(caminho, html, Encoding.UTF8);

                        //Publica o formulário numa URL pública; o link vai no corpo do e-mail
                        string link = await TentarPublicarLink(caminho, html);

                        await EnviarEmailFormulario(configuracaoEmail, participante, caminho, link);
                        enviados.Add(participante.Id);
                    }
                    catch (Exception excecao)
                    {
                        falhas.Add(string.Format("{0}: {1}", participante.Fornecedor.Nome, excecao.Message));
                    }
                }

                // Only successful sends are registered. The server's returned DTO reloads the form
                // so the participants' state is current.
                if (enviados.Any())
                {
                    //Registra quais fornecedores receberam o convite
                    CotacaoDto atualizada = await Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                    {
                        return s.RegistrarEnvioAsync(_cotacaoDto.Id, enviados);
                    });

                    RecarregarFormulario(atualizada);
                }

                // Hidden before the summary so the loader does not cover the dialog. The finally
                // block hides it again when an exception skipped this line.
                LoaderProcessoService.EsconderLoader();

                // For example, 2 of 3 sent with 1 failure and 1 supplier without e-mail gives "2
                // de 3" followed by the missing-e-mail line and the failure list.
                string resumo = string.Format("{0} de {1} convite(s) enviado(s).", enviados.Count, comEmail.Count);

                if (semEmail > 0)
                {
                    resumo += string.Format("\n{0} fornecedor(es) sem e-mail cadastrado.", semEmail);
                }

                if (falhas.Any())
                {
                    resumo += "\n\nFalhas:\n" + string.Join(Environment.NewLine, falhas);
                }

                DialogoFactory.MostrarDialogoConfirma(resumo, false, HorizontalAlignment.Left);
            }
            catch (Exception excecao)
            {
                HelperException.ShowLastException(excecao);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        // Códigos do item no catálogo de cada fornecedor, indexados por participante. Falhar aqui não pode impedir o envio.
        private async Task<Dictionary<string, IDictionary<string, string>>> ObterCodigosFornecedorPorParticipante()
        {
            try
            {
                IEnumerable<CodigoFornecedorCotacaoDto> codigos = await Service.Canal<ICotacaoModuleService, Task<IEnumerable<CodigoFornecedorCotacaoDto>>>((s) =>
                {
                    return s.ObterCodigosFornecedorAsync(_cotacaoDto.Id);
                });

                // Groups rows first by participant reference and then by item reference, keeping
                // the first code when an item repeats. Rows (P1,I1,"A"), (P1,I1,"B"), (P1,I2,"C")
                // become {P1: {I1:"A", I2:"C"}}. A null key makes ToDictionary throw, and the
                // catch turns that into an empty map.
                return codigos.ToListEmptyWhenNull().GroupBy((x) => x.ParticipanteReferencia).ToDictionary((x) => x.Key, (x) => (IDictionary<string, string>)x.GroupBy((c) => c.ItemCotacaoReferencia).ToDictionary((c) => c.Key, (c) => c.First().CodigoFornecedor));
            }
            catch (Exception)
            {
                // Any failure returns an empty map rather than propagating, so both send flows go
                // on without supplier codes.
                return new Dictionary<string, IDictionary<string, string>>();
            }
        }

        /// <summary>
        /// Hands the generator the participant's own map, or a new empty map when the reference is
        /// null or has no codes, so a null map is not passed on.
        /// </summary>
        private static IDictionary<string, string> ObterCodigosFornecedor(IDictionary<string, IDictionary<string, string>> codigos, string participanteReferencia)
        {
            IDictionary<string, string> itemPorCodigo;
            if (participanteReferencia == null || !codigos.TryGetValue(participanteReferencia, out itemPorCodigo))
            {
                return new Dictionary<string, string>();
            }

            return itemPorCodigo;
        }

        //Publica o formulário no FTP e devolve o link curto; sem ele, o envio segue com o anexo e as instruções em texto
        private static async Task<string> TentarPublicarLink(string caminho, string html)
        {
            try
            {
                using (ApiZenrizoFtpService api = new ApiZenrizoFtpService())
                {
                    // The HTML is sent as UTF-8 bytes encoded in Base64, under the same file name
                    // as the local copy.
                    DadosArquivoFtp dados = DadosArquivoFtp.Criar().ComArquivoEnvio(new ArquivoEnvio(Path.GetFileName(caminho), Convert.ToBase64String(Encoding.UTF8.GetBytes(html))));

                    DadosArquivoFtp retorno = await api.Post<DadosArquivoFtp>(dados);

                    if (retorno == null || retorno.ArquivoRetorno == null)
                    {
                        return null;
                    }

                    // Prefers the short URL and falls back to the full URL when the short one is
                    // blank. A null response, a missing ArquivoRetorno or any exception returns
                    // null instead.
                    return string.IsNullOrWhiteSpace(retorno.ArquivoRetorno.shorten_url) ? retorno.ArquivoRetorno.full_url : retorno.ArquivoRetorno.shorten_url;
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Follows the same flow as the e-mail send, with these differences: it needs a configured
        /// WhatsApp server, it targets suppliers with a phone number, a published link is mandatory
        /// because there is no attachment, and send errors come back as text rather than as
        /// exceptions.
        /// </summary>
        private async Task EnviarAosFornecedoresWhatsApp()
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            if (!DadosSistema.WhatsAppConfigurado)
            {
                DialogoFactory.MostrarDialogoConfirma("Informe o IP ou nome do servidor WhatsApp (WD Connect) em Configurações > Auxiliares para enviar mensagens pelo WhatsApp.");
                return;
            }

            List<ParticipanteCotacaoDto> participantes = _cotacaoDto.Participantes.ToListEmptyWhenNull();
            // Eligibility mirrors the e-mail flow. The supplier must exist and have a non-blank
            // Telefone, and the rest are counted in semTelefone for the warnings.
            List<ParticipanteCotacaoDto> comTelefone = participantes.Where((x) => x.Fornecedor != null && !string.IsNullOrWhiteSpace(x.Fornecedor.Telefone)).ToList();
            int semTelefone = (participantes.Count - comTelefone.Count);

            if (!comTelefone.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum fornecedor desta cotação possui telefone cadastrado.");
                return;
            }

            // The argument false selects the wording saying the supplier loses access to the form
            // once the link expires.
            string avisoPrazo = (semTelefone > 0 ? string.Format("\n{0} fornecedor(es) sem telefone cadastrado ficarão de fora.", semTelefone) : string.Empty)
                + AvisoValidadeLink(false);

            MessageBoxResult confirma = DialogoFactory.MostrarDialogoSimNao(string.Format("Enviar o formulário da cotação por WhatsApp para {0} fornecedor(es)?{1}", comTelefone.Count, avisoPrazo));

            if (confirma != MessageBoxResult.Yes)
                return;

            List<string> enviados = new List<string>();
            List<string> falhas = new List<string>();
            try
            {
                LoaderProcessoService.MostrarLoader("Enviando cotação aos fornecedores...");

                // The template is resolved once per run. This may be a synchronous service call
                // made before the per-supplier loop.
                string modelo = ObterModeloMensagemWhatsApp();

                string pasta = Path.Combine(Path.GetTempPath(), "ZenrizoCotacoes");
                Directory.CreateDirectory(pasta);

                Dictionary<string, IDictionary<string, string>> codigosFornecedor = await ObterCodigosFornecedorPorParticipante();

                foreach (ParticipanteCotacaoDto participante in comTelefone)
                {
                    try
                    {
                        string html = GeradorFormularioCotacaoHtml.Gerar(_cotacaoDto, participante, DadosSistema.EmpresaLogada.Nome, ObterCodigosFornecedor(codigosFornecedor, participante.Id));
                        string caminho = Path.Combine(pasta, string.Format("Cotacao_{0}_{1}.html", _cotacaoDto.Numero, LimparNomeArquivo(participante.Fornecedor.Nome)));
                        File.WriteAllText(caminho, html, Encoding.UTF8);

                        //No WhatsApp o formulário vai como link na mensagem de texto.
                        string link = await TentarPublicarLink(caminho, html);

                        // Throwing sends this supplier into the catch below. There it is recorded
                        // as a failure and left out of the registered sends.
                        if (string.IsNullOrWhiteSpace(link))
                        {
                            throw new Exception("Não foi possível publicar o link do formulário.");
                        }

                        string mensagem = MontarMensagemWhatsApp(modelo, participante, link);

                        // The builder returns error text instead of throwing. Blank text means the
                        // message was accepted.
                        string erro = await WhatsAppService.Criar()
                            .ComTelefone(participante.Fornecedor.Telefone)
                            .ComMensagemWhatsApp(mensagem)
                            .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                            .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                            .ComAutoEnviar(true)
                            .Compartilhar();

                        // continue skips adding the participant to enviados, so a supplier with a
                        // send error is not registered as invited.
                        if (!string.IsNullOrWhiteSpace(erro))
                        {
                            falhas.Add(string.Format("{0}: {1}", participante.Fornecedor.Nome, erro));
                            continue;
                        }

                        enviados.Add(participante.Id);
                    }
                    catch (Exception excecao)
                    {
                        falhas.Add(string.Format("{0}: {1}", participante.Fornecedor.Nome, excecao.Message));
                    }
                }

                // Same registration as in the e-mail flow. Only participants whose message went
                // out are sent to RegistrarEnvioAsync.
                if (enviados.Any())
                {
                    CotacaoDto atualizada = await Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                    {
                        return s.RegistrarEnvioAsync(_cotacaoDto.Id, enviados);
                    });

                    RecarregarFormulario(atualizada);
                }

                LoaderProcessoService.EsconderLoader();

                string resumo = string.Format("{0} de {1} convite(s) enviado(s) por WhatsApp.", enviados.Count, comTelefone.Count);

                if (semTelefone > 0)
                {
                    resumo += string.Format("\n{0} fornecedor(es) sem telefone cadastrado.", semTelefone);
                }

                if (falhas.Any())
                {
                    resumo += "\n\nFalhas:\n" + string.Join(Environment.NewLine, falhas);
                }

                DialogoFactory.MostrarDialogoConfirma(resumo, false, HorizontalAlignment.Left);
            }
            catch (Exception excecao)
            {
                HelperException.ShowLastException(excecao);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        //Modelo de WhatsApp: usa o referenciado na configuração da cotação; na falta, o modelo padrão do sistema
        private string ObterModeloMensagemWhatsApp()
        {
            // Uses the template referenced in the quotation configuration. When no reference is
            // set, it returns the system default text, which may be null.
            string referencia = DadosSistema.ConfiguracaoDto?.Entrada?.ModeloMensagemCotacao?.Referencia;

            if (string.IsNullOrWhiteSpace(referencia))
            {
                return DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp?.Valor;
            }

            // Blocks on .Result until the service answers. A missing template returns null, and
            // MontarMensagemWhatsApp then uses its fixed greeting.
            MensagemWhatsappModeloDto modelo = Service.Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>((s) =>
            {
                return s.ObterPorReferencia(referencia);
            }).Result;

            return modelo == null ? null : modelo.Mensagem;
        }

        private string MontarMensagemWhatsApp(string modelo, ParticipanteCotacaoDto participante, string link)
        {
            string nome = HelperString.ToStringEmptyWhenNull(participante.Fornecedor.Nome);

            // A blank template gives a fixed greeting with the quotation number and description.
            // Otherwise the placeholders are resolved.
            string mensagem = string.IsNullOrWhiteSpace(modelo)
                ? string.Format("Olá {0}, segue a cotação de compra {1} - {2}.", nome, _cotacaoDto.Numero, _cotacaoDto.Descricao)
                : ResolverModeloMensagemWhatsApp(modelo, nome, link);

            // Trailing whitespace is trimmed, a blank line is added and the instructions are
            // appended. The link therefore appears in the instructions even when the template
            // already has its own Link placeholder.
            return mensagem.TrimEnd() + Environment.NewLine + Environment.NewLine + MontarInstrucoesWhatsApp(link);
        }

        private string ResolverModeloMensagemWhatsApp(string modelo, string nome, string link)
        {
            // Fills the values for the template placeholders. The deadline is formatted as
            // dd/MM/yyyy and the quotation number uses its default ToString.
            IDictionary<string, string> valores = MensagemWhatsAppPlaceholder.NovosValores();
            valores["Nome"] = nome;
            valores["PrimeiroNome"] = MensagemWhatsAppPlaceholder.ObterPrimeiroNome(nome);
            valores["Empresa"] = HelperString.ToStringEmptyWhenNull(DadosSistema.EmpresaLogada.Nome);
            valores["NumeroCotacao"] = _cotacaoDto.Numero.ToString();
            valores["DescricaoCotacao"] = HelperString.ToStringEmptyWhenNull(_cotacaoDto.Descricao);
            valores["PrazoResposta"] = _cotacaoDto.DataLimiteResposta.ToString("dd/MM/yyyy");
            valores["Link"] = link;

            // A null result from Resolver becomes an empty string. The caller then appends only
            // the instructions.
            return HelperString.ToStringEmptyWhenNull(MensagemWhatsAppPlaceholder.Resolver(modelo, valores));
        }

        /// <summary>
        /// Instruções de como o fornecedor responde, anexadas ao final da mensagem do WhatsApp.
        /// A orientação vai em todo envio — sem ela o fornecedor não sabe o que fazer com o arquivo ou o link.
        /// </summary>
        private string MontarInstrucoesWhatsApp(string link)
        {
            // Uses WhatsApp asterisks for bold text.
            StringBuilder instrucoes = new StringBuilder();

            instrucoes.AppendLine("*Como responder esta cotação:*");

            instrucoes.AppendLine(string.Format("1. Abra o formulário pelo link {0} (disponível por {1} dias);", link, DiasValidadeLinkFormulario));

            instrucoes.AppendLine("2. Preencha os preços e as condições;");

            instrucoes.AppendLine("3. Clique em *Gerar arquivo de resposta* e devolva o arquivo por aqui — ou use *Copiar resposta* e cole o conteúdo na conversa.");

            // Append is used instead of AppendLine, so the deadline line ends the text with no
            // trailing newline.
            instrucoes.Append(string.Format("{0}Prazo para resposta: {1:dd/MM/yyyy}.", Environment.NewLine, _cotacaoDto.DataLimiteResposta));

            return instrucoes.ToString();
        }

        //Aviso sobre a diferença entre o prazo da cotação e a validade do link publicado. Devolve vazio quando não há divergência.
        private string AvisoValidadeLink(bool comAnexo)
        {
            // The link validity counts from today's date plus DiasValidadeLinkFormulario days, and
            // the time of day is ignored. With 7 days, a deadline 7 days away returns empty
            // because the test is <=. A deadline 10 days away returns the warning with both dates.
            DateTime validadeLink = DateTime.Now.Date.AddDays(DiasValidadeLinkFormulario);

            if (_cotacaoDto.DataLimiteResposta.Date <= validadeLink)
            {
                return string.Empty;
            }

            // comAnexo is true for e-mail, where the attached file still works after the link
            // expires, and false for WhatsApp.
            string complemento = comAnexo
                ? " Depois disso o fornecedor só conseguirá responder pelo arquivo anexo."
                : " Depois disso o fornecedor ficará sem acesso ao formulário.";

            return string.Format("\nO prazo de resposta é {0:dd/MM/yyyy}, mas o link do formulário expira em {1:dd/MM/yyyy}.", _cotacaoDto.DataLimiteResposta, validadeLink) + complemento;
        }

        /// <summary>
        /// Requires situation code 2 and a configured WhatsApp server, the same code that
        /// PodeEnviarAosFornecedores checks.
        /// </summary>
        private bool PodeEnviarAosFornecedoresWhatsApp()
        {
            return EstaNaSituacao(2) && DadosSistema.WhatsAppConfigurado;
        }

        //Um e-mail por fornecedor, com o formulário como anexo
        private async Task EnviarEmailFormulario(ConfiguracaoEmailDto configuracaoEmail, ParticipanteCotacaoDto participante, string caminhoAnexo, string link)
        {
            // Builds the HTML body from the configured template body followed by numbered
            // instructions. Only step 1 changes, depending on whether a link was published. The
            // caller catches any exception here, including one from a missing ModeloEmail, as a
            // failure for this supplier.
            StringBuilder corpo = new StringBuilder();
            corpo.Append(configuracaoEmail.ModeloEmail.Corpo);
            corpo.Append("<br/><br/><b>Como responder esta cotação:</b><br/>");

            if (!string.IsNullOrWhiteSpace(link))
            {
                corpo.Append(string.Format("1. Abra o formulário pelo link <a href=\"{0}\">{0}</a> (disponível por {1} dias) — ou pelo arquivo anexo;<br/>", link, DiasValidadeLinkFormulario));
            }
            else
            {
                corpo.Append("1. Abra o arquivo anexo no seu navegador;<br/>");
            }

            corpo.Append("2. Preencha os preços e as condições;<br/>");
            corpo.Append("3. Clique em <b>Gerar arquivo de resposta</b> e devolva o arquivo respondendo este e-mail — ou use <b>Copiar resposta</b> e cole o conteúdo na resposta.");

            // Takes the SMTP settings from the configuration. The sender's display name is the
            // logged-in company. The subject is the template subject plus the quotation number.
            // The local HTML file goes as the attachment.
            EnvioEmailServiceFactory factory = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                .SetarAssunto(string.Format("{0} - Cotação {1}", configuracaoEmail.ModeloEmail.Assunto, _cotacaoDto.Numero))
                .SetarMensagem(corpo.ToString())
                .AdicionarDestinatarios(participante.Fornecedor.Email, participante.Fornecedor.Nome)
                .AdicionarAnexo(caminhoAnexo, Path.GetFileName(caminhoAnexo));

            //A resposta volta para o comprador, não para o usuário fixo do SMTP
            if (!string.IsNullOrWhiteSpace(configuracaoEmail.ModeloEmail.EmailParaResposta))
            {
                factory.SetarEmailRemetenteParaResposta(configuracaoEmail.ModeloEmail.EmailParaResposta, null);
            }

            // When enabled, the SMTP user gets a blind copy of each supplier's e-mail.
            if (configuracaoEmail.EnviarCopiaRemetente)
            {
                factory.SetarEmailCopiaOculta(configuracaoEmail.UsuarioEmail, null);
            }

            // The factory is registered as current before Create, so the created service carries
            // this supplier's settings. Dispose runs in finally even when sending throws.
            EmailServiceFactory.SetCurrent(factory);

            IEnvioEmailService servico = EmailServiceFactory.Create();

            try
            {
                await servico.Enviar();
            }
            finally
            {
                servico.Dispose();
            }
        }

        // Remove os caracteres inválidos para nome de arquivo e os espaços
        private static string LimparNomeArquivo(string nome)
        {
            // Drops the characters the file system rejects, along with spaces. For example, "Casa
            // do Pão" becomes "CasadoPão". A name with nothing left becomes "Fornecedor".
            char[] invalidos = Path.GetInvalidFileNameChars();
            string limpo = new string(nome.Where((c) => !invalidos.Contains(c) && c != ' ').ToArray());

            return string.IsNullOrWhiteSpace(limpo) ? "Fornecedor" : limpo;
        }

        //O fornecedor responde respondendo o e-mail com este arquivo em anexo
        private async Task ImportarRespostaArquivo()
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            // Offers .json and .txt files first, with all files as an alternative. Cancelling the
            // dialog leaves without any change.
            OpenFileDialog dialogo = new OpenFileDialog
            {
                DefaultExt = ".json",
                Filter = "Resposta de cotação (*.json;*.txt)|*.json;*.txt|Todos os arquivos (*.*)|*.*"
            };

            if (dialogo.ShowDialog() != true)
                return;

            // The file is read as UTF-8 and passed to the same import path used for pasted text.
            await ImportarResposta(File.ReadAllText(dialogo.FileName, Encoding.UTF8));
        }

        private async Task ImportarRespostaTexto()
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            // The input dialog fills conteudo by reference. Cancelling or pasting only whitespace
            // stops before any parsing.
            string conteudo = string.Empty;

            if (DialogoFactory.MostrarDialogoEntradaString(ref conteudo, "Resposta do fornecedor", "Cole aqui o conteúdo que o fornecedor copiou no formulário da cotação.") != MessageBoxResult.OK || string.IsNullOrWhiteSpace(conteudo))
                return;

            await ImportarResposta(conteudo);
        }

        private async Task ImportarResposta(string conteudo)
        {
            try
            {
                // RespostaCotacaoCodec parses the content. A parse error lands in the catch and is
                // shown.
                RespostaImportada importada = RespostaCotacaoCodec.Interpretar(conteudo);

                // The reply is matched to a participant by comparing its token with each
                // participant's TokenAcesso value. A reply from another quotation finds no
                // participant.
                ParticipanteCotacaoDto participante = _cotacaoDto.Participantes.ToListEmptyWhenNull().FirstOrDefault((x) => (x.TokenAcesso != null && x.TokenAcesso.Valor == importada.Token));

                if (participante == null)
                {
                    // The message cites the quotation number and supplier name carried inside the
                    // reply, so the user can see where it came from.
                    DialogoFactory.MostrarDialogoConfirma(string.Format("Esta resposta não pertence a esta cotação (veio da cotação {0}, fornecedor {1}).", importada.NumeroCotacao, importada.NomeFornecedor));
                    return;
                }

                // For a supplier that already replied, the confirmation warns that the current
                // reply will be replaced.
                string aviso = participante.Respondeu ? "\nEste fornecedor já respondeu — a resposta atual será substituída e a anterior fica no histórico." : string.Empty;

                if (DialogoFactory.MostrarDialogoSimNao(string.Format("Importar a resposta de {0}?{1}", participante.Fornecedor.Nome, aviso)) != MessageBoxResult.Yes)
                {
                    return;
                }

                // The server call identifies the supplier by token rather than by participant Id.
                // On success ExecutarAcao reloads the form.
                bool importou = await ExecutarAcao("Importando resposta...", () =>
                {
                    return Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                    {
                        return s.RegistrarRespostaPorTokenAsync(importada.Token, importada.Resposta);
                    });
                });

                // The success message appears only when ExecutarAcao returned true. A failure has
                // already been shown there.
                if (importou)
                {
                    DialogoFactory.MostrarDialogoConfirma(string.Format("Resposta de {0} importada com sucesso.", participante.Fornecedor.Nome));
                }
            }
            catch (Exception excecao)
            {
                HelperException.ShowLastException(excecao);
            }
        }

        private bool PodeEnviarAosFornecedores()
        {
            // Sending by e-mail is enabled only in situation code 2.
            return EstaNaSituacao(2);
        }

        private bool PodeImportarResposta()
        {
            // Importing depends on the RecebeProposta flag rather than on a situation code.
            return _cotacaoDto != null && _cotacaoDto.RecebeProposta;
        }

        /// <summary>
        /// Requires the ManterCotacao right and a confirmation, because afterwards items and
        /// suppliers can no longer be changed.
        /// </summary>
        private async Task Abrir()
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Abrir a cotação? Depois disso os itens e os fornecedores não poderão mais ser alterados.") != MessageBoxResult.Yes)
                return;

            //Os itens e os fornecedores precisam estar no banco antes da situação mudar.
            bool gravou = await GravarAlteracoesPendentes();

            // If saving failed, the opening is skipped so the situation does not change over
            // unsaved data.
            if (!gravou)
                return;

            await ExecutarAcao("Abrindo cotação...", () =>
            {
                return Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                {
                    return s.AbrirAsync(_cotacaoDto.Id, string.Empty);
                });
            });
        }

        /// <summary>
        /// Returns true without saving when the form is not an IFormularioEntity. Otherwise it
        /// saves through ExecutarAcao, so the saved DTO reloads the form and a failure returns
        /// false.
        /// </summary>
        private async Task<bool> GravarAlteracoesPendentes()
        {
            IFormularioEntity formulario = Formulario as IFormularioEntity;

            if (formulario == null)
                return true;

            return await ExecutarAcao("Gravando a cotação...", () =>
            {
                return Persistir(formulario);
            });
        }

        /// <summary>
        /// Requires the ApurarCotacao right, unlike most actions here. The confirmation states that
        /// the current tally will be discarded.
        /// </summary>
        private async Task Reabrir()
        {
            if (!Autorizado<Right.ApurarCotacao>())
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Reabrir a cotação? A apuração atual será descartada.") != MessageBoxResult.Yes)
                return;

            await ExecutarAcao("Reabrindo cotação...", () =>
            {
                return Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                {
                    return s.ReabrirAsync(_cotacaoDto.Id, string.Empty);
                });
            });
        }

        /// <summary>
        /// Requires the GerarPedidoCompraDaCotacao right. It closes the quotation with the tallied
        /// winners without creating purchase orders.
        /// </summary>
        private async Task FecharCotacao()
        {
            if (!Autorizado<Right.GerarPedidoCompraDaCotacao>())
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Fechar a cotação com os vencedores apurados, sem gerar pedidos de compra?") != MessageBoxResult.Yes)
                return;

            await ExecutarAcao("Fechando cotação...", () =>
            {
                return Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                {
                    return s.FecharAsync(_cotacaoDto.Id, null, string.Empty);
                });
            });
        }

        /// <summary>
        /// Requires the ManterCotacao right and a confirmation. The command is enabled while the
        /// quotation is in progress.
        /// </summary>
        private async Task CancelarCotacao()
        {
            if (!Autorizado<Right.ManterCotacao>())
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Cancelar esta cotação?") != MessageBoxResult.Yes)
                return;

            await ExecutarAcao("Cancelando cotação...", () =>
            {
                return Service.Canal<ICotacaoModuleService, Task<CotacaoDto>>((s) =>
                {
                    return s.CancelarAsync(_cotacaoDto.Id, string.Empty);
                });
            });
        }

        /// <summary>
        /// Returns true when the action completes and false when it throws, in which case the
        /// exception is shown. A null DTO still returns true but leaves the form as it was, because
        /// RecarregarFormulario ignores null. The loader is hidden before the form is rebuilt, and
        /// again in finally.
        /// </summary>
        private async Task<bool> ExecutarAcao(string mensagem, Func<Task<CotacaoDto>> acao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader(mensagem);

                CotacaoDto dtoAtualizado = await acao();

                LoaderProcessoService.EsconderLoader();

                RecarregarFormulario(dtoAtualizado);

                return true;
            }
            catch (Exception excecao)
            {
                HelperException.ShowLastException(excecao);
                return false;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Ignores a null DTO.
        /// </summary>
        private void RecarregarFormulario(CotacaoDto dto)
        {
            if (HelperObject.IsNull(dto))
                return;

            //Preserva a aba selecionada ao recriar o formulário
            string abaSelecionada = ObterTituloAbaSelecionada();

            // Must be set before CriarFormulario, which builds the new form from _cotacaoDto.
            _cotacaoDto = dto;

            DtoAtualizado = dto;

            // DtoAtualizado plus this mark let the list pick up the new state when the user goes
            // back.
            MarcarRetornoParaLista();

            CriarFormulario();

            RestaurarAbaSelecionada(abaSelecionada);

            // Command states and the situation label depend on the new DTO, so they are refreshed
            // after the form is rebuilt.
            RaisePropertyChanged(() => DescricaoSituacao);

            AtualizarComandos();
        }

        /// <summary>
        /// Uses the title rather than the index because the rebuilt form may order its tabs
        /// differently. An index out of range, or a form without tabs, gives empty, and then
        /// nothing is restored.
        /// </summary>
        private string ObterTituloAbaSelecionada()
        {
            if (FormularioCotacao == null || !FormularioCotacao.TemAbas)
                return string.Empty;

            int indice = FormularioCotacao.AbaSelecionada;

            if (indice < 0 || indice >= FormularioCotacao.Abas.Count)
                return string.Empty;

            return FormularioCotacao.Abas[indice].Titulo;
        }

        /// <summary>
        /// Selects the first tab whose title matches. With no match, the new form keeps its default
        /// tab.
        /// </summary>
        private void RestaurarAbaSelecionada(string titulo)
        {
            if (string.IsNullOrEmpty(titulo) || FormularioCotacao == null || !FormularioCotacao.TemAbas)
                return;

            for (int indice = 0; indice < FormularioCotacao.Abas.Count; indice++)
            {
                if (FormularioCotacao.Abas[indice].Titulo != titulo)
                    continue;

                FormularioCotacao.AbaSelecionada = indice;
                break;
            }
        }

        /// <summary>
        /// Asks the view to re-evaluate the listed commands' predicates after the situation
        /// changes. The as cast with ?. skips commands that are null, as they are after Dispose.
        /// </summary>
        private void AtualizarComandos()
        {
            (AbrirCommand as AsyncCommand)?.RaiseCanExecuteChanged();
            (ReabrirCommand as AsyncCommand)?.RaiseCanExecuteChanged();
            (FecharCotacaoCommand as AsyncCommand)?.RaiseCanExecuteChanged();
            (CancelarCotacaoCommand as AsyncCommand)?.RaiseCanExecuteChanged();
            (GerarPedidosCompraCommand as AsyncCommand)?.RaiseCanExecuteChanged();
            (EnviarAosFornecedoresCommand as AsyncCommand)?.RaiseCanExecuteChanged();
            (ImportarRespostaArquivoCommand as AsyncCommand)?.RaiseCanExecuteChanged();
            (ImportarRespostaTextoCommand as AsyncCommand)?.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// A non-null result from the permission check means the user holds the right TDireito on
        /// Cotacao.
        /// </summary>
        private static bool Autorizado<TDireito>() where TDireito : class, IDireito, new()
        {
            return DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<Cotacao, TDireito>() != null;
        }

        /// <summary>
        /// False when there is no quotation or no situation, so every command gated by a situation
        /// code is disabled on a new record.
        /// </summary>
        private bool EstaNaSituacao(int codigo)
        {
            return _cotacaoDto != null && _cotacaoDto.Situacao != null && _cotacaoDto.Situacao.Codigo == codigo;
        }

        private bool PodeAbrir()
        {
            // Opening is enabled only in situation code 1.
            return EstaNaSituacao(1);
        }

        private bool PodeReabrir()
        {
            // Reopening and closing (PodeFecharCotacao) share situation code 3.
            return EstaNaSituacao(3);
        }

        private bool PodeFecharCotacao()
        {
            return EstaNaSituacao(3);
        }

        private bool PodeGerarPedidosCompra()
        {
            // Purchase orders can be generated in situation code 3 or 4.
            return EstaNaSituacao(3) || EstaNaSituacao(4);
        }

        private bool PodeCancelarCotacao()
        {
            // Same condition as CotacaoPodeSerAlterada except for a null DTO, where cancelling is
            // disabled.
            return _cotacaoDto != null && _cotacaoDto.EmAndamento;
        }

        #region Dispose

        /// <summary>
        /// Releases the command references before the base disposal.
        /// </summary>
        public override void Dispose()
        {
            AbrirCommand = null;
            ReabrirCommand = null;
            FecharCotacaoCommand = null;
            CancelarCotacaoCommand = null;
            GerarPedidosCompraCommand = null;
            EnviarAosFornecedoresCommand = null;
            ImportarRespostaArquivoCommand = null;
            ImportarRespostaTextoCommand = null;

            base.Dispose();
        }

        #endregion
    }
}
