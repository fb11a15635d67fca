/*
 * Builds the PBM portal record for a payment transaction. Each property setter writes its value
 * into a PortalDrogariaArquivo at a fixed field number and keeps a copy for the getter, so
 * assigning fills the record and reading never touches it. Some fields pass through the shared
 * PortalDrogariaInformacao, loaded as string, decimal or long, while others go in as plain
 * strings. The constructor creates both objects and clears the record, and the finished lines are
 * read through Conteudo.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class EnvioTransacaoPagamentoReq
    {
        /// <summary>
        /// Receives every field write; swapping it through the Conteudo setter sends later writes
        /// to the new object, while earlier ones stay in the old object.
        /// </summary>
        private PortalDrogariaArquivo _conteudo;
        /// <summary>
        /// One carrier is reused for every typed write, and each setter overwrites it just before
        /// use, so it only ever holds the last value written.
        /// </summary>
        private PortalDrogariaInformacao _informacao;

        private string _codigoMensagem;
        private string _codigoProcesso;
        private string _nsuEstabelecimento;
        private string _nomeOperadora;
        private string _codigoFormatoMensagens;
        private string _cnpjEstabelecimento;
        private string _codigoTerminal;
        private string _horaLocal;
        private string _dataLocal;
        private string _moeda;
        private string _dadosComplementares;
        private long _numeroDocumentoFiscal;
        private string _numeroCartao;
        private decimal _valorTransacaoPagamento;

        private string _cmc7;

        public PortalDrogariaArquivo Conteudo
        {
            get
            {
                return _conteudo;
            }
            set
            {
                _conteudo = value;
            }
        }

        public PortalDrogariaInformacao Informacao
        {
            get
            {
                return _informacao;
            }
            set
            {
                _informacao = value;
            }
        }

        public string CodigoMensagem
        {
            get
            {
                return _codigoMensagem;
            }
            set
            {
                // Loading the carrier first ensures field 0 gets this value and not one left over
                // from a previous setter.
                _informacao.AsString = value;
                _conteudo.GravarInformacao(0, 0, _informacao);

                _codigoMensagem = value;
            }
        }

        public string CodigoProcesso
        {
            get
            {
                return _codigoProcesso;
            }
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(11, 0, _informacao);

                _codigoProcesso = value;
            }
        }

        public string NsuEstabelecimento
        {
            get
            {
                return _nsuEstabelecimento;
            }
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(1, 0, _informacao);

                _nsuEstabelecimento = value;
            }
        }

        public string NomeOperadora
        {
            get
            {
                return _nomeOperadora;
            }
            set
            {
                // Passed as a plain string with no carrier, like the other string-only fields
                // below.
                _conteudo.GravarInformacao(40, 0, value);

                _nomeOperadora = value;
            }
        }

        public string CodigoFormatoMensagens
        {
            get
            {
                return _codigoFormatoMensagens;
            }
            set
            {
                _conteudo.GravarInformacao(940, 0, value);
                _codigoFormatoMensagens = value;
            }
        }

        public string CnpjEstabelecimento
        {
            get
            {
                return _cnpjEstabelecimento;
            }
            set
            {
                _conteudo.GravarInformacao(942, 0, value);
                _cnpjEstabelecimento = value;
            }
        }

        public string CodigoTerminal
        {
            get
            {
                return _codigoTerminal;
            }
            set
            {
                _conteudo.GravarInformacao(941, 0, value);
                _codigoTerminal = value;
            }
        }

        public string HoraLocal
        {
            get
            {
                return _horaLocal;
            }
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(23, 0, _informacao);

                _horaLocal = value;
            }
        }

        public string DataLocal
        {
            get
            {
                return _dataLocal;
            }
            set
            {
                _informacao.AsString = value;
                _conteudo.GravarInformacao(22, 0, _informacao);

                _dataLocal = value;
            }
        }

        public string NumeroCartao
        {
            get
            {
                return _numeroCartao;
            }
            set
            {
                _conteudo.GravarInformacao(953, 0, value);
                _numeroCartao = value;
            }
        }

        public decimal ValorTransacaoPagamento
        {
            get
            {
                return _valorTransacaoPagamento;
            }
            set
            {
                // The decimal form of the carrier is used, so the layout of the amount in field 3
                // is left to PortalDrogariaInformacao and the record rather than to formatting
                // here.
                _informacao.AsDecimal = value;
                _conteudo.GravarInformacao(3, 0, _informacao);

                _valorTransacaoPagamento = value;
            }
        }

        public string Moeda
        {
            get
            {
                return _moeda;
            }
            set
            {
                // Here the copy is stored before the write; the value written is the same either
                // way.
                _moeda = value;
                _conteudo.GravarInformacao(4, 0, _moeda);
            }
        }

        public string DadosComplementares
        {
            get
            {
                return _dadosComplementares;
            }
            set
            {
                // Only the ApenasNumeros result is stored and written, so the getter returns the
                // filtered text rather than what was assigned; Cmc7 works the same way.
                _dadosComplementares = value.ApenasNumeros();
                _conteudo.GravarInformacao(949, 0, _dadosComplementares);
            }
        }

        public long NumeroDocumentoFiscal
        {
            get
            {
                return _numeroDocumentoFiscal;
            }
            set
            {
                _informacao.AsLong = value;
                _numeroDocumentoFiscal = value;
                _conteudo.GravarInformacao(2, 0, _informacao);
            }
        }

        public string Cmc7
        {
            get { return _cmc7; }
            set
            {
                _cmc7 = value.ApenasNumeros();
                _conteudo.GravarInformacao(5, 0, _cmc7);
            }
        }

        public EnvioTransacaoPagamentoReq()
        {
            // Both objects must exist before any property is assigned, since every setter
            // dereferences them; an object initializer only runs after this constructor.
            _conteudo = new PortalDrogariaArquivo();
            _informacao = new PortalDrogariaInformacao();

            Limpar();
        }

        /// <summary>
        /// Only the record is reset: the cached copies and the carrier keep their values, so
        /// getters can report values that are no longer in the record.
        /// </summary>
        public void Limpar()
        {
            Conteudo.Limpar();
        }
    }
}
