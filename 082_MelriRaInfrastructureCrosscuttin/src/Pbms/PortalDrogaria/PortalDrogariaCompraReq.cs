/*
 * Builds the two parts of a transaction-confirmation request. EnvioEfetivacaoTransacaoItemReq
 * formats one product's fields into its own PortalDrogariaArquivo, all under the item number as
 * sequence. EnvioEfetivacaoTransacaoReq formats the header fields under sequence 0 into another
 * list. The caller moves item lines into the main request through AdicionarProduto, which appends
 * them verbatim. Every setter writes to its Conteudo at once and keeps a copy for the getter, and
 * numeric fields go through the shared PortalDrogariaInformacao, so zero values remove their line
 * instead of writing one.
 */
using System.Collections.Generic;
namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    /// <summary>
    /// One product of the request. It owns its own line list, so its lines reach the transaction
    /// only when they are copied in through AdicionarProduto.
    /// </summary>
    public class EnvioEfetivacaoTransacaoItemReq
    {
        /// <summary>
        /// Used as the sequence of every line this item writes. Items with different numbers
        /// therefore pass different sequences to NomeCampo when their lines are merged into one
        /// list.
        /// </summary>
        private readonly int _numeroItem;
        private PortalDrogariaArquivo _conteudo;
        private PortalDrogariaInformacao _informacao;
        private string _codigoProduto;
        private string _tipoEmbalagem;
        private int _quantidade;
        private decimal _precoBruto;
        private decimal _precoLiquido;
        private string _dadosComplementares;

        public PortalDrogariaArquivo Conteudo
        {
            get => _conteudo;
            set => _conteudo = value;
        }

        public PortalDrogariaInformacao Informacao
        {
            get => _informacao;
            set => _informacao = value;
        }

        public string CodigoProduto
        {
            get => _codigoProduto;
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(902, _numeroItem, _informacao);
                _codigoProduto = value;
            }
        }

        public string TipoEmbalagem
        {
            get => _tipoEmbalagem;
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(906, _numeroItem, _informacao);
                _tipoEmbalagem = value;
            }
        }

        public int Quantidade
        {
            get => _quantidade;
            set
            {
                // AsInteger writes 0 as an empty string, so a quantity of 0 removes field 905 for
                // this item.
                _informacao.AsInteger = value;
                _conteudo.GravarInformacao(905, _numeroItem, _informacao);
                _quantidade = value;
            }
        }

        public decimal PrecoBruto
        {
            get => _precoBruto;
            set
            {
                // AsDecimal stores the value in hundredths with no separator. For example, 12.345
                // becomes 1234.5, rounds away from zero to 1235 and is written as "1235". The
                // value 0.05 is written as "005", and 0 removes field 910.
                _informacao.AsDecimal = value;
                _conteudo.GravarInformacao(910, _numeroItem, _informacao);
                _precoBruto = value;
            }
        }

        public decimal PrecoLiquido
        {
            get => _precoLiquido;
            set
            {
                _informacao.AsDecimal = value;
                _conteudo.GravarInformacao(911, _numeroItem, _informacao);
                _precoLiquido = value;
            }
        }

        public string DadosComplementares
        {
            get => _dadosComplementares;
            set
            {
                // Written raw, with no digit filtering, unlike DadosComplementares in
                // EnvioRecuperacaoPreAutorizacaoReq.
                _conteudo.GravarInformacao(914, _numeroItem, value);
                _dadosComplementares = value;
            }
        }

        /// <summary>
        /// The item number is fixed here and never changes afterwards, since every setter reads it.
        /// </summary>
        public EnvioEfetivacaoTransacaoItemReq(int numeroItem)
        {
            _numeroItem = numeroItem;
            _conteudo = new PortalDrogariaArquivo();
            _informacao = new PortalDrogariaInformacao();
            Limpar();
        }

        public void Limpar()
        {
            Conteudo.Limpar();
        }
    }
    /// <summary>
    /// Header of the confirmation request. Item lines are merged into its Conteudo as raw text.
    /// </summary>
    public class EnvioEfetivacaoTransacaoReq
    {
        private PortalDrogariaArquivo _conteudo;
        private PortalDrogariaInformacao _informacao;
        private string _codigoMensagem;
        private string _codigoProcesso;
        private string _nsuEstabelecimento;
        private string _nomeOperadora;
        private string _nsuAdministradora;
        private string _codigoFormatoMensagens;
        private string _cnpjEstabelecimento;
        private string _codigoTerminal;
        private string _horaLocal;
        private string _dataLocal;
        private string _numeroCartao;
        private long _numeroDocumentoFiscal;
        private int _continuacao;
        private int _itensElegibilidade;

        public PortalDrogariaArquivo Conteudo
        {
            get => _conteudo;
            set => _conteudo = value;
        }

        public PortalDrogariaInformacao Informacao
        {
            get => _informacao;
            set => _informacao = value;
        }

        public string CodigoMensagem
        {
            get => _codigoMensagem;
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(0, 0, _informacao);
                _codigoMensagem = value;
            }
        }

        public string CodigoProcesso
        {
            get => _codigoProcesso;
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(11, 0, _informacao);
                _codigoProcesso = value;
            }
        }

        public string NsuEstabelecimento
        {
            get => _nsuEstabelecimento;
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(1, 0, _informacao);
                _nsuEstabelecimento = value;
            }
        }

        public string NomeOperadora
        {
            get => _nomeOperadora;
            set
            {
                _conteudo.GravarInformacao(40, 0, value);
                _nomeOperadora = value;
            }
        }

        public string NsuAdministradora
        {
            get => _nsuAdministradora;
            set
            {
                _conteudo.GravarInformacao(12, 0, value);
                _nsuAdministradora = value;
            }
        }

        public string CodigoFormatoMensagens
        {
            get => _codigoFormatoMensagens;
            set
            {
                _conteudo.GravarInformacao(940, 0, value);
                _codigoFormatoMensagens = value;
            }
        }

        public string CnpjEstabelecimento
        {
            get => _cnpjEstabelecimento;
            set
            {
                _conteudo.GravarInformacao(942, 0, value);
                _cnpjEstabelecimento = value;
            }
        }

        public string CodigoTerminal
        {
            get => _codigoTerminal;
            set
            {
                _conteudo.GravarInformacao(941, 0, value);
                _codigoTerminal = value;
            }
        }

        public string HoraLocal
        {
            get => _horaLocal;
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(23, 0, _informacao);
                _horaLocal = value;
            }
        }

        public string DataLocal
        {
            get => _dataLocal;
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(22, 0, _informacao);
                _dataLocal = value;
            }
        }

        public string NumeroCartao
        {
            get => _numeroCartao;
            set
            {
                _conteudo.GravarInformacao(953, 0, value);
                _numeroCartao = value;
            }
        }

        public long NumeroDocumentoFiscal
        {
            get => _numeroDocumentoFiscal;
            set
            {
                // AsLong turns 0 into an empty string, so NumeroDocumentoFiscal = 0 removes field
                // 2.
                _informacao.AsLong = value;
                _numeroDocumentoFiscal = value;
                _conteudo.GravarInformacao(2, 0, _informacao);
            }
        }

        public int Continuacao
        {
            get => _continuacao;
            set
            {
                _informacao.AsInteger = value;
                _continuacao = value;
                _conteudo.GravarInformacao(900, 0, _informacao);
            }
        }

        /// <summary>
        /// Writes field 901. As with Continuacao, 0 removes the line.
        /// </summary>
        public int ItensElebibilidade
        {
            get => _itensElegibilidade;
            set
            {
                _informacao.AsInteger = value;
                _itensElegibilidade = value;
                _conteudo.GravarInformacao(901, 0, _informacao);
            }
        }

        /// <summary>
        /// Appends the given lines as they are, with no lookup, so adding the same item's lines
        /// twice duplicates them. A later write to a duplicated key through GravarInformacao
        /// removes only the first copy.
        /// </summary>
        public void AdicionarProduto(IList<string> conteudo)
        {
            _conteudo.AdicionarLinhas(conteudo);
        }

        public EnvioEfetivacaoTransacaoReq()
        {
            _conteudo = new PortalDrogariaArquivo();
            _informacao = new PortalDrogariaInformacao();
            Limpar();
        }

        /// <summary>
        /// Replaces only the line list. The backing fields keep their values, and any item lines
        /// added through AdicionarProduto are dropped.
        /// </summary>
        public void Limpar()
        {
            Conteudo.Limpar();
        }

        /// <summary>
        /// Passes any identifier and sequence straight through, so it follows the same
        /// replace-or-remove rule as the property setters.
        /// </summary>
        public void GravaInformacao(int identificacao, int sequencia, string informacao)
        {
            Conteudo.GravarInformacao(identificacao, sequencia, informacao);
        }
    }
}
