/*
 * Runs one terminal's input loop, with subclasses supplying the keypad, display and serial I/O.
 * Start draws the current step's prompt and calls CapturarTecla every 100 ms. Each call gathers
 * typed or scanned text in Dados. On Enter, the current step in Configuracao.Passos validates the
 * entry. The entry then opens the order at a number step, sets the waiter at a waiter step, or
 * adds an item at a product step, and the steps advance. Enter with nothing typed ends the order
 * through ProcessarPedido, which raises ConcluiuPedidoEvent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public abstract class MicroTerminal
    {
        /// <summary>
        /// Text typed or scanned for the current step; every ExibirMensagem call resets it to
        /// empty.
        /// </summary>
        protected string Dados;
        /// <summary>
        /// Polling subscription created by Start and disposed by Stop.
        /// </summary>
        private IDisposable _subscriptions;
        public bool Parado { get; protected set; } = true;
        /// <summary>
        /// Order built across steps: created at the number step, filled at later steps, and set to
        /// null once ProcessarPedido raises the event.
        /// </summary>
        private Pedido _pedido;
        protected readonly MtConfiguracao Configuracao;
        protected abstract IDictionary<string, string> Teclas { get; }

        protected MicroTerminal(int id, MtConfiguracao configuracao)
        {
            this.Id = id;
            this.Ip = configuracao.IpTerminal;
            this.Configuracao = configuracao;
        }

        public int Id { get; protected set; }
        public string Ip { get; protected set; }
        /// <summary>
        /// A negative Id marks the terminal invalid, and MicroTerminalServerBase.AtualizarTerminais
        /// does not start it.
        /// </summary>
        public bool Valido => this.Id >= 0;

        public void Start()
        {
            this.Parado = false;
            this.ExibirMensagem(this.Configuracao.Passos.Corrente.PrimeiraLinha, "");
            this._subscriptions = Observable.Interval(TimeSpan.FromMilliseconds(100)).Subscribe(_ => this.CapturarTecla());
        }

        /// <summary>
        /// Called on each polling tick; the serial reader is read only when the keypad returned
        /// blank text.
        /// </summary>
        protected void CapturarTecla()
        {
            var log = new GerarLog();

            // Message steps disable iteration, so keys and scans are not read while a message is
            // on screen.
            if (!this.Configuracao.Passos.Corrente.PermiteIteracao)
                return;

            var dadosLeitorSerial = string.Empty;
            var dadosTeclado = this.ObterDadosTeclado();
            if (string.IsNullOrWhiteSpace(dadosTeclado))
            {
                dadosLeitorSerial = this.ObterDadosLeitorSerial();                
            }

            if (dadosTeclado != string.Empty || dadosLeitorSerial != string.Empty)
            {
                if (!string.IsNullOrWhiteSpace(dadosLeitorSerial))
                {
                    this.Dados = dadosLeitorSerial;
                }

                // Scanned text is already in Dados, so a scan acts as an immediate Enter with the
                // scanned code.
                var tecla = dadosLeitorSerial != string.Empty ? "Enter" : dadosTeclado;
                // Digits, '*' and ',' build the entry; for example "3*123" later yields quantity
                // text "3" and code "123".
                if (tecla.In("00", "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "*", ","))
                {
                    // With a stored second line of 20 or more characters, Dados becomes its first
                    // 19 characters plus the new key, giving 20 characters.
                    if (Configuracao.Passos.Corrente.SegundaLinha.Length >= 20)
                    {
                        this.Dados = this.Configuracao.Passos.Corrente.SegundaLinha.Substring(0, 19) + tecla;
                    }
                    else
                    {
                        this.Dados += tecla;
                    }
                    this.EscreverCaractereDisplay(tecla[0]);
                }
                else if (tecla == "Enter")
                {
                    // Order matters: SetarSegundaLinha validates and may throw, and IniciarPedido
                    // reads the value it stored. The waiter and product calls need the order to
                    // exist, and VerificarProdutoAutomatico inspects the step reached after
                    // Proximo.
                    if (this.Dados != "")
                    {
                        try
                        {
                            this.Configuracao.Passos.Corrente.SetarSegundaLinha(this.TratarInformacao());
                            this.IniciarPedido();
                            this.InformarGarcom();
                            // The quantity is computed from Dados as an argument before
                            // VerificarProduto runs, because its ExibirMensagem call clears Dados.
                            this.VerificarProduto(this.TratarQuantidade());
                            this.Configuracao.Passos.Proximo();                            
                            this.VerificarProdutoAutomatico();
                        }
                        catch (MicroTerminalException ex)
                        {
                            log.GravarLog($"CapturarTecla: {ex.GetLastException()}");
                            // Switches to a message step before displaying, so ExibirMensagem
                            // waits while that message step is current.
                            this.Configuracao.Passos.PosicionarPassoMensagem(3000);
                            this.ExibirMensagem(ex.PrimeiraLinha, ex.SegundaLinha);
                        }
                    }
                    else
                    {
                        // Enter on an empty entry tries to finish the order; ProcessarPedido
                        // ignores it unless on a product step with items.
                        this.ProcessarPedido();
                    }
                    // Redraws whichever step is current with a blank second line, which also
                    // clears Dados.
                    this.ExibirMensagem(this.Configuracao.Passos.Corrente.PrimeiraLinha, "");
                }
                else if (tecla == "Esc")
                {
                    this.Configuracao.Passos.Anterior();
                    this.ExibirMensagem(this.Configuracao.Passos.Corrente.PrimeiraLinha, "");
                }
                else if (tecla == "Backspace")
                {
                    if (this.Dados.Length > 0)
                    {
                        this.Dados = this.Dados.Substring(0, this.Dados.Length - 1);
                    }
                    this.ApagarCaractere();
                }
            }
        }

        public void Stop()
        {
            this._subscriptions?.Dispose();
            this._subscriptions = null;
        }

        /// <summary>
        /// Only a number step starts an order, built from the validated number converted with
        /// ToLong.
        /// </summary>
        protected void IniciarPedido()
        {
            if (this.Configuracao.Passos.Corrente is MtPassoNumero)
                this._pedido = Pedido.Criar(this.Configuracao.Passos.Corrente.SegundaLinha.ToLong());
        }

        /// <summary>
        /// Attaches the waiter chosen at a MtPassoGarcom step to the order started at the number
        /// step.
        /// </summary>
        protected void InformarGarcom()
        {
            (this.Configuracao.Passos.Corrente as MtPassoGarcom)
                .ToDo(passo => this._pedido.ComVendedorGarcom(passo.VendedorGarcom));
        }

        /// <summary>
        /// After Proximo, an automatic product step adds its preset product with quantity 1. It
        /// then finishes the order or returns to the main step; any exception is logged and not
        /// rethrown.
        /// </summary>
        protected void VerificarProdutoAutomatico()
        {
            var log = new GerarLog();

            try
            {
                var mtPassoProdutoAutomatico = this.Configuracao.Passos.Corrente as MtPassoProdutoAutomatico;
                if (mtPassoProdutoAutomatico == null)
                    return;
                this.VerificarProduto();
                if (mtPassoProdutoAutomatico.FinalizarLancamento)
                    this.ProcessarPedido();
                else
                    this.Configuracao.Passos.PosicionarPassoPrincipal();
            }
            catch (Exception ex)
            {
                log.GravarLog($"VerificarProdutoAutomatico: {ex.GetLastException()}");
            }
        }

        /// <summary>
        /// Needs a product step and an order with at least one item. It then raises the event,
        /// shows CONCLUIDO under a 1000 ms message step, restarts the steps and drops the order.
        /// </summary>
        protected void ProcessarPedido()
        {
            if (!(this.Configuracao.Passos.Corrente is MtPassoProduto))
                return;

            if (this._pedido == null || !this._pedido.Itens.Any())
                return;

            this.OnConcluiuPedidoEvent(this._pedido);
            this.Configuracao.Passos.PosicionarPassoMensagem(1000);
            this.ExibirMensagem("*****CONCLUIDO******", string.Empty);
            this.Configuracao.Passos.ReiniciarPassos();
            this._pedido = null;
        }

        /// <summary>
        /// Quantity defaults to 1 or comes from the "n*code" prefix. A weighable product that is
        /// not sold by unit and typed without '*' takes its quantity from the scale instead.
        /// </summary>
        protected void VerificarProduto(decimal quantidade = 1)
        {
            var log = new GerarLog();

            try
            {
                var mtPassoProduto = this.Configuracao.Passos.Corrente as MtPassoProduto;
                if (mtPassoProduto == null)
                    return;

                if (mtPassoProduto.Produto.Pesavel && !mtPassoProduto.Produto.IsUnidade && !this.Dados.Contains("*"))
                {
                    this.ExibirMensagem("AGUARDANDO BALANCA", string.Empty);
                    quantidade = this.CapturarPeso(mtPassoProduto.Produto.Tara);
                }

                var produtoQuantidade = new ProdutoMicroTerminalQuantidade(mtPassoProduto.Produto, quantidade);
                this._pedido.AdicionarItem(produtoQuantidade);
                this.Configuracao.Passos.PosicionarPassoMensagem(1000);
                // The quantity is shown with three decimals, for example 1.5 as "QTD:1.500", using
                // the current culture's separators.
                this.ExibirMensagem(produtoQuantidade.Produto.Descricao, $"QTD:{quantidade:n3}");
            }
            catch (Exception ex)
            {
                log.GravarLog($"VerificarProduto: {ex.GetLastException()}");
                // Rethrown so CapturarTecla can show a MicroTerminalException's message lines.
                throw;
            }
        }

        /// <summary>
        /// Repeatedly sends Enq and reads the serial port until a positive reading arrives or the
        /// timeout passes. TimeOut is in seconds, so 5 gives 5000 ms, counted from the first read.
        /// </summary>
        private decimal CapturarPeso(decimal tara)
        {
            if (this.Configuracao.Balanca == null)
                throw new MicroTerminalBalancaNaoConfiguradaException();

            var timeOut = this.Configuracao.Balanca.TimeOut * 1000;
            var stopWatch = new Stopwatch();
            try
            {
                decimal peso;
                do
                {
                    this.EnviarDadosSerialBalanca(this.Configuracao.Balanca.Enq);
                    var dado = this.ObterDadosSerial();
                    if (!stopWatch.IsRunning)
                        stopWatch.Start();
                    if (!string.IsNullOrWhiteSpace(dado))
                    {
                        new GerarLog().GravarLog($"Retorno do peso: {dado}");
                        peso = this.Configuracao.Balanca.ProcessarPeso(dado);
                        if (peso > decimal.Zero)
                        {
                            // Net weight subtracts a positive tare: a reading of 1.250 with tare
                            // 0.250 gives 1.000. A reading of 0.200 with the same tare gives
                            // -0.050 and is rejected.
                            peso = tara > decimal.Zero ? peso - tara : peso;
                            if (peso <= decimal.Zero)
                                throw new MicroTerminalPesoInvalidoException();
                            return peso;
                        }
                    }
                } while (stopWatch.ElapsedMilliseconds <= timeOut);
                throw new MicroTerminalPesoException();
            }
            catch (MicroTerminalPesoException)
            {
                throw;
            }
            catch (Exception ex)
            {
                new GerarLog().GravarLog($"CapturarPeso: {ex.GetLastException()}");
                throw new MicroTerminalPesoInvalidoException();
            }
            finally
            {
                stopWatch.Stop();
            }
        }

        /// <summary>
        /// The port value "Nenhuma" disables the reader. Otherwise the text before the first
        /// carriage return is returned, so "7891234\r\n" gives "7891234" and "\r123" gives empty.
        /// </summary>
        private string ObterDadosLeitorSerial()
        {
            if (this.Configuracao.PortaLeitor == "Nenhuma")
                return string.Empty;

            var buffer = this.ObterDadosSerial();

            if (!string.IsNullOrWhiteSpace(buffer))
            {
                var caracter = buffer.Split('\r')[0];
                if (!string.IsNullOrEmpty(caracter))
                    return caracter;
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes line one, then line two only when it is not blank. It then blocks, checking every
        /// 20 ms, for as long as the current step is a MtPassoMensagem.
        /// </summary>
        private void ExibirMensagem(string primeiraLinha, string segundaLinha = "")
        {
            this.Dados = string.Empty;
            this.LimparDisplay();
            this.PosicionarCursorDisplay(linha: 1);
            this.EscreverDisplay(primeiraLinha);
            this.PosicionarCursorDisplay(linha:  2);
            if (!string.IsNullOrWhiteSpace(segundaLinha))
            {
                this.EscreverDisplay(segundaLinha);
            }
            while (this.Configuracao.Passos.Corrente is MtPassoMensagem)
            {
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Returns the code part of "quantity*code": "3*123" gives "123", and text without '*' is
        /// returned whole.
        /// </summary>
        private string TratarInformacao()
        {
            if (this.Dados.Contains("*"))
            {
                return this.Dados.Split('*')[1];
            }
            return this.Dados;
        }

        /// <summary>
        /// Without '*' the quantity is 1; with it, the text before the first '*' is converted by
        /// ToDecimal(3, 0).
        /// </summary>
        private decimal TratarQuantidade()
        {
            if (this.Dados.Contains("*"))
            {
                return this.Dados.Split('*')[0].ToDecimal(3, 0);
            }
            return 1;
        }

        public event EventHandler<Pedido> ConcluiuPedidoEvent;

        protected virtual void OnConcluiuPedidoEvent(Pedido e)
        {
            this.ConcluiuPedidoEvent?.Invoke(this, e);
        }

        /// <summary>
        /// Hardware hooks each subclass implements; ObterDadosSerial serves both the scanner and
        /// the scale reads.
        /// </summary>
        protected abstract string ObterDadosTeclado();

        protected abstract void EscreverCaractereDisplay(char caractere);

        protected abstract void EscreverDisplay(string informacao);

        protected abstract void ApagarCaractere();

        protected abstract void LimparDisplay();

        protected abstract void PosicionarCursorDisplay(int linha, int coluna = 0);

        protected abstract void EnviarDadosSerialBalanca(byte[] bytes);

        protected abstract string ObterDadosSerial();

    }
}
