namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
    using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.File;
    using MelriRa.Infrastructure.Crosscutting.Logging;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;

    public partial class EcfFactory<T> : IEcfFactory where T : IEcfMarcaFactory, new()
    {
        #region Métodos

        /// <summary>
        /// Repassa as alterações de estado do ecf para os eventos correspondentes.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void EstadoEcfAlteradorPropriedade(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any property change on the device state re-raises all six state events with their
            // current values, whatever e.PropertyName says. Subscribers may therefore get repeated
            // events with an unchanged value and should treat them as idempotent.
            this.OnLigadoEvent(new BooleanEventArgs(this.hZvaWNskMl.Ligado));

            this.OnTampaAbertaEvent(new BooleanEventArgs(this.hZvaWNskMl.TampaAberta));

            this.OnFimPapelEvent(new BooleanEventArgs(this.hZvaWNskMl.FimPapel));

            this.OnPoucoPapelEvent(new BooleanEventArgs(this.hZvaWNskMl.PoucoPapel));

            this.OnReducaoZPendenteEvent(new BooleanEventArgs(this.hZvaWNskMl.ReducaoZPendente));

            this.OnAguardandoRetiradaDoPapelEvent(new BooleanEventArgs(this.hZvaWNskMl.AguardandoRetiradaDoPapel));
        }

        #region Configurações
        /// <summary>
        /// Aplica valores default as propriedades das classe
        /// </summary>
        private void Constructor()
        {
            // Sets the global XML file factory before creating the instance for this object, so
            // any other code calling XmlFileFactory.Create afterwards also gets the auxiliary file
            // factory.
            XmlFileFactory.SetCurrent(new XmlAuxiliarFileFactory());
            this.file = XmlFileFactory.Create();
            #region Configurar

            // Subscribing here means every later change to the device state is forwarded as events
            // from this factory for as long as the device object lives.
            this.hZvaWNskMl.PropertyChanged += this.EstadoEcfAlteradorPropriedade;

            // Adds a backslash even though BaseDirectory usually ends with one already, so the
            // path may contain a double separator.
            this.CaminhoArquivos = AppDomain.CurrentDomain.BaseDirectory + @"\";

            // Unit price and quantity both default to 3 decimal places. For example, a quantity of
            // 1.2345 fits only as 1.234 or 1.235.
            this.CasasDecimaisPrecoUnitario = 3;
            this.CasasDecimaisQuantidade = 3;

            this.Consumidor = null;
            this.ConsumidorIdentificado = false;

            // These placeholder texts stay in place until the caller sets the real key,
            // application id and hash. Configurar sends Md5 and IdAplicativo to the device.
            this.ChavePrivada = "Indefinida";
            this.IdAplicativo = "Indefinido";
            this.Md5 = "Indefinido";

            this.SalvarDadosReducaoZ = false;

            this.PodeEscreverNumeroFabricacaoArquivoAuxiliar = true;
            this.PodeEscreverGrandeTotalArquivoAuxiliar = true;

            #endregion
        }
        /// <summary>
        /// Configura as quebras de linha.
        /// </summary>
        public void ConfigurarQuebraDeLinhas()
        {
            try
            {
                this.hZvaWNskMl.ConfigurarQuebraDeLinhas();
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }
        }

        /// <summary>
        /// Método que configura a porta do ecf .
        /// </summary>
        /// <param name="porta">
        /// É a porta COM em que o ecf está conectado.
        /// </param>
        public void ConfigurarPortaEcf(string porta)
        {
            try
            {
                this.hZvaWNskMl.ConfigurarPortaEcf(porta);
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }
        }
        #endregion Configurações

        #region Carregar Dados

        /// <summary>
        /// Método carrega posições tributárias (alíquotas) disponíveis na memória da impressora fiscal.
        /// </summary>
        public void CarregarAliquotas()
        {
            try
            {
                this.hZvaWNskMl.CarregarAliquotas();
            }
            catch (Exception e)
            {
                // Loading methods that log and rethrow treat a failure as fatal for the caller.
                // Logging and the error event come first so the failure is recorded even if the
                // caller swallows the exception.
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método carrega os dados do software basico do ecf.
        /// </summary>
        public void CarregarDadosSoftwareBasico()
        {
            try
            {
                this.hZvaWNskMl.CarregarDadosSoftwareBasico();
            }
            catch (Exception e)
            {
                // A failure here is only logged. No error event is raised and nothing is rethrown,
                // so the caller cannot tell that the basic software data was not loaded.
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
            }
        }

        /// <summary>
        /// Método carrega espécies de pagamento disponíveis na memória da impressora fiscal.
        /// </summary>
        public void CarregarEspeciesPagamento()
        {
            try
            {
                this.hZvaWNskMl.CarregarEspeciesPagamento();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método que carrega a marca do emulador de ecf.
        /// </summary>
        public void CarregarMarca()
        {
            try
            {
                this.hZvaWNskMl.CarregarMarca();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método que carrega o modelo do emulador de ecf.
        /// </summary>
        public void CarregarModelo()
        {
            try
            {
                this.hZvaWNskMl.CarregarModelo();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método que carrega o numero do ecf.
        /// </summary>
        public void CarregarNumeroEcf()
        {
            try
            {
                this.hZvaWNskMl.CarregarNumeroEcf();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método que carrega o numero de fabricação do ecf.
        /// </summary>
        public void CarregarNumeroFabricacao()
        {
            try
            {
                this.hZvaWNskMl.CarregarNumeroFabricacao();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método que carrega o numero do usuario do ecf.
        /// </summary>
        public void CarregarNumeroUsuario()
        {
            try
            {
                this.hZvaWNskMl.CarregarNumeroUsuario();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método carrega indica se está disponível a permissão de desconto no ISS na memória da impressora fiscal.
        /// </summary>
        public void CarregarPermissaoDescontoIss()
        {
            try
            {
                this.hZvaWNskMl.CarregarPermissaoDescontoIss();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método carrega relatorios gerenciais disponíveis na memória da impressora fiscal.
        /// </summary>
        public void CarregarRelatoriosGerenciais()
        {
            try
            {
                this.hZvaWNskMl.CarregarRelatoriosGerenciais();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método que carrega o tipo do ecf adotado.
        /// </summary>
        public void CarregarTipo()
        {
            try
            {
                this.hZvaWNskMl.CarregarTipo();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método carrega tipos de documentos não-fiscais para emissão.
        /// </summary>
        public void CarregarTotalizadoresNaoFiscais()
        {
            try
            {
                this.hZvaWNskMl.CarregarTotalizadoresNaoFiscais();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }

        /// <summary>
        /// Método para carregar os dados da ultima redução z.
        /// </summary>
        public void CarregarDadosUltimaReducaoZ()
        {
            try
            {
                this.hZvaWNskMl.CarregarDadosUltimaReducaoZ();

                // Raised only after the load succeeds, with the Z reduction data the device holds
                // at that moment.
                this.OnDepoisCarregarDadosReducaoZEvent(new EcfDepoisCarregarDadosReducaoZEventArgs(this.hZvaWNskMl.DadosReducaoZ));
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
                throw;
            }
        }
        #endregion Carregar Dados

        #region Controle de comunicação
        /// <summary>
        /// Configura o caminho dos arquivos, as quebras de linha, o md5 e o id do aplicativo.
        /// </summary>
        public void Configurar()
        {
            try
            {
                // The file path is sent first. If any step throws, the later steps do not run and
                // no exception reaches the caller, so the device can be left partly configured
                // with only the error event to show it.
                this.hZvaWNskMl.ConfigurarCaminhoArquivos();
                this.hZvaWNskMl.ConfigurarQuebraDeLinhas();
                this.hZvaWNskMl.ConfigurarMd5();
                this.hZvaWNskMl.ConfigurarIdAplicativo();
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
            }
        }

        /// <summary>
        /// Abre a comunicação com o Ecf. 
        /// </summary>
        public void IniciarComunicacao()
        {
            try
            {
                // If the device call throws, the "before" event has already fired but the "after"
                // event never does. Listeners must not assume the two come in pairs.
                this.OnAntesInicializacaoEvent(new EventArgs());

                this.hZvaWNskMl.IniciarComunicacao();

                this.OnDepoisInicializacaoEvent(new EventArgs());
            }
            catch (Exception e)
            {
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, e);
                this.OnErroEvent(new EcfErroEventArgs(e.Message));
            }
        }

        /// <summary>
        /// Atualiza e retorna os dados das reduções z.
        /// </summary>
        public IEnumerable<IEcfDadosReducaoZ> AtualizarDadosReducaoZ()
        {
            // No exception handling here: device errors reach the caller directly, and no log
            // entry or error event is produced.
            return this.hZvaWNskMl.AtualizarDadosReducaoZ();
        }

        /// <summary>
        /// Fecha a comunicação com a impressora fiscal
        /// </summary>
        public void TerminarComunicacao()
        {
            // Not wrapped in try/catch, so a failure while closing skips the "after" event and
            // reaches the caller.
            this.OnAntesFinalizacaoEvent(new EventArgs());
            this.hZvaWNskMl.TerminarComunicacao();
            this.OnDepoisFinalizacaoEvent(new EventArgs());
        }
        #endregion Controle de comunicação

        #region Outros comandos

        /// <summary>
        /// Método para obter o estado ligado do ECF
        /// </summary>
        public bool VerificarEcfLigado()
        {
            try
            {
                // On failure the method still returns the last cached Ligado value. A false result
                // can mean either "off" or "never read".
                this.hZvaWNskMl.VerificarEcfLigado();
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.Ligado;
        }

        /// <summary>
        /// Método para verificar se a tampa está aberta
        /// </summary>
        public bool VerificarTampaAberta()
        {
            try
            {
                this.hZvaWNskMl.VerificarTampaAberta();
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.TampaAberta;
        }

        /// <summary>
        /// Método para verificar se a quantidade de papel está pouca
        /// </summary>
        public bool VerificarPoucoPapel()
        {
            try
            {
                this.hZvaWNskMl.VerificarPoucoPapel();
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.PoucoPapel;
        }

        /// <summary>
        /// Método para verificar se a impressora está com o fim do papel
        /// </summary>
        public bool VerificarFimPapel()
        {
            try
            {
                this.hZvaWNskMl.VerificarFimPapel();
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.FimPapel;
        }

        /// <summary>
        /// Método que verifica se a redução z está pendente.
        /// </summary>
        public bool VerificarReducaoZPendente()
        {
            try
            {
                this.hZvaWNskMl.VerificarReducaoZPendente();

                // Raised explicitly even though the property change handler may already have
                // raised the same event, so listeners can get it twice per check.
                this.OnReducaoZPendenteEvent(new BooleanEventArgs(this.hZvaWNskMl.ReducaoZPendente));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.ReducaoZPendente;
        }

        /// <summary>
        /// Método que verifica se a redução z foi emitida hoje.
        /// </summary>
        public bool VerificarReducaoZEmitidaHoje()
        {
            try
            {
                this.hZvaWNskMl.VerificarReducaoZEmitidaHoje();

                this.OnReducaoZEmitidaHojeEvent(new BooleanEventArgs(this.hZvaWNskMl.ReducaoZEmitidaHoje));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.ReducaoZEmitidaHoje;
        }

        /// <summary>
        /// Método que verifica se a jornada fiscal está aberta.
        /// </summary>
        public bool VerificarJornadaFiscalAberta()
        {
            try
            {
                this.hZvaWNskMl.VerificarJornadaFiscalAberta();

                this.OnJornadaFiscalAbertaEvent(new BooleanEventArgs(this.hZvaWNskMl.JornadaFiscalAberta));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.JornadaFiscalAberta;
        }

        /// <summary>
        /// Método que verifica o tipo do documento aberta.
        /// </summary>
        public Types.EcfTipo.Documento VerificarDocumentoAberto()
        {
            try
            {
                this.hZvaWNskMl.VerificarDocumentoAberto();

                this.OnDocumentoAbertoEvent(new EcfDocumentoAbertoEventArgs(this.hZvaWNskMl.DocumentoAberto));
            }
            catch (Exception exception)
            {
                // Swaps the global logger factory on each failure, so every later call to
                // LoggerFactory.CreateLog in the process uses the trace source logger.
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(MethodBase.GetCurrentMethod().Name, exception);
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.DocumentoAberto;
        }

        /// <summary>
        /// Método que verifica estado do documento aberto.
        /// </summary>
        public Types.EcfTipo.EstadoDocumento VerificarEstadoDocumentoAberto()
        {
            try
            {
                this.hZvaWNskMl.VerificarEstadoDocumentoAberto();

                this.OnEstadoDocumentoAbertoEvent(new EcfEstadoDocumentoAbertoEventArgs(this.hZvaWNskMl.EstadoDocumentoAberto));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.EstadoDocumentoAberto;
        }

        /// <summary>
        /// Método para verificar se a gaveta de dinheiro está aberta
        /// </summary>
        public void VerificarEstadoGaveta()
        {
            try
            {
                this.hZvaWNskMl.VerificarEstadoGaveta();

                // This method returns nothing. The drawer state reaches callers only through this
                // event, and on failure only the error event is raised.
                this.OnGavetaAbertaEvent(new BooleanEventArgs(this.hZvaWNskMl.GavetaAberta));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }
        }

        /// <summary>
        /// Método para verificar se a impressora está aguardando a retirada de papel
        /// </summary>
        public void VerificarRetiradaDoPapel()
        {
            try
            {
                this.hZvaWNskMl.VerificarRetiradaDoPapel();

                this.OnAguardandoRetiradaDoPapelEvent(new BooleanEventArgs(this.hZvaWNskMl.AguardandoRetiradaDoPapel));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }
        }

        /// <summary>
        /// Método que verifica a data e hora do ecf.
        /// </summary>
        public DateTime VerificarDataHora()
        {
            try
            {
                this.hZvaWNskMl.VerificarDataHora();

                // The event fires only after a successful read. On failure the returned DataHora
                // is whatever value the device object held before.
                this.OnDataHoraEvent(new DataHoraEventArgs(this.hZvaWNskMl.DataHora));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
            }

            return this.hZvaWNskMl.DataHora;
        }
        #endregion Outros comandos

        #region Abertura e redução
        /// <summary>
        /// Avisa o início da leitura X e passa a repassar a leitura X emitida na abertura da jornada fiscal.
        /// </summary>
        private void AdicionarPadraoLeituraXAposAbrirJornadaFiscal()
        {
            // Announces the X reading before any is printed. The matching "after" event comes only
            // through the forwarded device event, so it fires only if the device really printed
            // one.
            this.OnAntesEmitirLeituraXEvent(new EventArgs());

            this.hZvaWNskMl.EmitiuLeituraXAberturaJornadaFiscalEvent += this.LeituraXEmitidaAposAbrirJornadaFiscal;
        }

        private void LeituraXEmitidaAposAbrirJornadaFiscal(object sender, EcfDepoisEmitirLeituraXEventArgs e)
        {
            this.OnDepoisEmitirLeituraXEvent(e);
        }

        private void RemoverPadraoLeituraXAposAbrirJornadaFiscal()
        {
            this.hZvaWNskMl.EmitiuLeituraXAberturaJornadaFiscalEvent -= this.LeituraXEmitidaAposAbrirJornadaFiscal;
        }

        /// <summary>
        /// Método que abre a jornada fiscal.
        /// </summary>
        /// <param name="valorFundoDeCaixa">
        /// O valor fundo de caixa.
        /// </param>
        public void AbrirJornadaFiscal(decimal valorFundoDeCaixa)
        {
            try
            {
                this.OnAntesAbrirJornadaFiscalEvent(new EventArgs());

                // The handler has to be attached before the device call, because the X reading
                // printed while the fiscal day opens is reported through the device event during
                // that call. If the call throws, the removal below is skipped and the handler
                // stays attached, so a later opening attaches it a second time and each X reading
                // is forwarded twice.
                this.AdicionarPadraoLeituraXAposAbrirJornadaFiscal();

                this.hZvaWNskMl.AbrirJornadaFiscal(valorFundoDeCaixa);

                // Writes the grand total to the auxiliary file right after opening. It runs before
                // the date and time are re-read, so a failure here aborts the opening after the
                // device call has already succeeded.
                this.EscreverGrandeTotalArquivoAuxiliar();

                // Runs after the device call so the date and time passed to the closing event
                // below are re-read from the ecf. If this query fails it raises an error event and
                // returns the old value without throwing, so the opening still completes.
                this.VerificarDataHora();

                this.RemoverPadraoLeituraXAposAbrirJornadaFiscal();

                // The literal 0 fills one counter slot of the event arguments. It is never read
                // from the device.
                this.OnDepoisAbrirJornadaFiscalEvent(
                    new EcfDepoisAbrirJornadaFiscalEventArgs(
                        valorFundoDeCaixa, 
                        this.hZvaWNskMl.NumeroFabricacao, 
                        this.hZvaWNskMl.Coo, 
                        this.hZvaWNskMl.DataHora, 
                        this.hZvaWNskMl.Gnf, 
                        0, 
                        this.hZvaWNskMl.Grg, 
                        this.hZvaWNskMl.LetraMf, 
                        this.hZvaWNskMl.NumeroUsuario, 
                        this.hZvaWNskMl.Modelo));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
                // Rethrown after the error event, unlike the query methods, so a failed opening
                // always stops the caller's flow. Nothing is logged here.
                throw;
            }
        }

        /// <summary>
        /// Método que abre a jornada fiscal após a redução z.
        /// </summary>
        public void AbrirJornadaFiscalAposReducaoZ()
        {
            try
            {
                this.OnAntesAbrirJornadaFiscalAposReducaoZEvent(new EventArgs());

                this.AdicionarPadraoLeituraXAposAbrirJornadaFiscal();

                // In this path the date and time are read before the device call, unlike
                // AbrirJornadaFiscal, so the DataHora in the closing event is the value from
                // before the opening.
                this.VerificarDataHora();

                this.hZvaWNskMl.AbrirJornadaFiscalAposReducaoZ();

                this.RemoverPadraoLeituraXAposAbrirJornadaFiscal();

                this.OnDepoisAbrirJornadaFiscalAposReducaoZEvent(new EcfDepoisAbrirJornadaFiscalAposReducaoZEventArgs(
                    this.hZvaWNskMl.NumeroFabricacao,
                    this.hZvaWNskMl.Coo,
                    this.hZvaWNskMl.DataHora,
                    this.hZvaWNskMl.Gnf,
                    0,
                    this.hZvaWNskMl.Grg,
                    this.hZvaWNskMl.LetraMf, 
                    this.hZvaWNskMl.NumeroUsuario, 
                    this.hZvaWNskMl.Modelo));
            }
            catch (Exception exception)
            {
                this.OnErroEvent(new EcfErroEventArgs(exception.Message));
                throw;
            }
        }
        #endregion Abertura e Fechamento
        #endregion Métodos

    }
}
