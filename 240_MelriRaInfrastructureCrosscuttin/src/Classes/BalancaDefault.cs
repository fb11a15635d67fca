/*
 * Implements the shared serial-port scale reader that every brand reader derives from.
 * IniciarComunicacao opens the port and subscribes a reactive pipeline that turns each
 * DataReceived burst into an ASCII string and raises DepoisLerPesoEvent. LerPeso then keeps
 * sending ENQ until a handler stores a positive weight in UltimoPeso or the timeout passes.
 * OnDepoisLerPeso and ProcessarPeso are the virtual points where brands parse the reply, and the
 * framing bytes can also be overridden. Calls must go IniciarComunicacao, then LerPeso any number
 * of times, then TerminarComunicacao.
 */
using System;
using System.Diagnostics;
using System.IO.Ports;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Text;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Balanca.Events;
using MelriRa.Infrastructure.Crosscutting.Balanca.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.Serial;

namespace MelriRa.Infrastructure.Crosscutting.Balanca.Classes
{
    /// <summary>
    /// Signature of DepoisLerPesoEvent; sender is the SerialPort that delivered the bytes.
    /// </summary>
    public delegate void BalancaPesoEventHandler(object sender, BalancaPesoEventArgs eventArgs);

    public abstract class BalancaDefault : IBalanca
    {
        #region Variables
        
        /// <summary>
        /// Copied from the public properties when IniciarComunicacao runs; later property changes
        /// take effect only on the next call.
        /// </summary>
        private SerialSettings _configuracoesSerial;
        /// <summary>
        /// Null until IniciarComunicacao runs, and LerPeso uses it without a check, so that call
        /// must come first.
        /// </summary>
        private SerialPort _portaSerial;
        /// <summary>
        /// Holds the DataReceived subscription; TerminarComunicacao disposes it.
        /// </summary>
        private CompositeDisposable _subscriptions;
        
        #endregion

        /// <summary>
        /// Raised from the pipeline's scheduler thread with the raw text of each read; LerPeso
        /// attaches OnDepoisLerPeso here.
        /// </summary>
        public event BalancaPesoEventHandler DepoisLerPesoEvent;

        #region Protected Default Properties
        
        /// <summary>
        /// Shared between the reading pipeline and LerPeso's polling loop: -1 means no weight yet,
        /// and only positive parsed values replace it.
        /// </summary>
        protected decimal UltimoPeso { get; set; }
       
        #endregion

        #region Default Properties
        
        /// <summary>
        /// Last raw reply text handed to a parser, control bytes included.
        /// </summary>
        public string PesoLido { get; set; }
        
        public string Porta { get; set; }
        
        public int BaudRate { get; set; }
        
        public int DataBits { get; set; }

        public Parity Parity { get; set; }
        
        public StopBits StopBits { get; set; }
        
        /// <summary>
        /// In seconds; LerPeso multiplies it by 1000.
        /// </summary>
        public int TimeOut { get; set; }
        
        /// <summary>
        /// Passed to FormatarParaDecimal when converting a reply.
        /// </summary>
        public int CasasDecimais { get; set; }
        #endregion

        #region Constructors

        /// <summary>
        /// Defaults to 5 seconds and three decimal places; the serial settings keep their type
        /// defaults until a caller sets them.
        /// </summary>
        protected BalancaDefault()
        {
            TimeOut = 5;
            CasasDecimais = 3;
        }

        #endregion

        /// <summary>
        /// Abre a porta serial e escuta o evento DataReceived
        /// </summary>
        public void IniciarComunicacao(bool isAutoAtendimento=false)
        {
            // Closes a port left open by an earlier call before the fields are replaced.
            FecharPorta();

            _configuracoesSerial = new SerialSettings
            {
                PortName = Porta,
                BaudRate = BaudRate,
                Parity = Parity,
                DataBits = DataBits,
                StopBits = StopBits,
            };

            _portaSerial = new SerialPort(
                _configuracoesSerial.PortName,
                _configuracoesSerial.BaudRate,
                _configuracoesSerial.Parity,
                _configuracoesSerial.DataBits,
                _configuracoesSerial.StopBits);

            _subscriptions = new CompositeDisposable();
            
            // Only character events pass. The 100 ms delay lets more of the reply arrive before
            // reading, and ObserveOn moves the read and the event onto the default scheduler.
            _subscriptions.Add(
                Observable
                    .FromEventPattern<SerialDataReceivedEventArgs>(_portaSerial, "DataReceived")
                    .Where(d => d.EventArgs.EventType == SerialData.Chars)
                    .Delay(TimeSpan.FromMilliseconds(100))
                    .ObserveOn(Scheduler.Default)
                    .Select(d => (SerialPort)d.Sender)
                    .Do(serialPort =>
                    {
                        try
                        {
                            // Self-service mode adds one more second before reading, on top of the
                            // 100 ms delay.
                            if (isAutoAtendimento)
                            {
                                Thread.Sleep(1000);
                            }
                            
                            // Reads exactly the bytes buffered at this moment; a zero-length read
                            // ends this pass without raising the event.
                            var bytesRecebidos = serialPort.BytesToRead;
                            var buffer = new byte[bytesRecebidos];
                    
                            if(serialPort.Read(buffer, 0, bytesRecebidos) == 0)
                                return;

                            // ASCII decoding keeps STX, ETX and CR as single characters, so
                            // parsers can search for them.
                            var texto = Encoding.ASCII.GetString(buffer);
                    
                            if (texto == string.Empty)
                                return;

                            // Handlers run on this pipeline thread, so OnDepoisLerPeso updates
                            // UltimoPeso while LerPeso is sleeping.
                            DepoisLerPesoEvent?.Invoke(serialPort, new BalancaPesoEventArgs(texto));
                        }
                        catch (Exception)
                        {
                            // Any read or handler error resets UltimoPeso to -1, so LerPeso keeps
                            // polling. The exception is swallowed, so the subscription stays
                            // alive.
                            UltimoPeso = -1;
                        }
                    })
                    .Subscribe()
            );
            
            // The port is opened only after the subscription exists.
            _portaSerial.Open();
        }

        /// <summary>
        /// Fecha a porta serial caso a mesma já esteja em uso
        /// </summary>
        private void FecharPorta()
        {
            // A port that is null or already closed is left as it is.
            if (_portaSerial == null || !_portaSerial.IsOpen)
                return;

            _portaSerial.Close();
            _portaSerial.Dispose();
        }
        
        /// <summary>
        /// Solicita leitura do peso a balança
        /// </summary>
        public decimal LerPeso()
        {
            // Reset so that a weight from an earlier read cannot end this loop at once.
            UltimoPeso = -1;
            
            // Example: the default TimeOut of 5 gives 5000 ms.
            var timeOutEmMilisegundos = TimeOut * 1000;

            // Removing before adding keeps exactly one OnDepoisLerPeso handler, however many times
            // LerPeso is called.
            DepoisLerPesoEvent -= OnDepoisLerPeso;
            DepoisLerPesoEvent += OnDepoisLerPeso;

            var cron = new Stopwatch();
            cron.Start();

            // Each pass clears both buffers, sends ENQ and sleeps 500 ms; with 5000 ms the loop
            // gives up after roughly ten requests.
            do
            {
                //Limpa os buffers
                _portaSerial.DiscardInBuffer();
                _portaSerial.DiscardOutBuffer();

                //Solicita Peso
                _portaSerial.Write(Encoding.ASCII.GetString(Enq));

                //Aguarda retorno da balança
                Thread.Sleep(500);
                
                // The timeout is checked before the loop condition, so a weight stored during the
                // last sleep is lost once time has run out.
                if (cron.ElapsedMilliseconds > timeOutEmMilisegundos)
                    throw new TimeoutException();

            } while (UltimoPeso == -1);

            cron.Stop();

            //Limpa os buffers
            _portaSerial.DiscardInBuffer();
            _portaSerial.DiscardOutBuffer();

            // Always positive here, because only positive weights change UltimoPeso from -1.
            return UltimoPeso;
        }

        /// <summary>
        /// Processa o evento DepoisLerPesoEvent
        /// </summary>
        public virtual void OnDepoisLerPeso(object sender, BalancaPesoEventArgs eventArgs)
        {
            // Parses the reply with the virtual ProcessarPeso, which stores a positive result in
            // UltimoPeso.
            ProcessarPeso(eventArgs.Peso);
        }

        /// <summary>
        /// Fecha a porta serial e remove o listener DataReceived
        /// </summary>
        public void TerminarComunicacao()
        {
            FecharPorta();

            // Unhooks the handler after the port is closed; this also works before
            // IniciarComunicacao, since FecharPorta and the Dispose call both tolerate null
            // fields.
            DepoisLerPesoEvent -= OnDepoisLerPeso;
            
            _subscriptions?.Dispose();
        }

        /// <summary>
        /// Interpreta o retorno da balança e retorna o valor do peso
        /// </summary>
        public virtual decimal ProcessarPeso(string retornoBalanca)
        {
            // A new GerarLog on each call records the raw text, the framed text and the decimal.
            var gerarLog = new GerarLog();
            
            try
            {
                var stx = Stx;
                var etx = Etx;

                // A reply containing ETX is framed by STX and ETX; otherwise CR is used as the end
                // marker.
                if(!retornoBalanca.Contains(Encoding.ASCII.GetString(Etx)))
                    etx = Cr;
                
                PesoLido = retornoBalanca;
                gerarLog.GravarLog($"Peso lido: {PesoLido}");
                // CopiarTexto receives the STX string and the chosen end marker; its result is
                // what gets checked and converted below.
                var textoCoplado = retornoBalanca.CopiarTexto(Encoding.ASCII.GetString(stx), Encoding.ASCII.GetString(etx));
                gerarLog.GravarLog($"Peso texto: {textoCoplado}");

                // Any letter makes the reading count as 0, so UltimoPeso stays -1.
                if(textoCoplado.ContemAlgumaLetra())
                {
                    gerarLog.GravarLog("Peso contem letra");
                    return 0;
                }

                var pesoLimpo = textoCoplado.LimparEspacos().FormatarParaDecimal(CasasDecimais);
                gerarLog.GravarLog($"Peso formato para decimal: {pesoLimpo}");
                
                // Zero or negative results are returned but not stored, so LerPeso keeps polling.
                if (pesoLimpo > 0)
                    UltimoPeso = pesoLimpo;

                return pesoLimpo;
            }
            catch (Exception ex)
            {
                gerarLog.GravarLog(ex.Message);
            }

            // Reached only after a logged exception; 0 leaves UltimoPeso unchanged.
            return 0;
        }

        /// <summary>
        /// ASCII control bytes of the protocol: ENQ asks for a reading, STX opens the reply and ETX
        /// or CR closes it. Each getter builds a new array, and subclasses may override them.
        /// </summary>
        public virtual byte[] Enq => new byte[] { 0x05 };
        protected virtual byte[] Stx => new byte[] { 0x02 };
        protected virtual byte[] Etx => new byte[] { 0x03 };
        protected virtual byte[] Cr => new byte[] { 0x0D };
    }
}
