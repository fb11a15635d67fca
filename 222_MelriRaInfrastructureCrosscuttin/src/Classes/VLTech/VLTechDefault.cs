/*
 * Polls a VLTech concentrator through the native VLTechDeclaracoes calls, every four seconds on a
 * new thread. Each cycle opens the port and reads every nozzle's current data, meaning its
 * totalizer, status and the count of fuelings stored in memory. It then applies pending releases
 * and blocks, sends new prices to stopped nozzles, reads that many stored fuelings and closes the
 * port when a stop was requested. The Finalizar, Finalizado and PortaAberta flags are shared by
 * TerminarComunicacao and the poll cycle. Replies are fixed-position ANSI strings cut with
 * CopiarTexto, and a Thread.Sleep follows each native call.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.Events;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Concentrador.Classes.VLTech
{
    public class VLTechDefault : ConcentradorDefault
    {
        /// <summary>
        /// Holds the interval subscription from AssinarEventos; TerminarComunicacao disposes it and
        /// sets it to null.
        /// </summary>
        private IDisposable _subscription;
        /// <summary>
        /// Serialises poll cycles, which run on separate threads from NewThreadScheduler.
        /// </summary>
        private readonly HelperLock _lockConcentrador = new HelperLock("concentrador");
        /// <summary>
        /// Read by the Where filter, so a tick that arrives while a cycle is still running is
        /// dropped instead of queuing on the lock.
        /// </summary>
        private bool _comunicandoComConcentrador;
        /// <summary>
        /// Set by Encerrar when a requested stop is carried out; TerminarComunicacao waits for it.
        /// </summary>
        protected bool Finalizado = false;
        /// <summary>
        /// Stop request: makes Encerrar close the port and makes AbrirPorta reopen it on its next
        /// call.
        /// </summary>
        protected bool Finalizar = false;
        /// <summary>
        /// Remembers an open port so AbrirPorta can skip reopening between cycles.
        /// </summary>
        protected bool PortaAberta = false;

        public VLTechDefault(IConcentradorComunicacao comunicacao) : base(comunicacao)
        {
            _comunicandoComConcentrador = false;
        }

        public override void IniciarComunicacao()
        {
            AssinarEventos();
        }

        public override void TerminarComunicacao()
        {
            // Blocks in 100 ms steps until a poll cycle reaches Encerrar with the stop flag set;
            // only then is the timer subscription released.
            Finalizar = true;
            while (!Finalizado) Thread.Sleep(100);
            _subscription?.Dispose();
            _subscription = null;
        }

        protected void AssinarEventos()
        {
            this._subscription = new CompositeDisposable
            {
                Observable.Interval(TimeSpan.FromSeconds(4))
                .Where(x => !_comunicandoComConcentrador)
                .ObserveOn(NewThreadScheduler.Default)
                .Subscribe(x =>
                {
                    using (_lockConcentrador.GetLock())
                    {
                        _comunicandoComConcentrador = true;
                        try
                        {
                            // The order matters: statuses are read first, so releases and price
                            // changes act on fresh states. The count returned by
                            // LerInformacoesBicos sets how many stored fuelings are read.
                            AbrirPorta();

                            var resultado = LerInformacoesBicos();
                            SetarStatusBicos();
                            AtualizarPrecosNoConcentrador();

                            for (int i = 0; i < resultado; i++)
                            {
                                LerAbastecimento();
                            }
                            Encerrar();

                            // The flag is only cleared on success; after an error it stays true,
                            // so the filter drops every later tick and polling ends once the error
                            // is reported.
                            _comunicandoComConcentrador = false;
                        }
                        catch (Exception e)
                        {
                            try
                            {
                                // Setting the stop flag makes Encerrar close the port and set
                                // Finalizado, so a waiting TerminarComunicacao can return.
                                // Failures while closing are swallowed, and OnErroEvent receives
                                // the original exception.
                                Finalizar = true;
                                Encerrar();
                            }
                            catch
                            {
                            }
                            finally
                            {
                                OnErroEvent(e);
                            }
                        }
                    }
                })
            };
        }

        /// <summary>
        /// Walks every nozzle of every pump and configuration and applies its pending block or
        /// release.
        /// </summary>
        private void SetarStatusBicos()
        {
            foreach (IConcentradorConfiguracao config in Comunicacao.Configuracoes)
            {
                foreach (IBomba bomba in config.Bombas)
                {
                    foreach (IBico bico in bomba.Bicos)
                    {
                        SetarStatus(bico);
                    }
                }
            }
        }

        protected virtual void AbrirPorta()
        {
            try
            {
                // Skips the native open while the port is already open and no stop was requested;
                // once Finalizar is true, every call opens the port again.
                if (PortaAberta && !Finalizar) return;
                Thread.Sleep(500);
                if (!VLTechDeclaracoes.VL_AbrePorta()) throw new Exception();
                PortaAberta = true;
            }
            catch (Exception)
            {
                // Any failure, including one thrown by the native call, is replaced by this
                // message, and the original exception is dropped.
                throw new Exception("Erro ao iniciar a comunicação com o concentrador.");
            }
        }

        /// <summary>
        /// For each nozzle, reads its current data string. The totalizer is taken from 10
        /// characters at position 27 with 2 decimals, the status from 2 characters at position 2
        /// after upper-casing, and the stored-fuelings count from 5 characters at position 57.
        /// </summary>
        public int LerInformacoesBicos()
        {
            int qtdeAbastNaMem = 0;
            foreach (IConcentradorConfiguracao config in Comunicacao.Configuracoes)
            {
                foreach (IBomba bomba in config.Bombas)
                {
                    foreach (IBico bico in bomba.Bicos)
                    {
                        IntPtr returnBufferInfoBicos = new IntPtr();
                        GravarLog($"Ler dados atuais do bico (número no concentrador): {bico.NumeroNoConcentrador}");
                        VLTechDeclaracoes.VL_LerDadosAtuais_P(ref returnBufferInfoBicos, HelperString.ToInt(bico.NumeroNoConcentrador));
                        Thread.Sleep(500);
                        var infosBico = Marshal.PtrToStringAnsi(returnBufferInfoBicos);
                        GravarLog(infosBico);

                        var encerrante = HelperString.FormatarParaDecimal(HelperString.CopiarTexto(infosBico, 27, 10), 2);
                        GravarLog($"Encerrante: {encerrante}");
                        bico.AlterarEncerrante(encerrante);

                        var statusLido = HelperString.CopiarTexto(infosBico.ToUpper(), 2, 2);
                        GravarLog($"Status lido: {statusLido}");
                        var statusTratado = ObterStatusBicoPelaSituacao(statusLido);
                        GravarLog($"Status tratado: {statusTratado}");

                        bico.AlterarStatus(statusTratado);

                        // A nozzle that is already authorised and now asks for release is
                        // authorised again at once, inside the read.
                        if (bico.AbastecimentoAutorizado && bico.StatusBico == StatusBico.SolicitaLiberacao)
                        {
                            AutorizarAbastecimento(bico.ToString());
                        }

                        // Overwritten for each nozzle, so the count returned is the one read from
                        // the last nozzle visited.
                        qtdeAbastNaMem = HelperString.ToInt(HelperString.CopiarTexto(infosBico, 57, 5));
                    }
                    // Raised once per pump, after all of that pump's nozzles have been updated.
                    OnAlterouStatusEvent(new ConcentradorStatusEventArgs(config.Bombas));
                }
            }
            DepoisLerStatus();
            GravarLog($"Abastecimentos na memória: {qtdeAbastNaMem}");
            return qtdeAbastNaMem;
        }

        private void AtualizarPrecosNoConcentrador()
        {
            foreach (IConcentradorConfiguracao config in Comunicacao.Configuracoes)
            {
                foreach (IBomba bomba in config.Bombas)
                {
                    // Only nozzles whose price is still pending and that were just read as stopped
                    // get the new price; the rest wait for a later cycle.
                    foreach (IBico bico in bomba.Bicos.Where(x => !x.PrecoAtualizado && x.StatusBico == StatusBico.Parada))
                    {
                        var numBico = Convert.ToByte(bico.NumeroNoConcentrador);
                        // The price is formatted to a 4-character field and padded on the left
                        // with '0' before being sent as an integer.
                        var preco = HelperString.ToInt(HelperString.PreencherComCaractereEsquerda(HelperDecimal.FormatarCampoValor(bico.Preco, bico.CasasDecimaisEnviarConcentrador, 4), 4, '0'));
                        VLTechDeclaracoes.VL_MudarPrecoBomba(numBico, preco);
                        Thread.Sleep(500);
                        // The price is confirmed whatever the native call returns.
                        bico.ConfirmarAtualizacaoDePreco();
                    }
                }
            }
        }

        private void LerAbastecimento()
        {
            // Without an open port, nothing is read and the fueling stays in the concentrator
            // memory.
            if (!PortaAberta) return;

            IntPtr retorno = new IntPtr();
            VLTechDeclaracoes.VL_LerDadosAbast_P(ref retorno);
            Thread.Sleep(500);
            var result = Marshal.PtrToStringAnsi(retorno);

            // An empty reply, or a non-zero 2-digit field at position 7, means there is no fueling
            // to read.
            if (HelperString.IsNullOrEmpty(result) || HelperString.ToInt(HelperString.CopiarTexto(result, 7, 2)) != 0)
            {
                GravarLog("Abastecimento vazio");
                return;
            }
            GravarLog(result);

            var numeroBico = HelperString.CopiarTexto(result, 2, 2);
            GravarLog($"Bico no concentrador: {numeroBico}");
            var valor = HelperString.FormatarParaDecimal(HelperString.CopiarTexto(result, 9, 8), 2); //VL-2012-0409 valor = pos09 no. 8 char 2 casas dec
            GravarLog($"Quantidade antes da formatação: {HelperString.CopiarTexto(result, 17, 8)}");
            var qtd = HelperString.FormatarParaDecimal(HelperString.CopiarTexto(result, 17, 8), 3); //VL-2012-0409  qtde = pos17 no. 8 char 3 casas dec
            GravarLog($"Quantidade depois da formatação: {qtd}");
            var precoAbastecido = HelperString.CopiarTexto(result, 25, 4);
            // The unit price has 2 decimal places only when the field at position 110 reads "2P";
            // otherwise it has 3.
            var casasDecimais = HelperString.CopiarTexto(result, 110, 3) == "2P" ? 2 : 3;
            var precoUnitario = HelperString.FormatarParaDecimal(precoAbastecido, casasDecimais); // VL-2012-0409 preco_uni= pos25 no. 4 char 2 ou 3 casas dec
            var encerrante = HelperString.FormatarParaDecimal(HelperString.CopiarTexto(result, 39, 10), 2); // VL-2012-0409 encerrante= pos39 no. 10 char 2 casas dec
            var formaPagamento = HelperString.CopiarTexto(result, 49, 10);
            var identificacaoCartao = HelperString.CopiarTexto(result, 59, 10);
            // ParseExact throws on any text outside "dd/MM/yy HH:mm:ss", and the exception ends
            // the poll cycle through its catch.
            var dataHoraEncerramento = DateTime.ParseExact($"{HelperString.CopiarTexto(result, 69, 17)}", "dd/MM/yy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture); //VL-2012-0409

            // The duration is zero and the last fields are empty or zero, because the reply does
            // not provide them.
            Abastecimento abastecimento = new Abastecimento(numeroBico, dataHoraEncerramento, new TimeSpan(0, 0, 0, 0), precoUnitario, qtd, valor, encerrante, identificacaoCartao, formaPagamento, "", 0, "");
            try
            {
                foreach (IConcentradorConfiguracao config in Comunicacao.Configuracoes)
                {
                    foreach (IBomba bomba in config.Bombas)
                    {
                        // The fueling is matched to nozzles by string equality on
                        // NumeroNoConcentrador. It is erased from concentrator memory only when a
                        // match is found, once per match. A fueling with no matching nozzle stays
                        // stored, and the same record can come back on the next read.
                        foreach (var bico in bomba.Bicos.Where(x => x.NumeroNoConcentrador == abastecimento.NumeroDoBicoNoConcentrador))
                        {
                            GravarLog($"Encontrou bico: {numeroBico}");
                            abastecimento.NumeroDaBomba = bomba.Numero;
                            bico.AdicionarAbastecimento(abastecimento);
                            VLTechDeclaracoes.VL_ApagaAbastMem();
                        }
                    }
                }
            }
            finally
            {
                // Keeps the pause between native calls even when adding the fueling throws.
                Thread.Sleep(500);
            }
        }

        private void Encerrar()
        {
            // Without a stop request the port stays open across cycles, and PortaAberta stays
            // true.
            if (!Finalizar) return;
            Finalizado = true;
            Thread.Sleep(500);
            VLTechDeclaracoes.VL_FechaPorta();
            Thread.Sleep(100);
        }

        /// <summary>
        /// Maps the 2-character status code: "10" gives Abastecendo and "30" gives Inativa. "15",
        /// "20", "50" and "60" give Parada, "70" gives Bloqueada, and an empty code gives Erro. Any
        /// other code, such as "99", also gives Parada.
        /// </summary>
        private static StatusBico ObterStatusBicoPelaSituacao(string situacao)
        {
            switch (situacao)
            {
                case "10":
                    return StatusBico.Abastecendo;

                case "15": //Fim da Venda
                case "20": //Venda parada
                case "50": //Bico colocado de volta No-Local
                case "60": //Bico colocado de volta Sem Preco
                    return StatusBico.Parada;

                case "30":
                    return StatusBico.Inativa;

                case "70": //Pistola pendurada, bico bloqueado
                    return StatusBico.Bloqueada;

                case "": //Bico Não existe
                    return StatusBico.Erro;

                case "0": //Bico colocado de volta e Pode trocar de preco
                default:
                    return StatusBico.Parada;
            }
        }

        private void SetarStatus(IBico bico)
        {
            // A block is confirmed without calling the concentrator; only a release sends a native
            // command.
            if (bico.Bloqueado) bico.ConfirmarBloqueio();
            if (bico.Liberado) this.Liberar(bico);
        }

        private void Liberar(IBico bico)
        {
            VLTechDeclaracoes.VL_LiberaBico(Convert.ToByte(bico.NumeroNoConcentrador));
            Thread.Sleep(500);
            bico.ConfirmarLiberacao();
        }

        /// <summary>
        /// Clears the cards registered in the concentrator, then registers each card with card
        /// number and operator 0. It returns how many registrations returned 0. On an exception it
        /// logs and returns 0, and the port is closed in every case.
        /// </summary>
        public override int CadastrarFrentistas(System.Collections.Generic.IList<string> cartoes)
        {
            try
            {
                AbrirPorta();

                VLTechDeclaracoes.VL_ExcluirCadastroVLFID();

                var ret = 0;
                foreach (var cartao in cartoes)
                {
                    byte num_cartao = Convert.ToByte("0");
                    byte operador = Convert.ToByte("0");
                    if (VLTechDeclaracoes.VL_CadastroVLFID(num_cartao, cartao, operador) == 0)
                        ret++;
                }

                return ret;
            }
            catch (Exception ex)
            {
                Logger.LogError("Erro ao cadastrar frentistas.", ex.Message);
                return 0;
            }
            finally
            {
                VLTechDeclaracoes.VL_FechaPorta();
                Thread.Sleep(500);
            }
        }

        /// <summary>
        /// Opens the port directly, bypassing PortaAberta, and reads the firmware version as a
        /// check. A non-zero result throws. On success it returns the raw text of a stored-fueling
        /// read. Closing errors in finally are ignored, so an open or version failure reaches the
        /// caller unchanged.
        /// </summary>
        public override string TestarComunicacao()
        {
            try
            {
                Thread.Sleep(500);
                if (!VLTechDeclaracoes.VL_AbrePorta())
                    throw new Exception("Falha ao iniciar a comunicação com o concentrador");

                IntPtr versao = new IntPtr();
                int retorno = VLTechDeclaracoes.VL_LerVersao_P(ref versao);
                Thread.Sleep(500);
                if (retorno != 0)
                    throw new Exception("Falha ao iniciar a comunicação com o concentrador");

                IntPtr returnBuffer = new IntPtr();
                VLTechDeclaracoes.VL_LerDadosAbast_P(ref returnBuffer);
                return Marshal.PtrToStringAnsi(returnBuffer);
            }
            finally
            {
                try
                {
                    VLTechDeclaracoes.VL_FechaPorta();
                    Thread.Sleep(500);
                }
                catch
                {
                    //Nada afazer
                }
            }
        }
    }
}
