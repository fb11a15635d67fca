/*
 * Builds the "0202" transaction confirmation request for the PortalDrogaria channel. It uses the
 * same fields and body layout as the cancellation request and differs only in the message code.
 * Com methods fill protected properties in a chain. ObterArquivo copies them into an
 * EnvioConfirmacaoTransacaoReq, whose setters write each value into a PortalDrogariaArquivo under
 * a numeric identification, and returns that file's lines. The file name comes from the sequence
 * number and terminal code, and any reply is accepted. Like the cancellation request, it uses
 * RespostaAnulacaoVenda as its second type argument.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    /// <summary>
    /// Every Com method returns this, so the whole request is set in one chained expression before
    /// the file is produced.
    /// </summary>
    public class EnvioConfirmacaoTransacao : ArquivoPbm<EnvioConfirmacaoTransacao, RespostaAnulacaoVenda>
    {
        // new props
        public string CodigoMensagem => "0202";
        /// <summary>
        /// Fixed processing code, sent as identification 11.
        /// </summary>
        public string CodigoProcessamento => "800300";
        public string Operadora { get; protected set; }
        public string NumeroAutorizacao { get; protected set; }
        /// <summary>
        /// Fixed format code, sent as identification 940.
        /// </summary>
        public string CodigoFormatoMensagens => "003";
        public string CnpjEstabelecimento { get; protected set; }
        public string CodigoTerminal { get; protected set; }
        public string HoraLocal { get; protected set; }
        public string DataLocal { get; protected set; }
        /// <summary>
        /// Left empty because the message type is carried in the body as identification 0.
        /// </summary>
        public override string Funcao => string.Empty;

        public override string ObterNomeArquivo()
        {
            // With sequence 7 and terminal "012", the name is "000007_012.001". An unset value
            // becomes an empty part because string.Format renders null as empty.
            return string.Format("{0}_{1}.001", NumeroSequencial, CodigoTerminal);
        }

        public override bool ValidarArquivo(IEnumerable<string> retorno)
        {
            // Reports every reply as valid, whatever its lines contain.
            return true;
        }

        /// <summary>
        /// The Req constructor runs before the initializer, so the file and the shared informacao
        /// holder exist when the setters run. Assignments run top to bottom and write
        /// identifications 0, 11, 1, 40, 12, 940, 942, 941, 23 and 22 in that order. Any property
        /// never set through a Com method is passed as null.
        /// </summary>
        protected override IEnumerable<string> ObterArquivo()
        {
            return new EnvioConfirmacaoTransacaoReq
            {
                CodigoMensagem = CodigoMensagem,
                CodigoProcesso = CodigoProcessamento,
                NsuEstabelecimento = NumeroSequencial,
                NomeOperadora = Operadora,
                NsuAdministradora = NumeroAutorizacao,
                CodigoFormatoMensagens = CodigoFormatoMensagens,
                CnpjEstabelecimento = CnpjEstabelecimento,
                CodigoTerminal = CodigoTerminal,
                HoraLocal = HoraLocal,
                DataLocal = DataLocal
            }.Conteudo.Conteudo;
        }

        public EnvioConfirmacaoTransacao ComNumeroSequencial(int numeroSequencial)
        {
            // Pads to six digits, so 7 becomes "000007", while 1234567 keeps all seven digits.
            NumeroSequencial = numeroSequencial.ToString("000000");
            return this;
        }

        public EnvioConfirmacaoTransacao ComOperadora(string operadora)
        {
            Operadora = operadora;
            return this;
        }

        public EnvioConfirmacaoTransacao ComNumeroAutorizacao(string numeroAutorizacao)
        {
            // Sent unchanged as identification 12.
            NumeroAutorizacao = numeroAutorizacao;
            return this;
        }

        public EnvioConfirmacaoTransacao ComCnpjEstabelecimento(string cnpjEstabelecimento)
        {
            CnpjEstabelecimento = cnpjEstabelecimento;
            return this;
        }

        public EnvioConfirmacaoTransacao ComCodigoTerminal(string codigoTerminal)
        {
            // Passed through the PreencherComCaractereEsquerda helper with width 3 and '0' before
            // it is used in the body and the file name.
            CodigoTerminal = codigoTerminal.PreencherComCaractereEsquerda(3, '0');
            return this;
        }

        public EnvioConfirmacaoTransacao ComHoraLocal(DateTime horaLocal)
        {
            // Converted to text here by FormatarHora and written later as identification 23.
            HoraLocal = horaLocal.FormatarHora();
            return this;
        }

        public EnvioConfirmacaoTransacao ComDataLocal(DateTime dataLocal)
        {
            // Converted by FormatarData with the ddmmaa setting and written later as
            // identification 22.
            DataLocal = dataLocal.FormatarData(FormatoData.ddmmaa);
            return this;
        }
    }

    /// <summary>
    /// Request body whose property setters write straight into a PortalDrogariaArquivo. The backing
    /// fields only serve the getters, so reading a property returns the last assigned value and
    /// does not read the file.
    /// </summary>
    public class EnvioConfirmacaoTransacaoReq
    {
        private PortalDrogariaArquivo _conteudo;
        /// <summary>
        /// Shared holder. The setters for identifications 0, 11, 1, 23 and 22 overwrite its
        /// AsString and pass the same object to GravarInformacao.
        /// </summary>
        private PortalDrogariaInformacao _informacao;

        // properties specifics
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

        // members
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
                // Needs _informacao and _conteudo to be non-null. Setting Informacao or Conteudo
                // to null beforehand makes this line throw.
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
                // Identifications 40, 12, 940, 942 and 941 use the string form of GravarInformacao
                // and skip the shared holder.
                _conteudo.GravarInformacao(40, 0, value);
                _nomeOperadora = value;
            }
        }
        public string NsuAdministradora
        {
            get
            {
                return _nsuAdministradora;
            }
            set
            {
                _conteudo.GravarInformacao(12, 0, value);
                _nsuAdministradora = value;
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

        // structural
        public EnvioConfirmacaoTransacaoReq()
        {
            // Created first so that setters used in an object initializer have a file to write
            // into.
            _conteudo = new PortalDrogariaArquivo();
            _informacao = new PortalDrogariaInformacao();
            Limpar();
        }

        // methods
        public void Limpar()
        {
            // Empties the file but not the backing fields, so the getters still return the old
            // values afterwards.
            Conteudo.Limpar();
        }

        /// <summary>
        /// Adds any identification and sequence directly. No property records the value.
        /// </summary>
        public void GravaInformacao(int identificacao, int sequencia, string informacao)
        {
            Conteudo.GravarInformacao(identificacao, sequencia, informacao);
        }
    }
}
