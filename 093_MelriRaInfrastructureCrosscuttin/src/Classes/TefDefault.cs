using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Tef.Constants;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;
using MelriRa.Infrastructure.Crosscutting.Tef.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// A card payment manager reached through exchange files. A request is written to ArquivoTemp
    /// and renamed to ArquivoReq; the manager acknowledges it in ArquivoSts (within EsperaSts
    /// seconds) and answers in ArquivoResp, both repeating the request's 001-000 identification.
    /// An approved answer waits in Owner.RespostasPendentes, with a backup copy in
    /// Owner.CaminhoBackup, until its receipt is printed and it is confirmed (CNF) or undone (NCN).
    /// </summary>
    public class TefDefault : TefBase, ITef
    {
        private const int TentativasCnf = 3;
        private const int OrdemPagamentoCheque = 999;

        private bool _inicializado;
        private TefTipo.GerenciadorPadrao _tipo;
        private int _ultimoId;

        public TefDefault(Tef owner)
        {
            Owner = owner;
            Req = new TefReq();
            Resp = new TefResp();
            ArquivoLog = owner.ArquivoLog;
            EsperaSts = owner.EsperaSts;
            NumeroVias = owner.NumeroVias;
            AutoAtivarGerenciadorPadrao = owner.AutoAtivarGerenciadorPadrao;
        }

        public Tef Owner { get; protected set; }

        public TefReq Req { get; protected set; }

        public TefResp Resp { get; protected set; }

        public string ArquivoReq { get; set; }

        public string ArquivoResp { get; set; }

        public string ArquivoSts { get; set; }

        public string ArquivoTemp { get; set; }

        public string ArquivoLog { get; set; }

        public bool AguardandoResposta { get; private set; }

        public bool AutoAtivarGerenciadorPadrao { get; set; }

        public string DiretorioTef { get; set; }

        /// <summary>
        /// Seconds the manager has to acknowledge a request.
        /// </summary>
        public int EsperaSts { get; set; }

        public bool Habilitado { get; set; }

        public string Nome { get; set; }

        public string NomeExecutavelGerenciadorPadrao { get; set; }

        public string NomeExecutavelGerenciadorPadraoSecundario { get; set; }

        public string NomeExecutavelGerenciadorPadraoTerciario { get; set; }

        public int NumeroVias { get; set; }

        /// <summary>
        /// The answer learns the manager too, because its parsing depends on it.
        /// </summary>
        public TefTipo.GerenciadorPadrao Tipo
        {
            get { return _tipo; }
            set
            {
                _tipo = value;
                Resp.TipoGerenciadorPadrao = value;
            }
        }

        /// <summary>
        /// Setting it to true checks that the manager answers (starting it when
        /// AutoAtivarGerenciadorPadrao allows) and undoes the transactions a previous run left
        /// unconfirmed; it stays false and throws when the manager does not answer.
        /// </summary>
        public bool Inicializado
        {
            get { return _inicializado; }
            set
            {
                if (!value)
                {
                    _inicializado = false;
                    return;
                }
                if (_inicializado)
                    return;

                GravarLog("Inicializar");
                ApagarEVerificar(ArquivoTemp);
                ApagarEVerificar(ArquivoReq);
                ApagarEVerificar(ArquivoSts);
                ApagarEVerificar(ArquivoResp);
                Atv();
                _inicializado = true;
                DesfazerTransacoesDeExecucaoAnterior();
            }
        }

        public void Inicializar()
        {
            Inicializado = true;
        }

        /// <summary>
        /// Starts the manager program: the first of the configured executables that exists.
        /// </summary>
        public void AtivarGerenciadorPadrao()
        {
            var executavel = new[] { NomeExecutavelGerenciadorPadrao, NomeExecutavelGerenciadorPadraoSecundario, NomeExecutavelGerenciadorPadraoTerciario }
                .FirstOrDefault(x => !string.IsNullOrWhiteSpace(x) && System.IO.File.Exists(x));
            if (executavel == null)
                throw new TefErroException(string.Format(TefConstante.Mensagemerronaoativo, Nome));

            GravarLog("AtivarGerenciadorPadrao: " + executavel);
            ExecutarPrograma(executavel);
        }

        /// <summary>
        /// Checks that the manager answers; when it does not and AutoAtivarGerenciadorPadrao is
        /// set, starts it and asks once more.
        /// </summary>
        public void Atv()
        {
            Req.Iniciar("ATV", NovoId());
            if (EnviarEAguardarStatus())
                return;

            if (AutoAtivarGerenciadorPadrao)
            {
                AtivarGerenciadorPadrao();
                Req.Iniciar("ATV", NovoId());
                if (EnviarEAguardarStatus())
                    return;
            }
            throw new TefErroException(string.Format(TefConstante.Mensagemerronaoativo, Nome));
        }

        /// <summary>
        /// The manager's administrative menu; a receipt it gives is printed and confirmed here.
        /// </summary>
        public bool Adm()
        {
            VerificarInicializado();
            Req.Iniciar("ADM", NovoId());
            return Transacionar(string.Empty, decimal.Zero, false);
        }

        public bool Crt(decimal valor, string indiceEspeciePagamentoEcf, string documentoVinculado = "", int moeda = 0, IEnumerable<TefCombustivel> tefCombustiveis = null)
        {
            VerificarNovoPagamento();
            IniciarPagamento("CRT", valor, documentoVinculado, moeda);
            foreach (var combustivel in tefCombustiveis ?? Enumerable.Empty<TefCombustivel>())
            {
                Req.Combustiveis.Add(combustivel);
                GravarLog($"Combustível: {combustivel.CodigoCombustivel} Valor: {combustivel.ValorCombustivel} Quantidade: {combustivel.QuantidadeCombustivel}");
            }
            return Transacionar(indiceEspeciePagamentoEcf, valor, true);
        }

        public bool CartDigi(decimal valor, string indiceEspeciePagamentoEcf, string documentoVinculado = "", int moeda = 0)
        {
            VerificarNovoPagamento();
            IniciarPagamento("CARTDIGI", valor, documentoVinculado, moeda);
            return Transacionar(indiceEspeciePagamentoEcf, valor, true);
        }

        public bool Chq(decimal valor, string indiceEspeciePagamentoEcf, string documentoVinculado = "", string cmc7 = "", char tipoPessoa = 'F', string documentoPessoa = "", DateTime dataCheque = default(DateTime), string banco = "", string agencia = "", string agenciaDc = "", string conta = "", string contaDc = "", string cheque = "", string chequeDc = "", string compensacao = "")
        {
            VerificarNovoPagamento();
            IniciarPagamento("CHQ", valor, documentoVinculado, 0);
            Req.Gravar(5, cmc7);
            Req.Gravar(6, tipoPessoa.ToString().Trim());
            Req.Gravar(7, documentoPessoa);
            if (dataCheque != default(DateTime))
                Req.Gravar(8, new TefInformacao { AsDate = dataCheque });
            Req.Gravar(33, banco);
            Req.Gravar(34, agencia);
            Req.Gravar(35, agenciaDc);
            Req.Gravar(36, conta);
            Req.Gravar(37, contaDc);
            Req.Gravar(38, cheque);
            Req.Gravar(39, chequeDc);
            return Transacionar(indiceEspeciePagamentoEcf, valor, true);
        }

        /// <summary>
        /// Cancels a finished transaction, named by its network, NSU, date and time and amount; the
        /// manager's receipt is printed and the cancellation confirmed here.
        /// </summary>
        public bool Cnc(string rede, string nsu, DateTime dataHoraTransacao, decimal valor, bool forcarCancelamento)
        {
            VerificarInicializado();
            Req.Iniciar("CNC", NovoId());
            Req.Gravar(3, new TefInformacao { AsDecimal = valor });
            Req.Gravar(10, rede);
            Req.Gravar(12, nsu);
            Req.Gravar(22, new TefInformacao { AsDate = dataHoraTransacao });
            Req.Gravar(23, new TefInformacao { AsTime = dataHoraTransacao });
            return Transacionar(string.Empty, valor, false);
        }

        /// <summary>
        /// Confirms a transaction to the manager. Without an acknowledgement it is sent again, up to
        /// three times in all, and then fails.
        /// </summary>
        public void Cnf(string rede, string nsu, int id, string finalizacao, string documentoVinculado = "", int tentativa = 0)
        {
            Req.Iniciar("CNF", id);
            Req.Gravar(2, documentoVinculado);
            Req.Gravar(10, rede);
            Req.Gravar(12, nsu);
            Req.Gravar(27, finalizacao);
            if (EnviarEAguardarStatus())
                return;

            if (tentativa + 1 < TentativasCnf)
            {
                Cnf(rede, nsu, id, finalizacao, documentoVinculado, tentativa + 1);
                return;
            }
            throw new TefErroException(string.Format(TefConstante.Mensagemerronaoativo, Nome));
        }

        /// <summary>
        /// Tells the manager not to confirm (to undo) a transaction; true when it acknowledged.
        /// </summary>
        public bool Ncn(string rede, string nsu, string finalizacao, decimal valor = 0, string documentoVinculado = "")
        {
            Req.Iniciar("NCN", NovoId());
            Req.Gravar(2, documentoVinculado);
            if (valor != decimal.Zero)
                Req.Gravar(3, new TefInformacao { AsDecimal = valor });
            Req.Gravar(10, rede);
            Req.Gravar(12, nsu);
            Req.Gravar(27, finalizacao);
            return EnviarEAguardarStatus();
        }

        /// <summary>
        /// Undoes this manager's pending transactions that were not confirmed, removes their
        /// backups and tells the operator which transactions were cancelled.
        /// </summary>
        public void CancelarTransacoesPendentesDefault()
        {
            foreach (var pendente in Owner.RespostasPendentes.Where(x => x.TipoGerenciadorPadrao == Tipo && !x.CnfEnviado).ToList())
            {
                Owner.OnAntesCancelarTransacoesEvent(new TefAntesCancelarTransacaoEventArgs(pendente));
                Ncn(pendente.Rede, pendente.Nsu, pendente.Finalizacao, pendente.ValorTotal, pendente.DocumentoVinculado);
                ApagarEVerificar(pendente.ArquivoBackup);
                InformarCancelamento(pendente);
            }
        }

        public void GravarLog(string informacao)
        {
            if (string.IsNullOrWhiteSpace(ArquivoLog))
                return;

            var diretorio = Path.GetDirectoryName(ArquivoLog);
            if (!string.IsNullOrEmpty(diretorio) && !Directory.Exists(diretorio))
                Directory.CreateDirectory(diretorio);
            System.IO.File.AppendAllText(ArquivoLog, DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture) + " " + Nome + " " + informacao + Environment.NewLine);
        }

        private void VerificarInicializado()
        {
            if (!Inicializado)
                Inicializado = true;
        }

        private void VerificarNovoPagamento()
        {
            VerificarInicializado();
            if (Owner.NumeroMaximoCartoes > 0 && Owner.RespostasPendentes.Count >= Owner.NumeroMaximoCartoes)
                throw new TefErroException("Número máximo de cartões atingido: " + Owner.NumeroMaximoCartoes.ToString(CultureInfo.InvariantCulture));
        }

        private void IniciarPagamento(string header, decimal valor, string documentoVinculado, int moeda)
        {
            Req.Iniciar(header, NovoId());
            Req.Gravar(2, documentoVinculado);
            Req.Gravar(3, new TefInformacao { AsDecimal = valor });
            Req.Gravar(4, new TefInformacao { AsInteger = moeda });
        }

        /// <summary>
        /// Sends the request and reads the answer. An approved answer becomes pending (with its
        /// backup); a payment is then handed to Owner.Pagamento, whose host prints and confirms it,
        /// while any other receipt is printed and confirmed here. A refused answer shows the
        /// manager's text to the operator.
        /// </summary>
        private bool Transacionar(string indiceEspeciePagamentoEcf, decimal valor, bool pagamento)
        {
            Owner.OnAntesFinalizarRequisicaoEvent(new TefAntesFinalizarRequisicaoEventArgs(Req));
            if (!EnviarEAguardarStatus())
            {
                if (!AutoAtivarGerenciadorPadrao)
                    throw new TefErroException(string.Format(TefConstante.Mensagemerronaoativo, Nome));
                AtivarGerenciadorPadrao();
                if (!EnviarEAguardarStatus())
                    throw new TefErroException(string.Format(TefConstante.Mensagemerronaoativo, Nome));
            }

            AguardarResposta();
            ApagarEVerificar(ArquivoResp);

            if (!Resp.TransacaoAprovada)
            {
                var motivo = string.IsNullOrWhiteSpace(Resp.TextoEspecialOperador) ? "Transação não aprovada" : Resp.TextoEspecialOperador;
                Owner.ExibirMensagem(TefTipo.OperacaoMensagem.Ok, motivo);
                return false;
            }

            var pendente = new TefRespTxt();
            pendente.Assign(Resp);
            pendente.GravarIndiceEspeciePagamentoEcf(indiceEspeciePagamentoEcf);
            pendente.GravarOrdemPagamento(Req.Header == "CHQ" ? OrdemPagamentoCheque : 0);
            pendente.ArquivoBackup = Path.Combine(Owner.CaminhoBackup, Nome + "_" + Req.Id.ToString(CultureInfo.InvariantCulture) + ".bkp");
            pendente.Conteudo.GravarArquivo(pendente.ArquivoBackup);
            Owner.RespostasPendentes.Add(pendente);

            if (pagamento)
                Owner.Pagamento(indiceEspeciePagamentoEcf, valor, pendente);
            else
                Owner.ImprimirTransacoesPendentes(false);
            return true;
        }

        /// <summary>
        /// Writes the request (closed with 999-999) through the temporary file and waits up to
        /// EsperaSts seconds for the status that repeats its identification. The host hears of the
        /// wait each second through AguardarResp and may stop it.
        /// </summary>
        private bool EnviarEAguardarStatus()
        {
            Req.Finalizar();
            GravarLog("Enviar " + Req.Header + " " + Req.Id.ToString(CultureInfo.InvariantCulture));
            ApagarEVerificar(ArquivoSts);
            ApagarEVerificar(ArquivoResp);
            ApagarEVerificar(ArquivoTemp);
            Req.Conteudo.GravarArquivo(ArquivoTemp);
            ApagarEVerificar(ArquivoReq);
            System.IO.File.Move(ArquivoTemp, ArquivoReq);
            Owner.EstadoReq = TefTipo.ReqEstado.ArquivoEnviado;

            var limite = DateTime.Now.AddSeconds(EsperaSts);
            var avisado = -1;
            while (true)
            {
                if (LerIdentificacao(ArquivoSts) == Req.Id)
                {
                    ApagarEVerificar(ArquivoSts);
                    Owner.EstadoReq = TefTipo.ReqEstado.StatusRecebido;
                    return true;
                }

                var restante = Math.Max(0, (int)Math.Ceiling((limite - DateTime.Now).TotalSeconds));
                if (restante != avisado)
                {
                    avisado = restante;
                    var aguardar = new TefAguardarRespEventArgs(ArquivoSts, restante);
                    Owner.OnAguardarRespEvent(aguardar);
                    if (aguardar.Interromper || restante == 0)
                        break;
                }
                Thread.Sleep(Owner.EsperaSleep);
            }

            // The manager did not take the request: it must not find it later.
            ApagarEVerificar(ArquivoReq);
            Owner.EstadoReq = TefTipo.ReqEstado.AguardandoGeracaoDoArquivo;
            GravarLog("Sem status para " + Req.Header);
            return false;
        }

        /// <summary>
        /// Waits, with no time limit of its own, for the answer that repeats the request's
        /// identification and closes with the 999-999 trailer; an answer to another request is
        /// discarded. The host hears of the wait each second (SegundosTimeOut -1: no limit) and
        /// may stop it, which fails the transaction.
        /// </summary>
        private void AguardarResposta()
        {
            Owner.EstadoResp = TefTipo.RespEstado.AguardandoLeituraDoArquivo;
            AguardandoResposta = true;
            try
            {
                var ultimoAviso = DateTime.MinValue;
                while (true)
                {
                    var id = LerIdentificacao(ArquivoResp);
                    if (id == Req.Id)
                    {
                        Resp.LerArquivo(ArquivoResp);
                        if (string.IsNullOrWhiteSpace(Resp.Trailer) == false)
                            break;
                    }
                    else if (id > 0)
                    {
                        ApagarEVerificar(ArquivoResp);
                    }

                    if ((DateTime.Now - ultimoAviso).TotalSeconds >= 1)
                    {
                        ultimoAviso = DateTime.Now;
                        var aguardar = new TefAguardarRespEventArgs(ArquivoResp, -1);
                        Owner.OnAguardarRespEvent(aguardar);
                        if (aguardar.Interromper)
                            throw new TefErroException("Transação interrompida aguardando o gerenciador " + Nome);
                    }
                    Thread.Sleep(Owner.EsperaSleep);
                }
            }
            finally
            {
                AguardandoResposta = false;
            }
            Owner.EstadoResp = TefTipo.RespEstado.ArquivoLido;
            GravarLog("Resposta " + Resp.Cabecalho + " status " + Resp.StatusTransacao);
        }

        /// <summary>
        /// The 001-000 identification of a file of the manager; 0 while it is missing, still being
        /// written or has none.
        /// </summary>
        private static int LerIdentificacao(string arquivo)
        {
            if (string.IsNullOrWhiteSpace(arquivo) || !System.IO.File.Exists(arquivo))
                return 0;
            try
            {
                var conteudo = new TefArquivo();
                conteudo.LerArquivo(arquivo);
                return conteudo.Conteudo.Any(x => x.Length >= 10) ? conteudo.LerInformacao(1, 0).AsInteger : 0;
            }
            catch (IOException)
            {
                return 0;
            }
            catch (TefArquivoNaoEncontradoException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Answers that a previous run approved and never confirmed are kept as backups: each is
        /// undone now and the operator told.
        /// </summary>
        private void DesfazerTransacoesDeExecucaoAnterior()
        {
            if (!Directory.Exists(Owner.CaminhoBackup))
                return;

            foreach (var backup in Directory.GetFiles(Owner.CaminhoBackup, Nome + "_*.bkp"))
            {
                if (Owner.RespostasPendentes.Any(x => x.ArquivoBackup == backup))
                    continue;

                var pendente = new TefRespTxt { TipoGerenciadorPadrao = Tipo };
                pendente.LerArquivo(backup);
                if (!pendente.CnfEnviado)
                {
                    Ncn(pendente.Rede, pendente.Nsu, pendente.Finalizacao, pendente.ValorTotal, pendente.DocumentoVinculado);
                    InformarCancelamento(pendente);
                }
                ApagarEVerificar(backup);
            }
        }

        private void InformarCancelamento(TefResp pendente)
        {
            Owner.ExibirMensagem(TefTipo.OperacaoMensagem.Ok,
                "Última transação TEF foi cancelada" + Environment.NewLine +
                "Rede: " + pendente.Rede + Environment.NewLine +
                "NSU: " + pendente.Nsu + Environment.NewLine +
                "Valor: " + HelperDecimal.FormatarCampoValor(pendente.ValorTotal));
        }

        /// <summary>
        /// Each request gets an identification above the last one, taken from the clock (HHmmss),
        /// so a new request never repeats the identification of an old answer.
        /// </summary>
        private int NovoId()
        {
            var relogio = int.Parse(DateTime.Now.ToString("HHmmss", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture);
            _ultimoId = Math.Max(_ultimoId + 1, relogio);
            return _ultimoId;
        }
    }
}
