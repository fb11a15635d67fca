using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Tef.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Reactive.Linq;
using System.IO;
using System.Globalization;

namespace MelriRa.Infrastructure.Crosscutting.Tef.Classes
{
    /// <summary>
    /// Classe para comunicação com ECF e gerenciador TEF
    /// </summary>
    public class Tef : TefEvents
    {
        #region Campos
        private string _arquivoLog;
        private string _caminhoBackup;
        private bool _chequeEmGerencial;
        private int _esperaMinimaMensagemFinal;
        private int _esperaSleep;
        private int _esperaSts;
        private TefTipo.ReqEstado _estadoReq;
        private TefTipo.RespEstado _estadoResp;
        private bool _exibirMensagemAutenticacao;
        private TefTipo.GerenciadorPadrao _gerenciadorPadraoAtual;
        private IList<ITef> _listaTef;
        private bool _multiplosCartoes;
        private int _numeroMaximoCartoes;
        private int _numeroVias;
        private ITef _tefAtual;
        private ITef _tefPayGo;
        private ITef _tefCappta;
        private ITef _tefGetcard;
        private ITef _tefDestaxa;
        private ITef _tefAuttar;
        private ITef _tefDial;
        private ITef _tefComnectGpTef;
        private ITef _tefSitef;
        private ITef _tefElgin;
        /// <summary>
        /// DateTime.MinValue means no minimum display time is pending for that channel.
        /// </summary>
        private DateTime _tempoInicialMensagemCliente;
        private DateTime _tempoInicialMensagemOperador;
        #endregion Campos
        #region Propriedades
        /// <summary>
        /// Diz se o Tef Atual está aguardando resposta
        /// </summary>
        public bool AguardandoResposta
        {
            // TefAtual stays null until SetarImpressao has run. This and every member that reads
            // TefAtual or _tefAtual needs that call first.
            get { return TefAtual.AguardandoResposta; }
        }
        /// <summary>
        /// Possui o endereço completo e o nome do arquivo onde será gravado todos os passos realizados ao chamar qualquer método.
        /// </summary>
        public string ArquivoLog
        {
            get
            {
                return _arquivoLog;
            }
            set
            {
                // Only providers still on the old shared log move to the new one, so a provider
                // given its own log keeps it. The filter compares against the old value, so this
                // loop must run before the field is overwritten.
                foreach (var tef in ListaTef.OfType<TefTxt>().Where(t => t.ArquivoLog == _arquivoLog))
                {
                    tef.ArquivoLog = value;
                }
                _arquivoLog = value;
            }
        }
        /// <summary>
        /// Possui o nome do arquivo temporário contendo informações que serão enviados para o gerenciador de cartões
        /// </summary>
        public string ArquivoReq
        {
            get
            {
                var txt = TefAtual as TefTxt;
                if (txt == null) return string.Empty;
                return txt.ArquivoReq;
            }
        }
        /// <summary>
        /// Possui o nome do arquivo temporário contendo informações que o gerenciador de cartões gerou
        /// </summary>
        public string ArquivoResp
        {
            get
            {
                var txt = TefAtual as TefTxt;
                if (txt == null) return string.Empty;
                return txt.ArquivoResp;
            }
        }
        /// <summary>
        /// Possui o nome do arquivo temporário enviando/recebendo informações do gerenciador de cartões
        /// </summary>
        public string ArquivoSts
        {
            get
            {
                var txt = TefAtual as TefTxt;
                if (txt == null) return string.Empty;
                return txt.ArquivoSts;
            }
        }
        /// <summary>
        /// Possui o nome do arquivo temporário contendo informações que ZenriZo enviará/receberá do gerenciador de cartões
        /// </summary>
        public string ArquivoTemp
        {
            get
            {
                var txt = TefAtual as TefTxt;
                if (txt == null) return string.Empty;
                return txt.ArquivoTemp;
            }
        }
        /// <summary>
        /// Diz o ZenriZo deve tentar ativar o gerenciador padrão automaticamente toda vez que chamar um método que utilize o gerenciador
        /// </summary>
        public bool AutoAtivarGerenciadorPadrao { get; set; }
        /// <summary>
        /// Retorna caminho de Backup
        /// </summary>
        public string CaminhoBackup
        {
            get
            {
                if (string.IsNullOrWhiteSpace(_caminhoBackup))
                {
                    // With no path set, the application base directory is used with its trailing
                    // backslashes removed, e.g. C:\Pdv\ becomes C:\Pdv.
                    _caminhoBackup = AppDomain.CurrentDomain.BaseDirectory;

                    while (_caminhoBackup.EndsWith("\\"))
                    {
                        _caminhoBackup = _caminhoBackup.Substring(0, _caminhoBackup.Length - 1);
                    }
                }
                return _caminhoBackup;
            }
            set
            {
                // The early return compares the raw value, before trimming and trailing backslash
                // removal.
                if (_caminhoBackup == value)//caminho de backup é o mesmo, não altera nada e sai do método
                {
                    return;
                }
                // Inicializado() with no argument checks only the active provider and does not
                // switch it. Another initialised provider does not block the change.
                if (Inicializado())//Aplicação já está executando
                {
                    throw new Exception("CaminhoBackup não pode ser modificado com o TEF Inicializado");
                }
                _caminhoBackup = value.LimparEspacos();

                while (_caminhoBackup.EndsWith("\\"))
                {
                    _caminhoBackup = _caminhoBackup.Substring(0, _caminhoBackup.Length - 1);
                }
            }
        }
        /// <summary>
        /// Diz o ZenriZo deve incluir o cheque como pagamento a instituição (verdadeiro) ou enviar o cheque para o gerenciador de cartões (false). Valor padrão 'true'
        /// </summary>
        public bool ChequeEmGerencial
        {
            get
            {
                return _chequeEmGerencial;
            }
            set
            {

                _chequeEmGerencial = value;
            }
        }
        /// <summary>
        /// Tempo mínimo de espera de uma mensagem final. Valor padrão '3' segundos
        /// </summary>
        public int EsperaMinimaMensagemFinal
        {
            get { return _esperaMinimaMensagemFinal; }
            set
            {
                _esperaMinimaMensagemFinal = value;
            }
        }
        /// <summary>
        /// Tempo de espera entre processamento de uma operação. Este valor pode variar de 10 até 500. Valor padrão '3'
        /// </summary>
        public int EsperaSleep
        {
            get { return _esperaSleep; }
            set
            {
                // The equality test comes before the range checks. Assigning the current value
                // again, such as the default 3, therefore does not throw although it lies below
                // 10.
                if (_esperaSleep == value)
                {
                    return;
                }
                if (value < 10)
                {
                    throw new Exception("Valor mínimo de EsperaSleep deve ser: 10");
                }
                if (value > 500)
                {
                    throw new Exception("Valor máximo de EsperaSleep deve ser: 500");
                }
                _esperaSleep = value;
            }
        }
        /// <summary>
        /// Tempo em segundos que o ZenriZo deve aguardar entre status do Gerenciador Padrão. Valor padrão '20'
        /// </summary>
        public int EsperaSts
        {
            get { return _esperaSts; }
            set
            {
                // Same rule as ArquivoLog: only providers still on the old shared value are moved,
                // and the loop must precede the field update.
                foreach (var tef in ListaTef.OfType<TefTxt>().Where(t => t.EsperaSts == _esperaSts))
                {
                    tef.EsperaSts = value;
                }
                _esperaSts = value;
            }
        }
        /// <summary>
        /// Estado da geração de arquivo de REQ. Valor padrão 'AguardandoGeracaoDoArquivo'
        /// </summary>
        public TefTipo.ReqEstado EstadoReq
        {
            get { return _estadoReq; }
            set
            {
                if (_estadoReq == value) { return; }

                _estadoReq = value;

                OnMudarEstadoReqEvent(new TefMudarEstadoReqEventArgs(_estadoReq));
            }
        }
        /// <summary>
        /// Estado da leitura de arquivo de RESP. Valor padrão 'AguardandoLeituraDoArquivo'
        /// </summary>
        public TefTipo.RespEstado EstadoResp
        {
            get { return _estadoResp; }
            set
            {
                if (_estadoResp == value) { return; }

                _estadoResp = value;

                OnMudarEstadoRespEvent(new TefMudarEstadoRespEventArgs(EstadoResp));
            }
        }
        /// <summary>
        /// Diz se o ZenriZo deve/não deve exibir ou repassar para o ECF as mensagens de autenticações de cheques. Valor padrão 'true'
        /// </summary>
        public bool ExibirMensagemAutenticacao
        {
            get
            {
                return _exibirMensagemAutenticacao;
            }
            set
            {
                _exibirMensagemAutenticacao = value;
            }
        }
        /// <summary>
        /// Ao setar o Gerenciador Padrão o ZenriZo faz uma série de tratamentos para configurar o gerenciador padrão. Valor padrão 'Nenhum'
        /// </summary>
        public TefTipo.GerenciadorPadrao GerenciadorPadraoAtual
        {
            get { return _gerenciadorPadraoAtual; }
            set
            {
                if (_gerenciadorPadraoAtual == value) { return; }
                // Nenhum, or any value not listed, leaves TefAtual on the previous provider while
                // this property reports the new value. Many public methods assign this as a side
                // effect, and the switch persists after they return.
                switch (value)
                {
                    case TefTipo.GerenciadorPadrao.PayGo:
                        TefAtual = _tefPayGo;
                        break;
                    case TefTipo.GerenciadorPadrao.Cappta:
                        TefAtual = _tefCappta;
                        break;
                    case TefTipo.GerenciadorPadrao.GetCard:
                        TefAtual = _tefGetcard;
                        break;
                    case TefTipo.GerenciadorPadrao.Sitef:
                        TefAtual = _tefSitef;
                        break;
                    case TefTipo.GerenciadorPadrao.Elgin:
                        TefAtual = _tefElgin;
                        break;
                    case TefTipo.GerenciadorPadrao.Dial:
                        TefAtual = _tefDial;
                        break;
                    case TefTipo.GerenciadorPadrao.ComnectGpTef:
                        TefAtual = _tefComnectGpTef;
                        break;
                    case TefTipo.GerenciadorPadrao.Destaxa:
                        TefAtual = _tefDestaxa;
                        break;
                    case TefTipo.GerenciadorPadrao.Auttar:
                        TefAtual = _tefAuttar;
                        break;
                }
                _gerenciadorPadraoAtual = value;
            }
        }
        /// <summary>
        /// Possui dados da instituição, código de ativação e logotipo.
        /// </summary>
        public TefIdentificacao Identificacao { get; set; }
        /// <summary>
        /// Possui a lista de todos os gerenciadores tratados pelo ZenriZo
        /// </summary>
        public IList<ITef> ListaTef
        {
            get
            {
                return _listaTef;
            }
            protected set
            {
                _listaTef = value;
            }
        }
        /// <summary>
        /// Diz se o Tef está configurado para imprimir em Não Fiscal (true) ou Fiscal (false)
        /// </summary>
        public bool ImpressaoNaoFiscal
        {
            get
            {
                if (ListaTef != null)
                {
                    // All() is true for an empty list. A null list, before SetarImpressao, gives
                    // false.
                    return ListaTef.All(x => x is TefImpressoraNaoFiscal);
                }
                return false;
            }
        }
        /// <summary>
        /// Diz o ZenriZo deve ser utilizado para múltiplos cartões ou único cartão. Valor padrão 'false'. Só poderá ser alterado com 'RespostasPendentes' vazia
        /// </summary>
        public bool MultiplosCartoes
        {
            get { return _multiplosCartoes; }
            set
            {
                if (_multiplosCartoes == value) { return; }

                if (RespostasPendentes.Count > 0)
                {
                    throw new Exception("Existem respostas pendentes. Não é possível alterar 'MultiplosCartoes'");
                }
                _multiplosCartoes = value;
            }
        }
        /// <summary>
        /// Possui o nome do executavel referente ao Gerenciador Atual
        /// </summary>
        public string NomeExecutavelGerenciadorPadrao
        {
            get
            {
                var txt = TefAtual as TefTxt;
                if (txt == null) return string.Empty;
                return txt.NomeExecutavelGerenciadorPadrao;
            }
        }
        /// <summary>
        /// Diz o número máximo de cartões
        /// </summary>
        public int NumeroMaximoCartoes
        {
            get { return _numeroMaximoCartoes; }
            // Negative values are clamped to 0, so -2 becomes 0.
            set { _numeroMaximoCartoes = Math.Max(value, 0); }
        }
        /// <summary>
        /// Diz quantas via dos comprovantes o ZenriZo deve imprimir. Valor padrão '2'
        /// </summary>
        public int NumeroVias
        {
            get
            {
                return _numeroVias;
            }
            set
            {
                // Same rule as ArquivoLog: only providers still on the old shared count are moved,
                // and the loop must precede the field update.
                foreach (var tef in ListaTef.OfType<TefTxt>().Where(tef => tef.NumeroVias == _numeroVias))
                {
                    tef.NumeroVias = value;
                }
                _numeroVias = value;
            }
        }
        /// <summary>
        /// Possui as informações que serão enviadas para o gerenciador de cartões
        /// </summary>
        public TefReq Req
        {
            get { return TefAtual.Req; }
        }
        /// <summary>
        /// Possui as informações que o gerenciador de cartões enviou
        /// </summary>
        public TefResp Resp
        {
            get
            {
                return TefAtual.Resp;
            }
        }
        /// <summary>
        /// Possui a lista de respostas para imprimir e confirmar. Essa propriedade sempre será automaticamente populada pelo ZenriZo.
        /// </summary>
        public TefRespostasPendentes RespostasPendentes { get; set; }
        /// <summary>
        /// Diz se o ECF suporta a função de DESCONTO. Caso não esteja configurada, será descontado do valor a pagar na ECF. Valor padrão 'true'
        /// </summary>
        public bool SuportaDesconto { get; set; }
        /// <summary>
        /// Diz se o ECF suporta a função de SAQUE. Caso não esteja configurada, será descontado do valor a pagar na ECF. Valor padrão 'true'
        /// </summary>
        public bool SuportaSaque { get; set; }
        /// <summary>
        /// Diz se o ECF suporta a função de REAJUSTE. Caso não esteja configurada, será descontado do valor a pagar na ECF. Valor padrão 'true'
        /// </summary>
        public bool SuportaReajuste { get; set; }
        /// <summary>
        /// Possui o gerenciador padrão atual ativo na aplicação
        /// </summary>
        public ITef TefAtual
        {
            get
            {
                return _tefAtual;
            }
            private set
            {
                _tefAtual = value;
            }
        }
        /// <summary>
        /// Possui o gerenciador PayGo
        /// </summary>
        public ITef TefPayGo
        {
            get
            {
                return _tefPayGo;
            }
        }
        /// <summary>
        /// Possui o gerenciador Cappta
        /// </summary>
        public ITef TefCappta
        {
            get
            {
                return _tefCappta;
            }
        }
        /// <summary>
        /// Possui o gerenciador GetCard
        /// </summary>
        public ITef TefGetcard
        {
            get
            {
                return _tefGetcard;
            }
        }
        /// <summary>
        /// Possui o gerenciador DialvanDF
        /// </summary>
        public ITef TefDial
        {
            get
            {
                return _tefDial;
            }
        }
        /// <summary>
        /// Possui o gerenciador ComnectGpTef
        /// </summary>
        public ITef TefComnectGpTef
        {
            get
            {
                return _tefComnectGpTef;
            }
        }
        /// <summary>
        /// Possui o gerenciador Sitef
        /// </summary>
        public ITef TefSitef
        {
            get
            {
                return _tefSitef;
            }
        }
        /// <summary>
        /// Possui o gerenciador Elgin
        /// </summary>
        public ITef TefElgin
        {
            get
            {
                return _tefElgin;
            }
        }
        /// <summary>
        /// Possui o gerenciador Destaxa
        /// </summary>
        public ITef TefDestaxa
        {
            get
            {
                return _tefDestaxa;
            }
        }
        /// <summary>
        /// Possui o gerenciador Auttar
        /// </summary>
        public ITef TefAuttar
        {
            get
            {
                return _tefAuttar;
            }
        }
        /// <summary>
        /// Possui o estado do teclado e mouse, caso esteja bloqueado retorna true, caso o contrário retorna false.
        /// </summary>
        public bool TecladoBloqueado { get; private set; }
        /// <summary>
        /// Possui o valor máximo em Dinheiro que o cliente terá o troco. Valor padrão '0'
        /// </summary>
        public decimal TrocoMaximo { get; set; }
        #endregion Propriedades
        /// <summary>
        /// Inicializa as propriedades do ZenriZo
        /// </summary>
        private void InicializarPropriedades()
        {
            _caminhoBackup = string.Empty;
            AutoAtivarGerenciadorPadrao = true;
            _exibirMensagemAutenticacao = true;
            _multiplosCartoes = false;
            _numeroMaximoCartoes = 0;
            // This is reset to Nenhum through the field, not the property. The assignment at the
            // end of SetarImpressao is then not skipped by the setter's equality check, and a
            // provider is really selected.
            _gerenciadorPadraoAtual = TefTipo.GerenciadorPadrao.Nenhum;
            _numeroVias = 2;
            _esperaSts = 20;
            // These defaults are written straight to the fields, so they bypass the property
            // checks and events. _esperaSleep gets 3 even though the setter only accepts 10 to
            // 500.
            _esperaSleep = 3;
            _esperaMinimaMensagemFinal = 3;
            TecladoBloqueado = false;
            _arquivoLog = string.Empty;
            _chequeEmGerencial = true;
            TrocoMaximo = 0;
            SuportaDesconto = true;
            SuportaSaque = true;
            SuportaReajuste = true;
            _tempoInicialMensagemCliente = DateTime.MinValue;
            _tempoInicialMensagemOperador = DateTime.MinValue;

            Identificacao = new TefIdentificacao();

            _listaTef = new List<ITef>();
            RespostasPendentes = new TefRespostasPendentes();
        }
        /// <summary>
        /// Seta o tipo de impressão do ZenriZo
        /// </summary>
        /// <param name="impressao">Indica se a impressão será Fiscal ou Não Fiscal</param>
        public void SetarImpressao(TefTipo.Impressao impressao)
        {
            // Every call rebuilds all providers and resets every setting, Identificacao and
            // RespostasPendentes. Calling this with pending responses discards them.
            InicializarPropriedades();

            // The order of addition here is the order in which the Nenhum branches of Inicializar,
            // AtivarGerenciadorPadrao, Terminar and CancelarTransacoesPendentes visit the
            // providers.
            _tefPayGo = new TefImpressaoFactory().CriarImpressao(this, impressao);
            // InicializarPropriedades receives the field by ref and may replace the instance. The
            // field is therefore added to the list only after the call returns, so the list holds
            // the final instance.
            TefPayGoClass.InicializarPropriedades(ref _tefPayGo);
            _listaTef.Add(_tefPayGo);

            _tefCappta = new TefImpressaoFactory().CriarImpressao(this, impressao);
            TefCapptaClass.InicializarPropriedades(ref _tefCappta);
            _listaTef.Add(_tefCappta);

            _tefGetcard = new TefImpressaoFactory().CriarImpressao(this, impressao);
            TefGetcardClass.InicializarPropriedades(ref _tefGetcard);
            _listaTef.Add(_tefGetcard);

            _tefSitef = new TefImpressaoFactory().CriarImpressao(this, impressao);
            TefSitefClass.InicializarPropriedades(ref _tefSitef);
            _listaTef.Add(_tefSitef);

            _tefElgin = new TefImpressaoFactory().CriarImpressao(this, impressao);
            TefElginClass.InicializarPropriedades(ref _tefElgin);
            _listaTef.Add(_tefElgin);

            _tefDial = new TefImpressaoFactory().CriarImpressao(this, impressao);
            TefDialClass.InicializarPropriedades(ref _tefDial);
            _listaTef.Add(_tefDial);

            _tefComnectGpTef = new TefImpressaoFactory().CriarImpressao(this, impressao);
            TefComnectGpTefClass.InicializarPropriedades(ref _tefComnectGpTef);
            _listaTef.Add(_tefComnectGpTef);

            _tefDestaxa = new TefImpressaoFactory().CriarImpressao(this, impressao);
            TefDestaxaClass.InicializarPropriedades(ref _tefDestaxa);
            _listaTef.Add(_tefDestaxa);

            _tefAuttar = new TefImpressaoFactory().CriarImpressao(this, impressao);
            TefAuttarClass.InicializarPropriedades(ref _tefAuttar);
            _listaTef.Add(_tefAuttar);

            // This makes the first provider created the active one. Every member that reads
            // TefAtual depends on this having run.
            GerenciadorPadraoAtual = TefTipo.GerenciadorPadrao.PayGo;
        }
        /// <summary>
        /// Caso o grupo ADM esteja configurado no arquivo INI, ao chamar este método a aplicação será redirecionada para o grupo ADM do gerenciador de cartões. Se o parâmetro for 'Nenhum', será usado o gerenciador atual
        /// </summary>
        public bool Adm(TefTipo.GerenciadorPadrao gerenciadorPadrao)
        {
            // Nenhum uses the active provider. Any other value switches it, and it stays switched
            // after the call.
            if (gerenciadorPadrao != TefTipo.GerenciadorPadrao.Nenhum)
            {
                GerenciadorPadraoAtual = gerenciadorPadrao;
            }
            return _tefAtual.Adm();
        }
        /// <summary>
        /// Agrupa informações pendentes para confirmar/imprimir
        /// </summary>
        public void AgruparRespostasPendentes(ref TefArrayGrupoRespostasPendentes[] grupoRespostasPendentes)
        {
            // Responses with the same IndiceEspeciePagamentoEcf and OrdemPagamento become one
            // group, their ValorTotal is summed, and groups are sorted by OrdemPagamento. For
            // example, ("01", 1, 50.00), ("01", 1, 30.00) and ("02", 2, 20.00) give [("01", 1,
            // 80.00), ("02", 2, 20.00)]. An empty list gives an empty array, and the incoming
            // array is ignored.
            grupoRespostasPendentes = (from r in (from r in RespostasPendentes.OrderBy(r => r.OrdemPagamento)
                                                  group r by new { r.IndiceEspeciePagamentoEcf, r.OrdemPagamento } into r
                                                  select r)
                                       select new TefArrayGrupoRespostasPendentes
                                       {
                                           IndiceEspeciePagamento = r.Key.IndiceEspeciePagamentoEcf,
                                           OrdemPagamento = r.Key.OrdemPagamento,
                                           Total = r.Sum(x => x.ValorTotal),
                                       }).OrderBy(z => z.OrdemPagamento).ToArray();
        }
        /// <summary>
        /// Ativa o Gerenciador Padrão
        /// </summary>
        public void AtivarGerenciadorPadrao(TefTipo.GerenciadorPadrao gerenciadorPadrao)
        {
            if (gerenciadorPadrao == TefTipo.GerenciadorPadrao.Nenhum)
            {
                // Nenhum acts on every enabled provider and leaves the active one unchanged.
                foreach (var item in _listaTef.Where(t => t.Habilitado))
                {
                    item.AtivarGerenciadorPadrao();
                }
            }
            else
            {
                GerenciadorPadraoAtual = gerenciadorPadrao;
                _tefAtual.AtivarGerenciadorPadrao();
            }
        }
        /// <summary>
        /// Caso o grupo ATV esteja configurado no arquivo INI, ao chamar este método a aplicação será redirecionada para o grupo ATV do gerenciador de cartões. Se o parâmetro for 'Nenhum', será usado o gerenciador atual
        /// </summary>
        public void Atv(TefTipo.GerenciadorPadrao gerenciadorPadrao)
        {
            // Nenhum uses the active provider. Any other value switches it, and it stays switched
            // after the call.
            if (gerenciadorPadrao != TefTipo.GerenciadorPadrao.Nenhum)
            {
                GerenciadorPadraoAtual = gerenciadorPadrao;
            }
            _tefAtual.Atv();
        }
        /// <summary>
        /// Bloqueia/Desbloqueia o Mouse e teclado
        /// </summary>
        /// <param name="bloqueia"></param>
        public void BloquearMouseTeclado(bool bloqueia)
        {
            TecladoBloqueado = bloqueia;
            _tefAtual.GravarLog("BloquearMouseTeclado: " + (bloqueia ? "SIM" : "NAO"));

            // The handler sees the request first, and setting Tratado replaces the native
            // HelperInput.BlockInput call. TecladoBloqueado is already updated, so it records the
            // request even when the handler does the blocking.
            TefBloquearMouseTecladoEventArgs e = new TefBloquearMouseTecladoEventArgs { Bloquear = bloqueia };
            OnBloquearMouseTecladoEvent(e);

            // The handler's Bloquear value decides whether buffered input is cleared. Clearing
            // happens before the native unblock.
            if (!e.Bloquear)
            {
                LimparTecladoMouse();
            }

            if (!e.Tratado)
            {
                HelperInput.BlockInput(bloqueia);
            }
        }
        /// <summary>
        /// Cancelas todas as transações pendentes
        /// </summary>
        public void CancelarTransacoesPendentes()
        {
            try
            {
                // An exception from one provider stops the loop, but the nested finally blocks
                // still raise the event and empty the list.
                foreach (var item in ListaTef.Where(t => t.Habilitado))
                {
                    item.CancelarTransacoesPendentesDefault();
                }
            }
            finally
            {
                try
                {
                    // Handlers receive the list before it is cleared, and Clear runs even if a
                    // handler throws.
                    OnDepoisCancelarTransacoesEvent(new TefDepoisCancelarTransacoesEventArgs(RespostasPendentes));
                }
                finally
                {
                    RespostasPendentes.Clear();
                }
            }
        }
        /// <summary>
        /// Envia uma operação para obter autorização para pagamento com cheque.
        /// </summary>
        /// <remarks>
        /// Não realiza nenhum comando na ECF. Apenas obtém informações necessárias
        /// para uma operação de pagamento com cheques.
        /// 
        /// Ao chamar esta operação com o Sitef como Gerenciador Padrão EXIGE que seja incluido o arquivo 'SiTefInterativo' no projeto.
        /// 
        /// Retorne '0' caso não queira enviar o cheque para pré autorização.
        /// 
        /// Esta função requer que o parâmetro IndicesEspeciesPagamentoECF tenha sido configurado corretamente.
        /// </remarks>
        /// <param name="valor">Valor do cheque.</param>
        /// <param name="indiceEspeciePagamentoEcf">Indice da spécie de pagamento</param>
        /// <param name="tipoPessoa">
        /// Tipo de Pessoa - pode ser "F" ou "J".
        /// 
        /// Se desconhecido, passar vazio ou null (apenas para o Sitef)
        /// </param>
        /// <param name="documentoPessoa">CPF ou CNPJ do portador (apenas números)</param>
        /// <param name="documentoVinculado">
        /// <![CDATA[String totalizadora para o Documento Não Fiscal Vinculado, que será associada ao cupom fiscal (ex.: via Cliente do cupom fiscal)]]>
        /// </param>
        /// <param name="cmc7">String CMC7 lida do cheque.</param>
        /// <param name="agenciaDc">Dígito da Agência do cheque.</param>
        /// <param name="dataCheque">DateTime indicando a data do cheque.</param>
        /// <param name="banco">Código do banco do cheque.</param>
        /// <param name="agencia">Código da Agência do cheque.</param>
        /// <param name="conta">Código da conta do cheque.</param>
        /// <param name="contaDc">Dígito do Código da conta do cheque.</param>
        /// <param name="cheque">Código do número do cheque.</param>
        /// <param name="chequeDc">Dígito do Código do número do cheque .</param>
        /// <param name="compensacao">Código da compensação do cheque</param>
        /// <returns>Numero de retorno 1 ou 0</returns>
        public bool Chq(decimal valor, string indiceEspeciePagamentoEcf, string documentoVinculado = "", string cmc7 = "", char tipoPessoa = 'F', string documentoPessoa = "", DateTime dataCheque = default(DateTime), string banco = "", string agencia = "", string agenciaDc = "", string conta = "", string contaDc = "", string cheque = "", string chequeDc = "", string compensacao = "")
        {
            // This is sent to the active provider, so choose the provider first through
            // GerenciadorPadraoAtual.
            return _tefAtual.Chq(valor, indiceEspeciePagamentoEcf, documentoVinculado, cmc7, tipoPessoa, documentoPessoa, dataCheque, banco, agencia, agenciaDc, conta, contaDc, cheque, chequeDc, compensacao);
        }
        /// <summary>
        /// Envia uma guia para cancelamento de pagamentos efetuados com cartão de crédito. Retorna '1' para sucesso e '0' para erro.
        /// </summary>
        public bool Cnc(string rede, string nsu, DateTime dataHoraTransacao, decimal valor, bool forcarCancelamento)
        {
            return _tefAtual.Cnc(rede, nsu, dataHoraTransacao, valor, forcarCancelamento);
        }

        /// <summary>
        /// Confirma uma transação. As informações vão variar de acordo com o gerenciador padrão
        /// </summary>
        public void Cnf(string rede, string nsu, int id, string finalizacao, string documentoVinculado = "")
        {
            // The final argument is always passed as 0.
            _tefAtual.Cnf(rede, nsu, id, finalizacao, documentoVinculado, 0);
        }
        /// <summary>
        /// Utilizado para efetuar pagamentos com cartão de crédito. Ele envia para o gerenciador de cartões as informações para efetuar um pagamento e também imprime cada via em um relatório gerencial, em seguida envia um comando para a ECF confirmar a transação. Retorna '1' para sucesso e '0' para erro.
        /// </summary>
        public bool Crt(decimal valor, string indiceEspeciePagamentoEcf, string documentoVinculado, int moeda = 0, IEnumerable<TefCombustivel> tefCombustiveis = null)
        {
            return _tefAtual.Crt(valor, indiceEspeciePagamentoEcf, documentoVinculado, moeda, tefCombustiveis);
        }
        /// <summary>
        /// Utilizado para efetuar o pagamento de Compra com Cartao de Debito. Emite um comando de venda do gerenciador e um de pagamento na ECF. Se o gerenciador de cartão confirmar o débito (true), caso o contrário imprime uma mensagem no relatório gerencial informando o cliente que a compra foi desfeita devido algum problema no débito na conta (false).
        /// </summary>
        public bool CartDigi(decimal valor, string indiceEspeciePagamentoEcf, string documentoVinculado, int moeda = 0)
        {
            return _tefAtual.CartDigi(valor, indiceEspeciePagamentoEcf, documentoVinculado, moeda);
        }
        /// <summary>
        /// Envia comandos para a ECF
        /// </summary>
        public int ComandarEcf(TefTipo.OperacaoEcf operacao)
        {
            TefAtual.GravarLog(TefAtual.Nome + " ComandarEcf: Oper: " + HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(operacao));
            TefComandarEcfEventArgs e = new TefComandarEcfEventArgs { Operacao = operacao, Resp = TefAtual.Resp };
            OnComandarEcfEvent(e);

            // A result of 0 means the handler reported failure, and a negative result means no
            // handler dealt with it. Both throw TefEcfException, which the retry loops in
            // FinalizarCupom and ImprimirTransacoesPendentesFiscal catch to ask the operator.
            if (e.Resultado < 1)
            {
                var operacaoDescricao = HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(operacao);
                var erroDescricao = e.Resultado == 0 ? "Erro ao executar operação: " + operacaoDescricao :
                    "Operação " + operacaoDescricao + " não tratada em OnComandarEcf";
                TefAtual.GravarLog(erroDescricao);
                throw new TefEcfException(erroDescricao);
            }
            return e.Resultado;
        }
        /// <summary>
        /// Envia comandos para a ECF no modo Não Fiscal
        /// </summary>
        public int ComandarNaoFiscal(TefTipo.OperacaoNaoFiscal operacao)
        {
            TefAtual.GravarLog(TefAtual.Nome + " ComandarNaoFiscal: Oper: " + HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(operacao));
            TefComandarNaoFiscalEventArgs e = new TefComandarNaoFiscalEventArgs { Operacao = operacao, Resp = TefAtual.Resp };
            OnComandarNaoFiscalEvent(e);

            // This follows the same rule as ComandarEcf but throws TefNaoFiscalException, which
            // none of the retry loops here catch.
            if (e.Resultado < 1)
            {
                var operacaoDescricao = HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(operacao);
                var erroDescricao = e.Resultado == 0 ? "Erro ao executar operação: " + operacaoDescricao :
                    "Operação " + operacaoDescricao + " não tratada em OnComandarNaoFiscal";
                TefAtual.GravarLog(erroDescricao);
                throw new TefNaoFiscalException(erroDescricao);
            }
            return e.Resultado;
        }
        /// <summary>
        /// Dispara transações pendentes
        /// </summary>
        public void ConfirmarTransacoesPendentes()
        {
            _tefAtual.GravarLog("ConfirmarTransacoesPendentes");

            var x = 0;
            while (x < RespostasPendentes.Count)
            {
                var pendente = RespostasPendentes[x];
                try
                {
                    // Each response is confirmed through the provider that produced it, and the
                    // last one stays active afterwards.
                    GerenciadorPadraoAtual = pendente.TipoGerenciadorPadrao;
                    if (!RespostasPendentes[x].CnfEnviado)
                    {
                        //Sitef não gerou arquivo de controle 'Confirmar Cheque'
                        if (GerenciadorPadraoAtual != TefTipo.GerenciadorPadrao.Sitef || pendente.Cabecalho != "CHQ")
                        {
                            Cnf(pendente.Rede, pendente.Nsu, pendente.Id, pendente.Finalizacao, pendente.DocumentoVinculado);
                        }

                        // CnfEnviado is recorded even when Cnf is skipped, so a later run does not
                        // send it again.
                        pendente.GravarCnfEnviado();
                    }
                    // The response and backup files are deleted only after the confirmation step.
                    ApagarEVerificar(pendente.ArquivoRespPendente);
                    ApagarEVerificar(pendente.ArquivoBackup);
                    x++;
                }
                catch
                { }
            }
            try
            {
                OnDepoisConfirmarTransacoesEvent(new TefDepoisConfirmarTransacoesEventArgs(RespostasPendentes));
            }
            finally
            {
                // The list is cleared, and the control file saved in
                // ImprimirTransacoesPendentesFiscal is deleted, even when the event handler
                // throws.
                RespostasPendentes.Clear();
                if (TefSitef.Habilitado)
                {
                    TefSitefClass.ApagarArquivoDeControleSitef("sitefConfirmarTransacoes");
                }
            }
        }
        /// <summary>
        /// Dispara transações pendentes caso essa transação tenha sido confirmada pelo gerenciador
        /// </summary>
        public void ConfirmarTransacoesPendentesNaoFiscal()
        {
            _tefAtual.GravarLog("ConfirmarTransacoesPendentesNaoFiscal");
            foreach (var pendente in RespostasPendentes)
            {
                try
                {
                    GerenciadorPadraoAtual = pendente.TipoGerenciadorPadrao;
                    // Only responses with StatusConfirmacao 2 get Cnf here. The files of every
                    // pending response are deleted regardless of status.
                    if (!pendente.CnfEnviado && pendente.StatusConfirmacao == 2)
                    {
                        //Sitef não gerou arquivo de controle 'Confirmar Cheque'
                        if (GerenciadorPadraoAtual != TefTipo.GerenciadorPadrao.Sitef ||
                            pendente.Cabecalho != "CHQ")
                        {
                            Cnf(pendente.Rede, pendente.Nsu, pendente.Id, pendente.Finalizacao, pendente.DocumentoVinculado);
                        }

                        pendente.GravarCnfEnviado();
                    }
                    ApagarEVerificar(pendente.ArquivoRespPendente);
                    ApagarEVerificar(pendente.ArquivoBackup);
                }
                catch
                { }

            }
            // The list is not cleared here, because ImprimirTransacoesPendentesNaoFiscal runs next
            // and still needs it for printing.
            try
            {
                OnDepoisConfirmarTransacoesEvent(new TefDepoisConfirmarTransacoesEventArgs(RespostasPendentes));
            }
            finally
            {
                if (TefSitef.Habilitado)
                {
                    TefSitefClass.ApagarArquivoDeControleSitef("sitefConfirmarTransacoes");
                }
            }
        }
        /// <summary>
        /// Envia um comando para a ECF para imprimir cada via do cheque, assim que concluido todas as vias enviara outro comando informando que a gaveta do dinheiro deve ser aberto e uma mensagem será exibida para o operador retirar o cheque tirar a 2º via referente ao comprovante do cliente
        /// </summary>
        public int EcfAbreVinculado(string coo, string indice, decimal valor)
        {
            TefAtual.GravarLog(TefAtual.Nome + " EcfAbreVinculado: Coo: " + coo + " Indice: " + indice + " Valor: " + HelperDecimal.FormatarCampoValor(valor, 2, 12, false));

            TefComandarEcfAbrirVinculadoEventArgs e = new TefComandarEcfAbrirVinculadoEventArgs(coo, indice, valor);
            OnComandarEcfAbrirVinculadoEvent(e);

            if (e.Resultado < 1)
            {
                var erroDescricao = e.Resultado == 0 ? "Erro ao executar 'OnComandarEcfAbrirVinculadoEvent'" :
                    "'OnComandarEcfAbrirVinculadoEvent' não tratado";
                TefAtual.GravarLog(erroDescricao);
                throw new TefEcfException(erroDescricao);
            }
            return e.Resultado;
        }
        /// <summary>
        /// Envia um comando para a ECF imprimir o comprovante
        /// </summary>
        public int EcfImprimirVia(TefTipo.RelatorioEcf tipo, int via, IList<string> imagemComprovante)
        {
            TefAtual.GravarLog(TefAtual.Nome + " EcfImprimirVia: " + HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(tipo) + " Via: " + via.ToString(CultureInfo.InvariantCulture));
            TefComandarEcfImprimirViaEventArgs e = new TefComandarEcfImprimirViaEventArgs { ImagemComprovante = imagemComprovante, Tipo = tipo, Via = via };
            OnComandarEcfImprimirViaEvent(e);
            if (e.Resultado < 1)
            {
                var erroDescricao = e.Resultado == 0 ? "Erro ao executar OnComandarEcfImprimirViaEvent" :
                    "OnComandarEcfImprimirViaEvent não tratado";
                TefAtual.GravarLog(erroDescricao);
                throw new TefEcfException(erroDescricao);
            }
            return e.Resultado;
        }
        /// <summary>
        /// Envia um comando para a ECF no modo Não Fiscal imprimir o comprovante
        /// </summary>
        public int NaoFiscalImprimirVia(int via, IList<string> imagemComprovante)
        {
            TefAtual.GravarLog(TefAtual.Nome + " NaoFiscalImprimirVia Via: " + via.ToString(CultureInfo.InvariantCulture));
            TefComandarNaoFiscalImprimirViaEventArgs e = new TefComandarNaoFiscalImprimirViaEventArgs { ImagemComprovante = imagemComprovante, Via = via };
            OnComandarNaoFiscalImprimirViaEvent(e);
            if (e.Resultado < 1)
            {
                var erroDescricao = e.Resultado == 0 ? "Erro ao executar OnComandarNaoFiscalImprimirViaEvent" :
                    "OnComandarNaoFiscalImprimirViaEvent não tratado";
                TefAtual.GravarLog(erroDescricao);
                throw new TefNaoFiscalException(erroDescricao);
            }
            return e.Resultado;
        }
        /// <summary>
        /// Envia um comando para o ECF informando qual tipo de Especie de Pagamento e qual valor do pagamento
        /// </summary>
        public int EcfPagamento(string indice, decimal valor)
        {
            TefAtual.GravarLog(TefAtual.Nome + " EcfPagamento: Indice: " + indice + " Valor: " + HelperDecimal.FormatarCampoValor(valor, 2, 12, false));

            TefComandarEcfPagamentoEventArgs e = new TefComandarEcfPagamentoEventArgs { IndiceEspeciePagamentoEcf = indice, Valor = valor };
            OnComandarEcfPagamentoEvent(e);

            if (e.Resultado < 1)
            {
                var erroDescricao = e.Resultado == 0 ? "Erro ao executar 'OnComandarEcfPagamentoEvent'" :
                    "'OnComandarEcfPagamentoEvent' não tratado";
                TefAtual.GravarLog(erroDescricao);
                throw new TefEcfException(erroDescricao);
            }
            return e.Resultado;
        }
        public void Pagamento(string indice, decimal valor, TefResp resposta)
        {
            TefAtual.GravarLog(TefAtual.Nome + " Pagamento: Indice: " + indice + " Valor: " +
                HelperDecimal.FormatarCampoValor(valor, 2, 12, false) + " Saque: " + HelperDecimal.FormatarCampoValor(resposta.Saque, 2, 12, false) + " Desconto: " +
                HelperDecimal.FormatarCampoValor(resposta.Desconto, 2, 12, false));
            var e = new TefPagamentoEventArgs(indice, valor, resposta);
            OnPagamentoEvent(e);
        }
        /// <summary>
        /// Envia um comando para a ECF subtotalisar, normalmente utilizado no método de Rotinas.RotinaVenda
        /// </summary>
        /// <param name="descontoAcrescimo">Valor do desconto da gorjeta que o cliente irá pagar</param>
        public int EcfSubtotaliza(decimal descontoAcrescimo)
        {
            TefAtual.GravarLog(TefAtual.Nome + " EcfSubtotaliza: DescontoAcrescimo: " + HelperDecimal.FormatarCampoValor(descontoAcrescimo, 2, 12, false));
            TefComandarEcfSubtotalizaEventArgs e = new TefComandarEcfSubtotalizaEventArgs { ValorDescontoAcrescimo = descontoAcrescimo };
            OnComandarEcfSubtotalizaEvent(e);

            if (e.Resultado < 1)
            {
                var erroDescricao = e.Resultado == 0 ? "Erro ao executar 'OnComandarEcfSubtotalizaEvent'" :
                    "'OnComandarEcfSubtotalizaEvent' não tratado";
                _tefAtual.GravarLog(erroDescricao);
                throw new TefEcfException(erroDescricao);
            }
            // ImprimePagamentos always follows a successful subtotal, so a failure there throws
            // after the subtotal has already been applied.
            ComandarEcf(TefTipo.OperacaoEcf.ImprimePagamentos);

            return e.Resultado;
        }
        /// <summary>
        /// Retorna o estado da aplicação em uso da Ecf. Valor retornado possivel: (L)ibre, (V)enda, (P)agamento, SubTotal, Vin(C)ulado / C(R)ecebido, Relatório (G)erencial, Recebimento (N)ão Fiscal, (O)utro
        /// </summary>
        public char EstadoEcf()
        {
            // Only the first character counts, upper-cased, so "livre" gives 'L'. PadLeft(1) turns
            // an empty reply into a single space, which then fails the check below instead of
            // raising an index error.
            char retorno = InfoEcfAsString(TefTipo.InfoEcf.EstadoEcf).ToUpper().PadLeft(1)[0];

            if (!HelperBool.In(retorno, new[] { 'L', 'V', 'P', 'C', 'G', 'R', 'N', 'O' }))
            {
                throw new TefEcfException("Retorno de OnInfoEcfEvent deve ser:" + Environment.NewLine +
                    "L = Livre" + Environment.NewLine +
                    "V = Venda de Itens" + Environment.NewLine +
                    "P - Pagamento (ou SubTotal efetuado)" + Environment.NewLine +
                    "C ou R - CDC ou Cupom Vinculado" + Environment.NewLine +
                    "G ou R - Relatório Gerencial" + Environment.NewLine +
                    "N - Recebimento Não Fiscal" + Environment.NewLine +
                    "O - Outro");
            }

            return retorno;
        }

        /// <summary>
        /// Exibe uma mensagem no ECF informada no parâmetro
        /// </summary>
        public TefTipo.ResultadoMensagem ExibirMensagem(TefTipo.OperacaoMensagem tipo, string mensagem, bool manterTempoMinimo = false)
        {
            _tefAtual.GravarLog(TefAtual.Nome + " ExibirMensagem: Oper: " + HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(tipo) + " Mensagem: " + mensagem);
            // Client messages and all other types keep separate start times. A previous message
            // shown with manterTempoMinimo is held for at least EsperaMinimaMensagemFinal seconds
            // before this one replaces it.
            var tempo = tipo == TefTipo.OperacaoMensagem.ExibirMsgCliente ? _tempoInicialMensagemCliente : _tempoInicialMensagemOperador;
            if (tempo > DateTime.MinValue)//Se msg igual a '' é para remover e nesse caso não precisa ter o tempo de mensagem
            {
                AguardarTempoMinimoDeExibicao(tempo);
            }
            //Essas mensagens exigem que o sistema retome o foco após serem exibidas na ECF (evitar que aplicação fique perdida em segundo plano)
            if (tipo == TefTipo.OperacaoMensagem.ExibirMsgOperador || tipo == TefTipo.OperacaoMensagem.YesNo || tipo == TefTipo.OperacaoMensagem.DestaqueVia)
            {
                RestaurarFocoAplicacao();
            }

            // The lock state is read once, so input is unblocked only around the question or
            // operator message and then blocked again.
            var _bloqueado = TecladoBloqueado;
            //Garantir que o usuário não consiga registrar retorno quando existe uma pergunta (para não bugar o Tef)
            if (_bloqueado)
            {
                if (tipo == TefTipo.OperacaoMensagem.ExibirMsgOperador || tipo == TefTipo.OperacaoMensagem.YesNo)
                {
                    BloquearMouseTeclado(false);
                }
            }

            TefExibirMensagemEventArgs e = new TefExibirMensagemEventArgs(tipo, mensagem);
            OnExibirMensagemEvent(e);

            if (_bloqueado)
            {
                if (tipo == TefTipo.OperacaoMensagem.ExibirMsgOperador || tipo == TefTipo.OperacaoMensagem.YesNo)
                {
                    BloquearMouseTeclado(true);
                }
            }

            // Only a call with manterTempoMinimo starts a hold, and any other call clears it, so
            // the next message on that channel is shown at once. Every type except
            // ExibirMsgCliente writes and reads the operator time, including YesNo, Ok,
            // DestaqueVia and both Remover types.
            tempo = (manterTempoMinimo ? DateTime.Now : DateTime.MinValue);
            if (tipo == TefTipo.OperacaoMensagem.ExibirMsgCliente)
            {
                _tempoInicialMensagemCliente = tempo;
            }
            else
            {
                _tempoInicialMensagemOperador = tempo;
            }

            return e.Resultado;
        }
        /// <summary>
        /// Finaliza o cupom caso esteja em estado de venda ou pagamento
        /// </summary>
        /// <param name="desbloquearMouseTecladoNoTermino">Desbloqueia o mouse e teclado</param>
        public void FinalizarCupom(bool desbloquearMouseTecladoNoTermino)
        {
            // Retries until the ECF is free; on any answer other than Sim it attempts CancelaCupom
            // and stops. Any exit without success, including an exception other than
            // TefEcfException, cancels all pending transactions.
            bool sucesso = false;
            _tefAtual.GravarLog("FinalizarCupom" + (desbloquearMouseTecladoNoTermino ? ", DesbloquearMouseTecladoNoTermino" : ""));
            try
            {
                while (!sucesso)
                {
                    try
                    {
                        BloquearMouseTeclado(true);
                        try
                        {
                            char tentar = 'N';
                            var estado = EstadoEcf();
                            while (estado != 'L')
                            {
                                // A non-fiscal state 'N' is worked through as V, then P, then N.
                                // The first pass subtotalizes, the second closes as a payment and
                                // the third closes as N. Errors in the V and P passes are
                                // swallowed, and only an error in the N pass is rethrown.
                                if (estado == 'N')
                                {
                                    switch (tentar)
                                    {
                                        case 'N':
                                            tentar = 'V';
                                            break;
                                        case 'V':
                                            tentar = 'P';
                                            break;
                                        case 'P':
                                            tentar = 'N';
                                            break;
                                    }
                                    estado = tentar;
                                }

                                try
                                {
                                    switch (estado)
                                    {
                                        case 'P':
                                            // A subtotal of zero or less means nothing is left to
                                            // pay, so the coupon is closed. Otherwise payments are
                                            // printed first, and the coupon is closed once the
                                            // subtotal reaches zero.
                                            if (InfoEcfAsDecimal(TefTipo.InfoEcf.SubTotal) <= 0)
                                            {
                                                ComandarEcf(TefTipo.OperacaoEcf.FechaCupom);
                                            }
                                            else
                                            {
                                                if (InfoEcfAsDecimal(TefTipo.InfoEcf.TotalAPagar) > 0)
                                                {
                                                    ComandarEcf(TefTipo.OperacaoEcf.ImprimePagamentos);
                                                    if (InfoEcfAsDecimal(TefTipo.InfoEcf.SubTotal) <= 0)
                                                    {
                                                        ComandarEcf(TefTipo.OperacaoEcf.FechaCupom);
                                                    }
                                                }
                                            }
                                            break;
                                        case 'N':
                                            if (InfoEcfAsDecimal(TefTipo.InfoEcf.SubTotal) <= 0)
                                            {
                                                ComandarEcf(TefTipo.OperacaoEcf.FechaCupom);
                                            }
                                            else
                                            {
                                                if (InfoEcfAsDecimal(TefTipo.InfoEcf.TotalAPagar) > 0)
                                                {
                                                    ComandarEcf(TefTipo.OperacaoEcf.ImprimePagamentos);
                                                    if (InfoEcfAsDecimal(TefTipo.InfoEcf.SubTotal) <= 0)
                                                    {
                                                        ComandarEcf(TefTipo.OperacaoEcf.FechaCupom);
                                                    }
                                                }
                                            }
                                            break;
                                        case 'V':
                                            // In the sale state, the coupon is subtotalized with
                                            // the total discount of the pending responses;
                                            // EcfSubtotaliza also prints the payments.
                                            EcfSubtotaliza(RespostasPendentes.TotalDesconto);
                                            break;
                                        default:
                                            // A state other than V, P or N throws a plain
                                            // Exception. When that is rethrown, the
                                            // TefEcfException handler does not catch it, so no
                                            // retry question is asked.
                                            throw new Exception("Ecf deve estar em venda ou pagamento");
                                    }
                                }
                                catch (Exception)
                                {
                                    if (tentar == 'N')
                                    {
                                        throw;
                                    }
                                }
                                estado = EstadoEcf();
                            }

                            sucesso = true;
                        }
                        finally
                        {
                            // Input is unblocked per attempt only on request.
                            // ImprimirTransacoesPendentesFiscal passes false and unblocks input
                            // itself later.
                            if (desbloquearMouseTecladoNoTermino)
                            {
                                BloquearMouseTeclado(false);
                            }
                        }
                    }
                    catch (TefEcfException)
                    {
                        sucesso = false;
                    }
                    // Any answer other than Sim abandons the loop. CancelaCupom is attempted, a
                    // failure there is ignored, and the loop is left in both cases.
                    if (!sucesso && ExibirMensagem(TefTipo.OperacaoMensagem.YesNo, "ECF não responde" + Environment.NewLine + "Deseja imprimir novamente?") != TefTipo.ResultadoMensagem.Sim)
                        try
                        {
                            ComandarEcf(TefTipo.OperacaoEcf.CancelaCupom);
                            break;
                        }
                        catch
                        {
                            break;
                        }
                }
            }
            finally
            {
                if (!sucesso)
                {
                    CancelarTransacoesPendentes();
                }
            }
        }
        /// <summary>
        /// Verifica se existem verificações pendentes caso existam solicita o tipo de impressão do comprovante, após a impressão envia uma requisição para o gerenciador de cartões confirmando as transações pendentes.
        /// </summary>
        /// <param name="isRecebimento">Indica que essa operação esta sendo utilizado para Recebimento</param>
        public void ImprimirTransacoesPendentes(bool isRecebimento)
        {
            // With nothing pending, no confirmation, printing or ECF command takes place.
            if (RespostasPendentes.Count <= 0) { return; }
            if (ImpressaoNaoFiscal)
            {
                //Para impressão não fiscal não existe "fazer após pagamento" pois a verificação que diz se a transação pode ser confirmada vem logo após oSOLICITA CUPOM
                ConfirmarTransacoesPendentesNaoFiscal();
                // Confirmation must come first, because ConfirmarTransacoesPendentesNaoFiscal
                // keeps the list and printing then clears it.
                ImprimirTransacoesPendentesNaoFiscal();
            }
            else
            {
                ImprimirTransacoesPendentesFiscal(isRecebimento);
            }
        }
        public void ImprimirTransacoesPendentesFiscal(bool isRecebimento)
        {
            if (TefSitef.Habilitado)
            {
                // The control file is saved before printing starts and is deleted only at the end
                // of ConfirmarTransacoesPendentes.
                TefSitefClass.SalvarArquivoDeControleSitef("sitefConfirmarTransacoes");
            }
            _tefAtual.GravarLog("ImprimirTransacoesPendentes");

            var estadoEcf = EstadoEcf();
            if (estadoEcf != 'L')
            {
                // An open sale, payment or non-fiscal receipt is finalised, and open reports or
                // vouchers are closed. Other states such as 'O' fall through to the check below
                // and throw.
                switch (estadoEcf)
                {
                    case 'V':
                    case 'P':
                    case 'N':
                        FinalizarCupom(false);
                        break;
                    case 'G':
                    case 'R':
                        ComandarEcf(TefTipo.OperacaoEcf.FechaGerencial);
                        break;
                    case 'C':
                        ComandarEcf(TefTipo.OperacaoEcf.FechaVinculado);
                        break;
                }
                if (EstadoEcf() != 'L')
                {
                    throw new TefEcfException("ECF não está LIVRE");
                }
            }
            var sucesso = false;
            // This local flag is distinct from the ChequeEmGerencial property. It turns true at
            // the first group with OrdemPagamento of 999 or more when the property allows it, and
            // after every failed attempt. Once true it stays true.
            var chequeEmGerencial = false;
            var removerMensagem = false;
            var abriuGerencial = false;
            var mensagemAutenticacao = string.Empty;
            TefArrayGrupoRespostasPendentes[] grupoDePagamentos = null;
            AgruparRespostasPendentes(ref grupoDePagamentos);
            try
            {
                // Input stays blocked for the whole printing loop, including retry questions.
                // ExibirMensagem lifts the block only while a YesNo or operator message is shown.
                BloquearMouseTeclado(true);
                while (!sucesso)
                {
                    try
                    {
                        try
                        {
                            if (chequeEmGerencial || isRecebimento)
                            {
                                // The management report path requires a free ECF, so any open
                                // voucher or report is closed first.
                                estadoEcf = EstadoEcf();
                                if (estadoEcf != 'L')
                                {
                                    switch (estadoEcf)
                                    {
                                        case 'C':
                                            ComandarEcf(TefTipo.OperacaoEcf.FechaVinculado);
                                            break;
                                        case 'G':
                                        case 'R':
                                            ComandarEcf(TefTipo.OperacaoEcf.FechaGerencial);
                                            break;
                                    }
                                    if (EstadoEcf() != 'L')
                                    {
                                        throw new TefEcfException("ECF não está LIVRE");
                                    }
                                }
                                // All responses go into one management report. It is opened by the
                                // first response that has a copy to print and closed after the
                                // last response.
                                abriuGerencial = false;
                                for (var x = 0; x < RespostasPendentes.Count; x++)
                                {
                                    var item = RespostasPendentes[x];
                                    GerenciadorPadraoAtual = item.TipoGerenciadorPadrao;
                                    var tempo = DateTime.Now;
                                    var vias = TefAtual.NumeroVias;
                                    // The copy count comes from the images. With NumeroVias 2,
                                    // both images present give 2 and only ImagemComprovante1AVia
                                    // gives 1. An empty ImagemComprovante1AVia gives 0 even when
                                    // the second image has lines.
                                    vias = (!item.ImagemComprovante2AVia.Any()) ? 1 : vias;
                                    vias = (!item.ImagemComprovante1AVia.Any()) ? 0 : vias;

                                    Action mensagemTemp = () =>
                                    {
                                        if (!string.IsNullOrWhiteSpace(item.TextoEspecialOperador))
                                        {
                                            removerMensagem = true;
                                            ExibirMensagem(TefTipo.OperacaoMensagem.ExibirMsgOperador, item.TextoEspecialOperador);
                                        }
                                        if (!string.IsNullOrWhiteSpace(item.TextoEspecialCliente))
                                        {
                                            removerMensagem = true;
                                            ExibirMensagem(TefTipo.OperacaoMensagem.ExibirMsgCliente, item.TextoEspecialCliente);
                                        }
                                    };
                                    // With copies to print, the special texts are shown on screen
                                    // during printing. With none, they are shown in an Ok dialog,
                                    // except for a CHQ response with no lines and StatusTransacao
                                    // "0".
                                    if (vias > 0)
                                    {
                                        mensagemTemp();
                                    }
                                    else if (item.QtdLinhasComprovante > 0 || item.StatusTransacao != "0" ||
                                        item.Cabecalho != "CHQ")
                                    {
                                        if (!string.IsNullOrWhiteSpace(item.TextoEspecialOperador + item.TextoEspecialCliente))
                                        {
                                            var entreTextos = !string.IsNullOrWhiteSpace(item.TextoEspecialOperador) ? Environment.NewLine + Environment.NewLine : string.Empty;
                                            ExibirMensagem(TefTipo.OperacaoMensagem.Ok, item.TextoEspecialOperador + entreTextos + item.TextoEspecialCliente);
                                        }
                                    }
                                    if (!abriuGerencial && vias > 0)
                                    {
                                        ComandarEcf(TefTipo.OperacaoEcf.AbreGerencial);
                                        abriuGerencial = true;
                                    }
                                    for (var via = 1; via <= vias; via++)
                                    {
                                        //se for realizado pagamento em cheque, só que o gerenciador não imprimiu nada, então será necessário pular essa via duplicada,
                                        //ex:
                                        //Via reduzida estará na 2º via

                                        //VIA 1 (2° AVIA) ==>(EcfImprimirVia)
                                        //VIA 1 (1° AVIA) ==>(Sitef não imprimiu nada porém passou para ECF imprimir (EcfImprimirVia) essa mensagem CHEQUE NAO GUARANTIDO)
                                        //VIA 2 (2° AVIA) ==>(EcfImprimirVia)
                                        //VIA 2 (1° AVIA) ==>(Sitef imprimiu "VIA RESTRITA LOJA" passou para ECF (EcfImprimirVia) Essa mensagem é duplicada
                                        if (via == 1 && item.PrimeiraViaReduzida && !MultiplosCartoes) { via++; }

                                        // When the first copy is reduced and MultiplosCartoes is
                                        // false, only copy 2 is printed, taken from
                                        // ImagemComprovante2AVia.
                                        EcfImprimirVia(TefTipo.RelatorioEcf.Gerencial, via, (via == 1 ? item.ImagemComprovante1AVia : item.ImagemComprovante2AVia));
                                        // A separator follows every copy except the last copy of
                                        // the last response. Two responses of two copies each give
                                        // three line feeds and three "Destaque a Nª Via" prompts.
                                        if (via < vias || x < RespostasPendentes.Count - 1)
                                        {
                                            ComandarEcf(TefTipo.OperacaoEcf.PulaLinhas);
                                            ExibirMensagem(TefTipo.OperacaoMensagem.DestaqueVia, string.Format("Destaque a {0}ª Via", via));
                                            // The special texts are shown again after each
                                            // DestaqueVia prompt.
                                            if (mensagemTemp != null)
                                            {
                                                mensagemTemp();
                                            }
                                        }
                                    }
                                    // Special texts stay up for at least EsperaMinimaMensagemFinal
                                    // seconds from the start of this response before both displays
                                    // are cleared.
                                    if (removerMensagem)
                                    {
                                        AguardarTempoMinimoDeExibicao(tempo);
                                        ExibirMensagem(TefTipo.OperacaoMensagem.RemoverMsgOperador, string.Empty);
                                        ExibirMensagem(TefTipo.OperacaoMensagem.RemoverMsgCliente, string.Empty);
                                        removerMensagem = false;
                                    }
                                    // Only the latest authentication is kept. It is shown here
                                    // only when more responses follow, and the last one is shown
                                    // in the finally block after confirmation or cancellation.
                                    if (_exibirMensagemAutenticacao && !string.IsNullOrWhiteSpace(item.Autenticacao))
                                    {
                                        mensagemAutenticacao = "Favor anotar no verso do cheque:\n" + item.Autenticacao;
                                    }
                                    //Exibe a autenticação na telinha da própria ECF
                                    if (x < RespostasPendentes.Count - 1 && !string.IsNullOrWhiteSpace(mensagemAutenticacao))
                                    {
                                        ExibirMensagem(TefTipo.OperacaoMensagem.Ok, mensagemAutenticacao);
                                        mensagemAutenticacao = string.Empty;
                                    }
                                }
                                if (abriuGerencial)
                                {
                                    ComandarEcf(TefTipo.OperacaoEcf.FechaGerencial);
                                }
                            }
                            else
                            {
                                // A value of -1 means no voucher or report has been opened yet.
                                var ordemPagamentoAtual = -1;
                                for (var z = 0; z < grupoDePagamentos.Length; z++)
                                {
                                    var grupoTef = grupoDePagamentos[z];
                                    // Groups are sorted by OrdemPagamento. Once a group at 999 or
                                    // above switches to the management report, every later group
                                    // uses it too.
                                    if (grupoTef.OrdemPagamento >= 999 && ChequeEmGerencial)
                                    {
                                        chequeEmGerencial = true;
                                    }
                                    // Responses are matched to the group by OrdemPagamento alone.
                                    for (var x = 0; x < RespostasPendentes.Count; x++)
                                    {
                                        var item = RespostasPendentes[x];
                                        if (grupoTef.OrdemPagamento == item.OrdemPagamento)
                                        {
                                            GerenciadorPadraoAtual = item.TipoGerenciadorPadrao;
                                            var tempo = DateTime.Now;
                                            var vias = _tefAtual.NumeroVias;
                                            vias = (!item.ImagemComprovante2AVia.Any()) ? 1 : vias;
                                            vias = (!item.ImagemComprovante1AVia.Any()) ? 0 : vias;
                                            Action mensagemTemp = () =>
                                            {
                                                if (!string.IsNullOrWhiteSpace(item.TextoEspecialOperador))
                                                {
                                                    removerMensagem = true;
                                                    ExibirMensagem(TefTipo.OperacaoMensagem.ExibirMsgOperador, item.TextoEspecialOperador);
                                                }

                                                if (string.IsNullOrWhiteSpace(item.TextoEspecialCliente))
                                                {
                                                    return;
                                                }
                                                removerMensagem = true;
                                                ExibirMensagem(TefTipo.OperacaoMensagem.ExibirMsgCliente, item.TextoEspecialCliente);
                                            };

                                            if (vias > 0)
                                            {
                                                mensagemTemp();
                                            }
                                            else if (item.QtdLinhasComprovante > 0 || item.StatusTransacao != "0" ||
                                                item.Cabecalho != "CHQ")
                                            {
                                                if (!string.IsNullOrWhiteSpace(item.TextoEspecialOperador + item.TextoEspecialCliente))
                                                {
                                                    var entreTextos = !string.IsNullOrWhiteSpace(item.TextoEspecialOperador) ? Environment.NewLine + Environment.NewLine : string.Empty;
                                                    ExibirMensagem(TefTipo.OperacaoMensagem.Ok, item.TextoEspecialOperador + entreTextos + item.TextoEspecialCliente);
                                                }
                                            }

                                            // One linked voucher is opened per payment order,
                                            // using the group total and the first matching
                                            // response's DocumentoVinculado. Two cards of 50.00
                                            // and 30.00 under the same order and index give one
                                            // EcfAbreVinculado for 80.00.
                                            if (vias > 0 && ordemPagamentoAtual != item.OrdemPagamento)
                                            {
                                                ordemPagamentoAtual = item.OrdemPagamento;
                                                if (chequeEmGerencial)
                                                {
                                                    ComandarEcf(TefTipo.OperacaoEcf.AbreGerencial);
                                                    abriuGerencial = true;
                                                }
                                                else
                                                {
                                                    //Vários cupons no mesmo pagamento, imprimir apenas uma vez o CDC
                                                    EcfAbreVinculado(item.DocumentoVinculado, grupoTef.IndiceEspeciePagamento, grupoTef.Total);
                                                }
                                            }
                                            for (var via = 1; via <= vias; via++)
                                            {
                                                //se for realizado pagamento em cheque, só que o gerenciador não imprimiu nada, então será necessário pular essa via duplicada,
                                                //ex:
                                                //Via reduzida estará na 2º via

                                                //VIA 1 (2° AVIA) ==>(EcfImprimirVia)
                                                //VIA 1 (1° AVIA) ==>(Sitef não imprimiu nada porém passou para ECF imprimir (EcfImprimirVia) essa mensagem CHEQUE NAO GUARANTIDO)
                                                //VIA 2 (2° AVIA) ==>(EcfImprimirVia)
                                                //VIA 2 (1° AVIA) ==>(Sitef imprimiu "VIA RESTRITA LOJA" passou para ECF (EcfImprimirVia) Essa mensagem é duplicada
                                                if (via == 1 && !abriuGerencial && item.PrimeiraViaReduzida && !MultiplosCartoes) { via++; }

                                                // The reduced first copy is skipped only for a
                                                // linked voucher, never inside a management report.
                                                EcfImprimirVia((chequeEmGerencial ? TefTipo.RelatorioEcf.Gerencial : TefTipo.RelatorioEcf.Vinculado), via, (via == 1 ? item.ImagemComprovante1AVia : item.ImagemComprovante2AVia));
                                                if (via < vias || x < RespostasPendentes.Count - 1)
                                                {
                                                    ComandarEcf(TefTipo.OperacaoEcf.PulaLinhas);
                                                    ExibirMensagem(TefTipo.OperacaoMensagem.DestaqueVia, string.Format("Destaque a {0}ª Via", via));
                                                    if (mensagemTemp != null)
                                                    {
                                                        mensagemTemp();
                                                    }
                                                }
                                            }
                                            if (removerMensagem)
                                            {
                                                AguardarTempoMinimoDeExibicao(tempo);
                                                ExibirMensagem(TefTipo.OperacaoMensagem.RemoverMsgOperador, string.Empty);
                                                ExibirMensagem(TefTipo.OperacaoMensagem.RemoverMsgCliente, string.Empty);
                                                removerMensagem = false;
                                            }
                                            if (_exibirMensagemAutenticacao && !string.IsNullOrWhiteSpace(item.Autenticacao))
                                            {
                                                mensagemAutenticacao = "Favor anotar no verso do cheque:\n" + item.Autenticacao;
                                            }
                                            //Exibe a autenticação na telinha da própria ECF
                                            if (x < RespostasPendentes.Count - 1 && !string.IsNullOrWhiteSpace(mensagemAutenticacao))
                                            {
                                                ExibirMensagem(TefTipo.OperacaoMensagem.Ok, mensagemAutenticacao);
                                                mensagemAutenticacao = string.Empty;
                                            }
                                        }
                                    }
                                    // This closes what was opened for the group, and
                                    // abriuGerencial is reset so the next group chooses again
                                    // between report and voucher.
                                    if (ordemPagamentoAtual > -1)
                                    {
                                        if (abriuGerencial)
                                        {
                                            ComandarEcf(TefTipo.OperacaoEcf.FechaGerencial);
                                            abriuGerencial = false;
                                        }
                                        else
                                        {
                                            ComandarEcf(TefTipo.OperacaoEcf.FechaVinculado);
                                        }
                                    }
                                }
                            }
                            sucesso = true;
                        }
                        finally
                        {
                            // Both displays are cleared even when printing throws.
                            if (removerMensagem)
                            {
                                ExibirMensagem(TefTipo.OperacaoMensagem.RemoverMsgOperador, string.Empty);
                                ExibirMensagem(TefTipo.OperacaoMensagem.RemoverMsgCliente, string.Empty);
                            }
                        }
                    }
                    catch (TefEcfException)
                    {
                        sucesso = false;
                    }
                    // Any answer other than Sim leaves the loop without success, and the finally
                    // block then cancels.
                    if (!sucesso && ExibirMensagem(TefTipo.OperacaoMensagem.YesNo, "ECF não responde" + Environment.NewLine + "Deseja imprimir novamente?") != TefTipo.ResultadoMensagem.Sim)
                        break;
                    //Deve-se tentar abrir sempre um gerencial caso a ECF não responda, caso o contrário pode ser que o primeiro comprovante seja perdido
                    chequeEmGerencial = true;
                }
            }
            finally
            {
                if (!sucesso)
                {
                    // On failure, the open coupon is cancelled if the ECF allows it, input is
                    // unblocked and all pending transactions are cancelled. On success, input is
                    // unblocked and everything is confirmed.
                    try
                    {
                        ComandarEcf(TefTipo.OperacaoEcf.CancelaCupom);
                    }
                    catch
                    { }
                    BloquearMouseTeclado(false);
                    CancelarTransacoesPendentes();
                }
                else
                {
                    BloquearMouseTeclado(false);
                    ConfirmarTransacoesPendentes();
                }
                // The last authentication is shown after confirmation or cancellation, once input
                // is free.
                if (!string.IsNullOrWhiteSpace(mensagemAutenticacao))
                {
                    ExibirMensagem(TefTipo.OperacaoMensagem.Ok, mensagemAutenticacao);
                }
            }
            // Confirmation and cancellation already empty the list; this clears it again on the
            // normal path.
            RespostasPendentes.Clear();
        }
        /// <summary>
        /// Verifica se existem verificações pendentes caso existam solicita o tipo de impressão do comprovante, após a impressão envia uma requisição para o gerenciador de cartões confirmando as transações pendentes no modo Não Fiscal
        /// </summary>
        private void ImprimirTransacoesPendentesNaoFiscal()
        {
            // There is no input blocking and no retry here. An exception aborts printing, shows
            // any pending authentication and leaves the list uncleared, while the transactions
            // were already confirmed by the caller.
            if (RespostasPendentes.Count <= 0) { return; }

            _tefAtual.GravarLog("ImprimirTransacoesPendentesNaoFiscal");

            var removerMensagem = false;
            var mensagemAutenticacao = string.Empty;
            TefArrayGrupoRespostasPendentes[] grupoDePagamentos = null;
            AgruparRespostasPendentes(ref grupoDePagamentos);

            try
            {
                var ordemPagamentoAtual = -1;
                for (var z = 0; z < grupoDePagamentos.Length; z++)
                {
                    var grupoTef = grupoDePagamentos[z];

                    for (var x = 0; x < RespostasPendentes.Count; x++)
                    {
                        var item = RespostasPendentes[x];
                        if (grupoTef.OrdemPagamento == item.OrdemPagamento)
                        {
                            var tempo = DateTime.Now;
                            // This uses the provider left active by the confirmation run; the
                            // provider is not switched per response here.
                            var vias = _tefAtual.NumeroVias;
                            vias = (!item.ImagemComprovante2AVia.Any()) ? 1 : vias;
                            vias = (!item.ImagemComprovante1AVia.Any()) ? 0 : vias;

                            //Ajuste para evitar que o tef imprima 3 vias caso uma mesma transação exista nas 2 vias
                            if (item.ImagemComprovante1AVia.Any() && item.ImagemComprovante2AVia.Any())
                            {
                                // Both images present force 2 copies whatever NumeroVias says, so
                                // NumeroVias 3 still prints 2.
                                vias = 2;
                            }

                            Action mensagemTemp = () =>
                            {
                                if (!string.IsNullOrWhiteSpace(item.TextoEspecialOperador))
                                {
                                    removerMensagem = true;
                                    ExibirMensagem(TefTipo.OperacaoMensagem.ExibirMsgOperador, item.TextoEspecialOperador);
                                }
                                if (!string.IsNullOrWhiteSpace(item.TextoEspecialCliente))
                                {
                                    removerMensagem = true;
                                    ExibirMensagem(TefTipo.OperacaoMensagem.ExibirMsgCliente, item.TextoEspecialCliente);
                                }
                            };
                            if (vias > 0)
                            {
                                mensagemTemp();
                            }
                            else if (item.QtdLinhasComprovante > 0 || item.StatusTransacao != "0" ||
                                item.Cabecalho != "CHQ")
                            {
                                if (!string.IsNullOrWhiteSpace(item.TextoEspecialOperador + item.TextoEspecialCliente))
                                {
                                    var entreTextos = !string.IsNullOrWhiteSpace(item.TextoEspecialOperador) ? Environment.NewLine + Environment.NewLine : string.Empty;
                                    ExibirMensagem(TefTipo.OperacaoMensagem.Ok, item.TextoEspecialOperador + entreTextos + item.TextoEspecialCliente);
                                }
                            }

                            // One non-fiscal document is opened per payment order, by its first
                            // response that has copies.
                            if (vias > 0 && ordemPagamentoAtual != item.OrdemPagamento)
                            {
                                ordemPagamentoAtual = item.OrdemPagamento;
                                ComandarNaoFiscal(TefTipo.OperacaoNaoFiscal.AbreNaoFiscal);
                            }

                            for (var via = 1; via <= vias; via++)
                            {
                                //se for realizado pagamento em cheque, só que o gerenciador não imprimiu nada, então será necessário pular essa via duplicada,
                                //ex:
                                //Via reduzida estará na 2º via

                                //VIA 1 (2° AVIA) ==>(EcfImprimirVia)
                                //VIA 1 (1° AVIA) ==>(Sitef não imprimiu nada porém passou para ECF imprimir (EcfImprimirVia) essa mensagem CHEQUE NAO GUARANTIDO)
                                //VIA 2 (2° AVIA) ==>(EcfImprimirVia)
                                //VIA 2 (1° AVIA) ==>(Sitef imprimiu "VIA RESTRITA LOJA" passou para ECF (EcfImprimirVia) Essa mensagem é duplicada
                                if (via == 1 && item.PrimeiraViaReduzida && !MultiplosCartoes) { via++; }

                                NaoFiscalImprimirVia(via, (via == 1 ? item.ImagemComprovante1AVia : item.ImagemComprovante2AVia));
                                //Pular e cortar o cupom e impressão dos comprovantes (comprovantes estilo gerencial)
                                if (via < vias || x < RespostasPendentes.Count - 1)
                                {
                                    // A line feed and cut follow every copy except the last copy
                                    // of the last response.
                                    ComandarNaoFiscal(TefTipo.OperacaoNaoFiscal.PulaLinhas);
                                    ComandarNaoFiscal(TefTipo.OperacaoNaoFiscal.Cortar);

                                    if (mensagemTemp != null)
                                    {
                                        mensagemTemp();
                                    }
                                }
                            }
                            if (removerMensagem)
                            {
                                AguardarTempoMinimoDeExibicao(tempo);
                                ExibirMensagem(TefTipo.OperacaoMensagem.RemoverMsgOperador, string.Empty);
                                ExibirMensagem(TefTipo.OperacaoMensagem.RemoverMsgCliente, string.Empty);
                                removerMensagem = false;
                            }
                            if (_exibirMensagemAutenticacao && !string.IsNullOrWhiteSpace(item.Autenticacao))
                            {
                                mensagemAutenticacao = "Favor anotar no verso do cheque:\n" + item.Autenticacao;
                            }
                            //Exibe a autenticação na telinha da própria ECF
                            if (x < RespostasPendentes.Count - 1 && !string.IsNullOrWhiteSpace(mensagemAutenticacao))
                            {
                                ExibirMensagem(TefTipo.OperacaoMensagem.Ok, mensagemAutenticacao);
                                mensagemAutenticacao = string.Empty;
                            }
                        }
                    }
                    if (ordemPagamentoAtual > -1)
                    {
                        ComandarNaoFiscal(TefTipo.OperacaoNaoFiscal.FechaNaoFiscal);
                    }
                }
            }
            finally
            {
                if (!string.IsNullOrWhiteSpace(mensagemAutenticacao))
                {
                    ExibirMensagem(TefTipo.OperacaoMensagem.Ok, mensagemAutenticacao);
                }
            }
            RespostasPendentes.Clear();
        }
        /// <summary>
        /// Aguarda o tempo definido no parâmetro caso o tempo de mensagem tenha passado esse método ignora o tempo esperado 
        /// </summary>
        private void AguardarTempoMinimoDeExibicao(DateTime tempoInicial)
        {
            // A tempoInicial of DateTime.MinValue, or an EsperaMinimaMensagemFinal of zero or
            // less, means the loop never runs.
            var segundosPassados = (DateTime.Now - tempoInicial).TotalSeconds;
            while (segundosPassados < _esperaMinimaMensagemFinal)
            {
                _tefAtual.GravarLog(_tefAtual.Nome + "AguardarTempoMinimoDeExibicao: " + segundosPassados.ToStringOrEmpty());
                // EsperaSleep is used as seconds, so the wait rounds up to whole sleeps. With a
                // minimum of 3, a sleep of 3 and a message shown 1 s ago, there is one sleep and 4
                // s in total.
                Thread.Sleep(TimeSpan.FromSeconds(EsperaSleep));
                segundosPassados = (DateTime.Now - tempoInicial).TotalSeconds;
            }
        }

        public decimal InfoEcfAsDecimal(TefTipo.InfoEcf operacao)
        {
            string s = InfoEcfAsString(operacao);
            decimal retorno;
            try
            {
                // Decimal.Parse uses the current culture, so the decimal separator expected from
                // the handler follows the thread culture. A parse failure ends in
                // TefErroException, not TefEcfException, so no retry question is raised.
                retorno = Decimal.Parse(s).ArredondarParaDuasCasasDecimais();
            }
            catch
            {
                retorno = new decimal(-98787158);
            }
            if (retorno == new decimal(-98787158))
            {
                throw new TefErroException("Erro na conversão do Valor Retornado de: OnInfoECF( " + HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(operacao) + ")");
            }
            else
            {
                return retorno;
            }
        }
        public string InfoEcfAsString(TefTipo.InfoEcf infoEcf)
        {
            _tefAtual.GravarLog("InfoEcf: " + HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(infoEcf));
            string retorno;
            try
            {
                TefInfoEcfEventArgs e = new TefInfoEcfEventArgs { InfoEcf = infoEcf };
                OnInfoEcfEvent(e);
                retorno = e.Retorno;
            }
            catch (Exception ex)
            {
                // Handler exceptions are logged and then rethrown unchanged.
                _tefAtual.GravarLog(TefAtual.Nome + " Erro: " + ex.Message);
                throw;
            }
            _tefAtual.GravarLog("Ret: " + retorno);
            return retorno;
        }
        public decimal InfoNaoFiscalAsDecimal(TefTipo.InfoNaoFiscal operacao)
        {
            string s = InfoNaoFiscalAsString(operacao);
            decimal retorno;
            try
            {
                // Rounding is half away from zero: 2.345 gives 2.35 and -2.345 gives -2.35.
                retorno = Math.Round(Decimal.Parse(s), 2, MidpointRounding.AwayFromZero);
            }
            catch
            {
                retorno = new decimal(-98787158);
            }
            if (retorno == new decimal(-98787158))
            {
                throw new TefErroException("Erro na conversão do Valor Retornado de: OnInfoNaoFiscal( " + HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(operacao) + ")");
            }
            else
            {
                return retorno;
            }
        }
        public string InfoNaoFiscalAsString(TefTipo.InfoNaoFiscal infoNaoFiscal)
        {
            _tefAtual.GravarLog("InfoNaoFiscal: " + HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(infoNaoFiscal));
            string retorno;
            try
            {
                TefInfoNaoFiscalEventArgs e = new TefInfoNaoFiscalEventArgs { InfoNaoFiscal = infoNaoFiscal };
                OnInfoNaoFiscalEvent(e);
                retorno = e.Retorno;
            }
            catch (Exception ex)
            {
                _tefAtual.GravarLog(TefAtual.Nome + " Erro: " + ex.Message);
                throw;
            }
            _tefAtual.GravarLog("Ret: " + retorno);
            return retorno;
        }
        /// <summary>
        /// Retorna se o sistema já foi inicializado ou não
        /// </summary>
        public bool Inicializado(TefTipo.GerenciadorPadrao gerenciadorPadrao = TefTipo.GerenciadorPadrao.Nenhum)
        {
            // Passing a manager switches the active provider as a side effect.
            if (gerenciadorPadrao != TefTipo.GerenciadorPadrao.Nenhum)
            {
                GerenciadorPadraoAtual = gerenciadorPadrao;
            }
            return _tefAtual.Inicializado;
        }
        /// <summary>
        /// Inicializa o sistema definido pela função ativar gerenciador padrão. Exemplos de mensagens de erro: Impressora não está configurada. Erro na inicalização do Módulo TEF. Não foi possível encontrar o módulo TEF. Erro no gerenciador padrão. Argumentos inválidos. StaticParam inválido
        /// </summary>
        public void Inicializar(TefTipo.GerenciadorPadrao gerenciadorPadrao)
        {
            // The backup directory is created if it is missing, and the second check throws if it
            // still does not exist.
            if (!Directory.Exists(CaminhoBackup))
            {
                Directory.CreateDirectory(CaminhoBackup);
            }
            if (!Directory.Exists(CaminhoBackup))
            {
                throw new Exception("Diretório de backup não existente:" + Environment.NewLine + CaminhoBackup);
            }

            if (gerenciadorPadrao == TefTipo.GerenciadorPadrao.Nenhum)
            {
                var erro = string.Empty;
                // Every enabled provider is tried. The messages of those that fail are joined one
                // per line and thrown together after all have been tried.
                foreach (var item in _listaTef.Where(t => t.Habilitado))
                {
                    try
                    {
                        // A throw from the setter marks the provider as not initialised, and its
                        // message is collected.
                        item.Inicializado = true;
                    }
                    catch (Exception e)
                    {
                        item.Inicializado = false;
                        erro = erro + e.Message + Environment.NewLine;
                    }
                }
                if (!string.IsNullOrWhiteSpace(erro))
                {
                    throw new TefErroException(erro);
                }
            }
            else
            {
                GerenciadorPadraoAtual = gerenciadorPadrao;
                try
                {
                    // A manager chosen explicitly is also enabled, but only after it initialises.
                    // On failure, Habilitado keeps its old value.
                    _tefAtual.Inicializado = true;
                    _tefAtual.Habilitado = true;
                }
                catch (Exception)
                {
                    _tefAtual.Inicializado = false;
                    throw;
                }
            }
        }
        /// <summary>
        /// Desbloqueia Teclado/Mouse
        /// </summary>
        public void LimparTecladoMouse()
        {
            var e = new TefLimparTecladoMouseEventArgs();
            OnLimparTecladoMouseEvent(e);
            // A handler that sets Tratado replaces the native clearing.
            if (e.Tratado) { return; }

            HelperInput.LimparTeclado();
            HelperInput.LimparMouse();
        }
        /// <summary>
        /// Envia uma guia para cancelamento sem troca de pagamentos efetuados com cartão de crédito.
        /// </summary>
        public void Ncn(string rede, string nsu, string finalizacao, decimal valor = 0, string documentoVinculado = "")
        {
            _tefAtual.Ncn(rede, nsu, finalizacao, valor, documentoVinculado);
        }
        /// <summary>
        /// Retorna o foco para a aplicação em uso. Através do Handle passado no StaticParam na inicialização do módulo TEF.
        /// </summary>
        public void RestaurarFocoAplicacao()
        {
            var e = new TefRestaurarFocoAplicacaoEventArgs();
            OnRestaurarFocoAplicacaoEvent(e);
            // A handler that sets Tratado replaces the native focus restore.
            if (e.Tratado) { return; }

            HelperWindow.RestaurarFoco();
        }
        /// <summary>
        /// Finaliza o gerenciador padrão atual
        /// </summary>
        /// <param name="gerenciadorPadrao">Qual gerenciador deve ser encerrado</param>
        public void Terminar(TefTipo.GerenciadorPadrao gerenciadorPadrao)
        {
            if (gerenciadorPadrao == TefTipo.GerenciadorPadrao.Nenhum)
            {
                // Nenhum terminates every enabled provider. Any other value terminates only the
                // chosen one, which becomes active.
                foreach (var item in _listaTef.Where(t => t.Habilitado))
                {
                    item.Inicializado = false;
                }
            }
            else
            {
                GerenciadorPadraoAtual = gerenciadorPadrao;
                _tefAtual.Inicializado = false;
            }
        }
    }
}
