/*
 * Shows modal WPF dialogs and hands back what the user chose or typed. Each Mostrar… method builds
 * a data context for one kind of dialog, passes it to the private Mostrar, and reads the answer
 * once the modal window has closed. Mostrar runs on the UI thread through the dispatcher, picks
 * the window class from the context type, may play an alert sound, and restores keyboard focus
 * afterwards. Input methods give the context a callback that copies the typed value into a
 * captured local and reports whether it is acceptable; that local is read after Mostrar returns.
 * The static sound flag is shared by every call.
 */
using System;
using System.Windows;
using System.Windows.Input;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Holds no state except _tocarSomAlerta. Every method blocks its caller until the user closes
    /// the dialog, because Mostrar uses Dispatcher.Invoke and ShowDialog.
    /// </summary>
    public static class DialogoFactory
    {
        #region Métodos Privados

        /// <summary>
        /// Builds the default version text: "Release: " followed by the value from
        /// InformacoesSistema. Mostrar uses it when no explicit version is passed.
        /// </summary>
        private static string ObterVersaoSistema()
        {
            return string.Format("Release: {0}", InformacoesSistema.ObterReleaseSistema());
        }

        /// <summary>
        /// Shows the window for dataContext and returns its Resultado once it closes. Invoke is
        /// synchronous, so a caller on a worker thread still waits for the user. If
        /// Application.Current is null, the delegate is skipped and whatever Resultado already
        /// holds is returned without any window appearing. versaoSistema is applied only to
        /// contexts that are DialogoDataContext instances. Every call in this class omits it, so
        /// the default release text is always used.
        /// </summary>
        private static MessageBoxResult Mostrar(IDialogo dataContext, bool bloquearEnter = false, string versaoSistema = null)
        {
            // Runs on the caller's thread before the dispatcher delegate, with false passed to
            // HelperInput.BlockInput.
            HelperInput.BlockInput(false);

            Application.Current?.Dispatcher.Invoke(() =>
            {
                // Remembers the element that has keyboard focus before the modal window takes it,
                // so it can be refocused afterwards. If the focused element is not a UIElement,
                // the cast yields null and focus is not restored.
                var focusedElement = Keyboard.FocusedElement as UIElement;

                var dataContextBase = dataContext as DialogoDataContext;
                if (dataContextBase != null)
                    dataContextBase.VersaoSistema = string.IsNullOrEmpty(versaoSistema) ? ObterVersaoSistema() : versaoSistema;

                Window dialogo;

                // The window class follows the context type as tested by HelperObject.Is.
                // Confirm/cancel contexts get DialogoConfirmaAnula, e-mail contexts get
                // DialogoEmail, and anything else gets the generic Dialogo. The checks run in this
                // order, so the first match wins.
                if (HelperObject.Is<InformacaoDialogoConfirmaAnulaDataContext>(dataContext))
                    dialogo = new DialogoConfirmaAnula(dataContext, bloquearEnter);

                else if (HelperObject.Is<InformacaoEnviarEmailDataContext>(dataContext))
                    dialogo = new DialogoEmail(dataContext, bloquearEnter);

                else
                    dialogo = new Dialogo(dataContext, bloquearEnter);

                // The sound needs both a dialog that blocks Enter and the shared flag. Methods
                // that never pass bloquearEnter, such as the text, date, value and combo ones,
                // never play it.
                if (bloquearEnter && _tocarSomAlerta)
                    AlertaSonoro.TocarSomAlerta();

                // ShowDialog blocks until the window closes. Whatever the dialog wrote to the
                // context, or to the caller's captured locals, is therefore in place when Mostrar
                // returns.
                dialogo.ShowDialog();

                // Returning here only leaves the delegate; Mostrar still returns Resultado below.
                if (focusedElement == null)
                    return;

                focusedElement.Focus();
            });

            // Read only after Invoke has completed, so it reflects the dialog that just closed.
            return dataContext.Resultado;
        }

        #endregion Métodos Privados

        #region Métodos Públicos

        /// <summary>
        /// Shared by every dialog in the process and true by default. A value set through
        /// SetarTocarSomAlerta applies to all later dialogs, from any thread, until it is set
        /// again.
        /// </summary>
        private static bool _tocarSomAlerta = true;
        public static void SetarTocarSomAlerta(bool tocarSomAlerta)
        {
            _tocarSomAlerta = tocarSomAlerta;
        }

        public static MessageBoxResult MostrarDialogoConfirma(string mensagem, bool bloquearEnter = false, HorizontalAlignment horizontalContentAlignment = HorizontalAlignment.Center)
        {
            return Mostrar(InformacaoDialogoDataContext.Criar().ComMensagem(mensagem).ComHorizontalContentAlignment(horizontalContentAlignment).Build(), bloquearEnter);
        }

        /// <summary>
        /// segundosParaConfirmacaoAutomatica defaults to 0 and is forwarded unchanged to the
        /// builder. This method only returns Resultado.
        /// </summary>
        public static MessageBoxResult MostrarDialogoSimNao(string mensagem, bool bloquearEnter = false, int segundosParaConfirmacaoAutomatica = 0, HorizontalAlignment horizontalContentAlignment = HorizontalAlignment.Center)
        {
            return Mostrar(InformacaoDialogoSimNaoDataContext.Criar().ComMensagem(mensagem).ComSegundosParaConfirmacaoAutomatica(segundosParaConfirmacaoAutomatica).ComHorizontalContentAlignment(horizontalContentAlignment).Build(), bloquearEnter);
        }

        /// <summary>
        /// This context type makes Mostrar open DialogoConfirmaAnula. descricaoBotao, "Anular" by
        /// default, is passed to the builder as is.
        /// </summary>
        public static MessageBoxResult MostrarDialogoConfirmarAnular(string mensagem, bool bloquearEnter = false, HorizontalAlignment horizontalContentAlignment = HorizontalAlignment.Center, string descricaoBotao = "Anular")
        {
            return Mostrar(InformacaoDialogoConfirmaAnulaDataContext.Criar().ComMensagem(mensagem).ComHorizontalContentAlignment(horizontalContentAlignment).ComDescricaoBotao(descricaoBotao).Build(), bloquearEnter);
        }

        public static MessageBoxResult MostrarDialogoImprimirEnviarEmail(string mensagem, bool bloquearEnter = false)
        {
            return Mostrar(InformacaoDialogoImprimirEnviarEmailDataContext.Criar().ComMensagem(mensagem).Build(), bloquearEnter);
        }

        public static MessageBoxResult MostrarDialogoSimNaoDoar(string mensagem, bool bloquearEnter = false)
        {
            return Mostrar(InformacaoDialogoSimNaoDoarDataContext.Criar().ComMensagem(mensagem).Build(), bloquearEnter);
        }

        public static MessageBoxResult MostrarDialogoEnviarEmailCompartilharWhatsApp(string mensagem, bool bloquearEnter = false)
        {
            return Mostrar(InformacaoDialogoEnviarEmailCompartilharWhatsAppDataContext.Criar().ComMensagem(mensagem).Build(), bloquearEnter);
        }

        /// <summary>
        /// informacaoOculta and the message both go into the context. Only Resultado comes back to
        /// the caller.
        /// </summary>
        public static MessageBoxResult MostrarDialogoConfirmaInformacaoOculta(string informacaoOculta, string mensagem, bool bloquearEnter = false)
        {
            return Mostrar(InformacaoOcultaDialogoDataContext.Criar().ComInformacaoOculta(informacaoOculta).ComMensagem(mensagem).Build(), bloquearEnter);
        }

        public static MessageBoxResult MostrarDialogoSimNaoInformacaoOculta(string informacaoOculta, string mensagem, bool bloquearEnter = false)
        {
            return Mostrar(InformacaoDialogoSimNaoInformacaoOcultaDataContext.Criar().ComInformacaoOculta(informacaoOculta).ComMensagem(mensagem).Build(), bloquearEnter);
        }

        #region InformacaoDialogoAcrescimosDataContext

        /// <summary>
        /// The total comes back through a captured local. Each time the context invokes the
        /// callback, it copies TotalAcrescimos and reports the value as valid. If the callback
        /// never runs, totalAcrescimos is 0. verificarPermissaoOptarPorNaoSomarComissao is handed
        /// to the context without being called here.
        /// </summary>
        public static MessageBoxResult MostrarDialogoConfirmaAcrescimos(out decimal totalAcrescimos, string mensagem,
            decimal totalComandaMesa, decimal acrescimoComissao, decimal quantidadeCouvertArtistico,
            decimal acrescimoCouvertArtistico, Func<bool> verificarPermissaoOptarPorNaoSomarComissao,
            bool habilitarCliqueMouse, bool bloquearEnter = false)
        {
            var informacaoDigitada = default(decimal);
            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                informacaoDigitada = ((InformacaoDialogoAcrescimosDataContext)dialogo).TotalAcrescimos;

                // Awaiting a task that just yields true gives the callback its Task<bool> shape;
                // the amount itself is not checked.
                var valido = await Task.Factory.StartNew(() => { return true; });

                return valido;
            };

            var result = Mostrar(InformacaoDialogoAcrescimosDataContext.Criar()
                .ComMensagem(mensagem)
                .ComTotalComandaMesa(totalComandaMesa)
                .ComAcrescimoComissao(acrescimoComissao)
                .ComQuantidadeCouvertArtistico(quantidadeCouvertArtistico)
                .ComAcrescimoCouvertArtistico(acrescimoCouvertArtistico)
                .ComFunc(func)
                .ComVerificarPermissaoOptarPorNaoSomarComissao(verificarPermissaoOptarPorNaoSomarComissao)
                .ComHabilitarCliqueMouse(habilitarCliqueMouse)
                .Build(), bloquearEnter);

            // Assigned after Mostrar returns, so it holds the last captured value whatever
            // Resultado is.
            totalAcrescimos = informacaoDigitada;

            return result;
        }

        #endregion InformacaoDialogoAcrescimosDataContext

        /// <summary>
        /// The caller supplies the validation callback and the fingerprint action. Both go to the
        /// context unchanged, and only Resultado is returned.
        /// </summary>
        public static MessageBoxResult MostrarDialogoPermissaoAcesso(string mensagem, Func<IDialogo, Task<bool>> func, Action<IDialogo> obterImpressaoDigital, bool bloquearEnter = false)
        {
            return Mostrar(PermissaoAcessoDialogoDataContext.Criar().ComMensagem(mensagem).ComFunc(func).ComObterImpressaoDigital(obterImpressaoDigital).Build(), bloquearEnter);
        }

        /// <summary>
        /// The incoming ref value seeds the field through ComInformacao and is afterwards
        /// overwritten with the captured value. If the callback never runs, the caller's value
        /// becomes 0. For example, 12.5 in gives 0 out.
        /// </summary>
        public static MessageBoxResult MostrarDialogoEntradaDecimal(ref decimal informacao, string tituloCampo,
            string mensagem, HorizontalAlignment horizontalContentAlignment = HorizontalAlignment.Center)
        {
            var informacaoDigitada = default(decimal);

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                informacaoDigitada = ((InformacaoDecimalDialogoDataContext)dialogo).Informacao;

                var valido = await Task.Factory.StartNew(() => { return true; });

                return valido;
            };

            // bloquearEnter is not passed, so Mostrar uses false and no alert sound plays.
            MessageBoxResult result = Mostrar(InformacaoDecimalDialogoDataContext.Criar()
                .ComInformacao(informacao)
                .ComMensagem(mensagem)
                .ComTituloCampo(tituloCampo)
                .ComFunc(func)
                .ComHorizontalContentAlignment(horizontalContentAlignment)
                .Build());

            informacao = informacaoDigitada;

            return result;
        }

        public static MessageBoxResult MostrarDialogoEntradaString(ref string informacao, string tituloCampo,
            string mensagem, IIcone icone = null, bool senha = false, bool numerico = false,
            bool preechimentoObrigatorio = false, string informacaoCarregarNoCampo = null,
            bool numeroItemPedidoCompra = false, bool autoSize = false)
        {
            var informacaoDigitada = string.Empty;

            // With preechimentoObrigatorio set, the callback refuses null or empty text; otherwise
            // any text, including empty, is accepted. The incoming ref value does not seed the
            // field; informacaoCarregarNoCampo is what gets passed. informacao ends as the last
            // captured text, or string.Empty if the callback never ran.
            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                informacaoDigitada = ((InformacaoTextoDialogoDataContext)dialogo).InformacaoCampo;

                if (preechimentoObrigatorio)
                {
                    var preenchido = await Task.Factory.StartNew(() => { return !string.IsNullOrEmpty(informacaoDigitada); });

                    return preenchido;
                }

                var valido = await Task.Factory.StartNew(() => { return true; });

                return valido;
            };

            MessageBoxResult result = Mostrar(InformacaoTextoDialogoDataContext.Criar()
                .ComMensagem(mensagem)
                .ComTituloCampo(tituloCampo)
                .ComFunc(func)
                .ComIcone(icone)
                .ComSenha(senha)
                .ComAutoSize(autoSize)
                .ComNumerico(numerico)
                .ComPreechimentoObrigatorio(preechimentoObrigatorio)
                .ComInformacaoCarregarNoCampo(informacaoCarregarNoCampo)
                .ComNumeroItemPedidoCompra(numeroItemPedidoCompra)
                .Build());

            informacao = informacaoDigitada;

            return result;
        }

        public static MessageBoxResult MostrarDialogoPesquisaString(ref string informacao, string tituloCampo,
           string mensagem, IIcone icone = null, string informacaoCarregarNoCampo = null)
        {
            var informacaoDigitada = string.Empty;

            // Same capture pattern as the text entry, but every value is accepted. informacao is
            // string.Empty afterwards if the callback never runs.
            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                informacaoDigitada = ((InformacaoPesquisaDialogoDataContext)dialogo).InformacaoCampo;

                var valido = await Task.Factory.StartNew(() => { return true; });

                return valido;
            };

            var result = Mostrar(InformacaoPesquisaDialogoDataContext.Criar()
                .ComMensagem(mensagem)
                .ComTituloCampo(tituloCampo)
                .ComFunc(func)
                .ComIcone(icone)
                .ComInformacaoCarregarNoCampo(informacaoCarregarNoCampo)
                .Build());

            informacao = informacaoDigitada;

            return result;
        }

        /// <summary>
        /// The incoming ref value is not read; the Email object is what goes to the context. This
        /// context type makes Mostrar open DialogoEmail. The mandatory-fill rule matches
        /// MostrarDialogoEntradaString.
        /// </summary>
        public static MessageBoxResult MostrarDialogoEmail(ref string informacao, Email email,
            IIcone icone = null, bool senha = false, bool numerico = false,
            bool preechimentoObrigatorio = false)
        {
            var informacaoDigitada = string.Empty;

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                informacaoDigitada = ((InformacaoEnviarEmailDataContext)dialogo).InformacaoCampo;

                if (preechimentoObrigatorio)
                {
                    var preenchido = await Task.Factory.StartNew(() => { return !string.IsNullOrEmpty(informacaoDigitada); });

                    return preenchido;
                }

                var valido = await Task.Factory.StartNew(() => { return true; });

                return valido;
            };

            MessageBoxResult result = Mostrar(InformacaoEnviarEmailDataContext.Criar()
                .ComFunc(func)
                .ComIcone(icone)
                .ComSenha(senha)
                .ComNumerico(numerico)
                .ComPreechimentoObrigatorio(preechimentoObrigatorio)
                .ComEmail(email)
                .Build());

            informacao = informacaoDigitada;

            return result;
        }

        public static MessageBoxResult MostrarDialogoEntradaDataString(out DateTime data,
            DateTime dataValidacaoMaiorIgual, string tituloCampoData, string mensagem, out string informacao,
            string informacaoCampo, bool comInformacao = false, string tituloCampo = null,
            IIcone icone = null)
        {
            var informacaoDigitadaData = DateTime.MinValue;
            var informacaoDigitada = string.Empty;

            // One callback fills both outputs. It accepts only when the date is on or after
            // dataValidacaoMaiorIgual and the text is non-empty. A date exactly equal to the limit
            // passes because the check is >=, while an empty text fails even with a valid date.
            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                informacaoDigitadaData = ((InformacaoDateTimeDialogoDataContext)dialogo).InformacaoCampoData;
                informacaoDigitada = ((InformacaoDateTimeDialogoDataContext)dialogo).InformacaoCampo;

                var valido = await Task.Factory.StartNew(() => { return informacaoDigitadaData >= dataValidacaoMaiorIgual && !string.IsNullOrEmpty(informacaoDigitada); });

                return valido;
            };

            var result = Mostrar(InformacaoDateTimeDialogoDataContext.Criar()
                .ComMensagem(mensagem)
                .ComTituloCampo(tituloCampo)
                .ComTituloCampoData(tituloCampoData)
                .ComFunc(func)
                .ComIcone(icone)
                .ComInformacao(comInformacao)
                .ComInformacaoCampo(informacaoCampo)
                .ComInformacaoCampoData(DateTime.Now)
                .Build());

            // If the callback never ran, data is DateTime.MinValue and informacao is string.Empty.
            data = informacaoDigitadaData;
            informacao = informacaoDigitada;

            return result;
        }

        /// <summary>
        /// Unlike MostrarDialogoEntradaData, the date field is preloaded with informacaoCampoData
        /// instead of the current time. Acceptance is the same single date check.
        /// </summary>
        public static MessageBoxResult MostrarDialogoEntradaDataInformacaoCarregada(out DateTime data,
            DateTime dataValidacaoMaiorIgual, string tituloCampoData, string mensagem, DateTime informacaoCampoData,
            IIcone icone = null)
        {
            var informacaoDigitadaData = DateTime.MinValue;

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                informacaoDigitadaData = ((InformacaoDateTimeDialogoDataContext)dialogo).InformacaoCampoData;

                var valido = await Task.Factory.StartNew(() => { return informacaoDigitadaData >= dataValidacaoMaiorIgual; });

                return valido;
            };

            var result = Mostrar(InformacaoDateTimeDialogoDataContext.Criar()
                .ComMensagem(mensagem)
                .ComTituloCampoData(tituloCampoData)
                .ComInformacaoCampoData(informacaoCampoData)
                .ComFunc(func)
                .ComIcone(icone)
                .Build());

            data = informacaoDigitadaData;

            return result;
        }

        /// <summary>
        /// Returns the context itself when the dialog ended with OK, so the caller reads both times
        /// from it. Any other result gives null. No bloquearEnter is passed, so the alert never
        /// plays.
        /// </summary>
        public static HoraMinutoDataContext MostrarDialogoHoraMinutoHoraMinuto(string mensagem, string titulo, string tituloData1,
            string tituloData2, DateTime dataHora1, DateTime dataHora2)
        {
            var contexto = new HoraMinutoDataContext(mensagem, titulo, tituloData1, tituloData2, dataHora1, dataHora2);

            Mostrar(contexto);

            return contexto.Resultado == MessageBoxResult.OK ? contexto : null;
        }

        /// <summary>
        /// Accepts the chosen date only when it is not earlier than dataValidacaoMaiorIgual. A pick
        /// exactly at the limit passes, and one a tick earlier is refused. data is
        /// DateTime.MinValue if the callback never runs.
        /// </summary>
        public static MessageBoxResult MostrarDialogoEntradaData(out DateTime data,
            DateTime dataValidacaoMaiorIgual, string tituloCampoData, string mensagem,
            IIcone icone = null)
        {
            var informacaoDigitadaData = DateTime.MinValue;

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                informacaoDigitadaData = ((InformacaoDateTimeDialogoDataContext)dialogo).InformacaoCampoData;

                var valido = await Task.Factory.StartNew(() => { return informacaoDigitadaData >= dataValidacaoMaiorIgual; });

                return valido;
            };

            var result = Mostrar(InformacaoDateTimeDialogoDataContext.Criar()
                .ComMensagem(mensagem)
                .ComTituloCampoData(tituloCampoData)
                .ComInformacaoCampoData(DateTime.Now)
                .ComFunc(func)
                .ComIcone(icone)
                .Build());

            data = informacaoDigitadaData;

            return result;
        }

        /// <summary>
        /// Returns the last value the callback captured from Retorno, regardless of Resultado, and
        /// 0 if the callback never ran. The local is assigned before the &gt;= 0 check, so it holds
        /// the last value offered, accepted or not.
        /// </summary>
        public static decimal MostrarDialogoDesconto(decimal valor, decimal valorSemImposto = 0.0M)
        {
            var valorFinal = default(decimal);

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                valorFinal = ((DescontoDialogoDataContext)dialogo).Retorno;

                var result = await Task.Factory.StartNew(() => { return valorFinal >= 0; });

                return result;
            };

            // Zero stands for "no tax-free value given". For example, valor 50 with
            // valorSemImposto 0 sends 50 as both amounts, while 50 and 45 keeps 45.
            valorSemImposto = valorSemImposto == 0.0M ? valor : valorSemImposto;

            Mostrar(DescontoDialogoDataContext.Criar()
                .ComValorOriginal(valor)
                .ComValorSemImposto(valorSemImposto)
                .ComFunc(func)
                .Build());

            return valorFinal;
        }

        /// <summary>
        /// Same capture and &gt;= 0 rule as MostrarDialogoDesconto, without a tax-free amount. The
        /// result is independent of Resultado.
        /// </summary>
        public static decimal MostrarDialogoAcrescimo(decimal valor)
        {
            var valorFinal = default(decimal);

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                valorFinal = ((AcrescimoDialogoDataContext)dialogo).Retorno;

                var result = await Task.Factory.StartNew(() => { return valorFinal >= 0; });

                return result;
            };

            Mostrar(AcrescimoDialogoDataContext.Criar().ComValorOriginal(valor).ComFunc(func).Build());

            return valorFinal;
        }

        /// <summary>
        /// The quantity must be above 0 to be accepted. usaEcf and the unit value are only
        /// forwarded to the context. The result is 0 if the callback never runs.
        /// </summary>
        public static decimal MostrarDialogoLancamentoManual(decimal valorUnitarioOriginal, bool usaEcf)
        {
            var quantidade = default(decimal);

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                quantidade = ((LancamentoManualDialogoDataContext)dialogo).Retorno;

                var result = await Task.Factory.StartNew(() => { return quantidade > 0; });

                return result;
            };

            Mostrar(LancamentoManualDialogoDataContext.Criar().ComValorUnitarioOriginal(valorUnitarioOriginal).ComFunc(func).ComUsaEcf(usaEcf).Build());

            return quantidade;
        }

        /// <summary>
        /// valorMinimo and valorMaximo go to the context; the callback itself checks only for a
        /// value above 0, not those bounds.
        /// </summary>
        public static decimal MostrarDialogoLancamentoManualInteiro(string tituloCampo, int valorCampo, int valorMinimo, int valorMaximo)
        {
            var quantidade = default(decimal);

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                quantidade = ((LancamentoManualInteiroDialogoDataContext)dialogo).Retorno;

                var result = await Task.Factory.StartNew(() => { return quantidade > 0; });

                return result;
            };

            Mostrar(LancamentoManualInteiroDialogoDataContext.Criar()
                .ComTituloCampo(tituloCampo)
                .ComValorCampo(valorCampo)
                .ComValorMinimo(valorMinimo)
                .ComValorMaximo(valorMaximo)
                .ComFunc(func)
                .Build());

            return quantidade;
        }

        /// <summary>
        /// Takes no input. The price comes from ValorFinal and is accepted only when above 0; the
        /// method returns 0 if the callback never runs.
        /// </summary>
        public static decimal MostrarDialogoLancamentoManualPreco()
        {
            var valorFinal = default(decimal);

            Func<IDialogo, Task<bool>> func = async dialogo =>
            {
                valorFinal = ((LancamentoManualPrecoDialogoDataContext)dialogo).ValorFinal;

                var result = await Task.Factory.StartNew(() => { return valorFinal > 0; });

                return result;
            };

            Mostrar(LancamentoManualPrecoDialogoDataContext.Criar().ComFunc(func).Build());

            return valorFinal;
        }

        /// <summary>
        /// Reads Ip after the window closes without looking at Resultado, so a cancelled dialog
        /// returns whatever Ip the context holds.
        /// </summary>
        public static string MostrarDialogoConfiguracaoIp()
        {
            var contexto = ConfiguracaoIpDialogoDataContext.Criar();

            Mostrar(contexto);

            return contexto.Ip;
        }

        /// <summary>
        /// The selected item is returned only on OK. Any other result gives default(T), which is
        /// null for reference types and 0 for numbers.
        /// </summary>
        public static T MostrarDialogoComboBox<T>(string mensagem, string titulo, IEnumerable<T> itens, string displayMember, bool permiteFechar = true)
        {
            var contexto = new ComboBoxDialogoDataContext<T>(mensagem, titulo, itens, displayMember, permiteFechar);

            Mostrar(contexto);

            return contexto.Resultado == MessageBoxResult.OK ? contexto.Lista.ItemSelecionado : default(T);
        }

        /// <summary>
        /// True only when the dialog ended with OK; every other Resultado gives false.
        /// </summary>
        public static bool MostrarDialogoCampos(string titulo, IEnumerable<CampoDialogo> campos, bool permiteFechar = true)
        {
            var contexto = new CamposComboDialogoDataContext(titulo, campos, permiteFechar);

            Mostrar(contexto);

            return contexto.Resultado == MessageBoxResult.OK;
        }

        /// <summary>
        /// On OK the time comes from ObterTempo. Otherwise the original tempo is returned
        /// unchanged, so tempo 90 with a cancel gives 90.
        /// </summary>
        public static decimal MostrarDialogoHoraMinutoSegundo(string mensagem, string titulo, string tituloCampo, decimal tempo)
        {
            var contexto = new HoraMinutoSegundoDataContext(mensagem, titulo, tituloCampo, tempo);

            Mostrar(contexto);

            return contexto.Resultado == MessageBoxResult.OK ? contexto.ObterTempo() : tempo;
        }

        #endregion Métodos Públicos
    }
}
