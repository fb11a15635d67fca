/*
 * Builds the "0420" cancellation request for the PortalDrogaria channel. Callers chain the Com
 * methods to fill the protected properties. ObterArquivo, an override of the base ArquivoPbm,
 * copies those values into an EnvioAnulacaoVendaReq. Each setter of that class writes its value
 * into a PortalDrogariaArquivo under a numeric identification, and the file's lines are returned
 * as the request body. ObterNomeArquivo names the file from the sequence number and terminal code,
 * ValidarArquivo accepts any reply, and any value never set through its Com method is passed on as
 * null.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    /// <summary>
    /// Every Com method returns the same instance, so a request is configured as one chained
    /// expression before the file is produced.
    /// </summary>
    public class EnvioAnulacaoVenda : ArquivoPbm<EnvioAnulacaoVenda, RespostaAnulacaoVenda>
    {
        // new props
        public string CodigoMensagem => "0420";
        /// <summary>
        /// Fixed processing code, written into the body as identification 11.
        /// </summary>
        public string CodigoProcessamento => "800300";
        public string Operadora { get; protected set; }
        public string NumeroAutorizacao { get; protected set; }
        /// <summary>
        /// Fixed format code, written into the body as identification 940.
        /// </summary>
        public string CodigoFormatoMensagens => "003";
        public string CnpjEstabelecimento { get; protected set; }
        public string CodigoTerminal { get; protected set; }
        public string HoraLocal { get; protected set; }
        public string DataLocal { get; protected set; }
        /// <summary>
        /// Funcao stays empty because the message type travels in the body instead, as
        /// identification 0.
        /// </summary>
        public override string Funcao => string.Empty;

        public override string ObterNomeArquivo()
        {
            // Example: sequence 42 set through ComNumeroSequencial becomes "000042", so with
            // terminal code "007" the name is "000042_007.001". string.Format renders a null
            // argument as empty, so an unset value leaves an empty part in the name.
            return string.Format("{0}_{1}.001", NumeroSequencial, CodigoTerminal);
        }

        public override bool ValidarArquivo(IEnumerable<string> retorno)
        {
            // Accepts every reply without checking its lines.
            return true;
        }

        /// <summary>
        /// The EnvioAnulacaoVendaReq constructor runs before the object initializer, so the file
        /// and the shared informacao holder exist when the setters run. Assignments run in the
        /// order written, so identifications are written as 0, 11, 1, 40, 12, 940, 942, 941, 23 and
        /// 22. Only the nested Conteudo lines are returned, and the request object is not kept.
        /// </summary>
        protected override IEnumerable<string> ObterArquivo()
        {
            return new EnvioAnulacaoVendaReq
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

        public EnvioAnulacaoVenda ComNumeroSequencial(int numeroSequencial)
        {
            // Pads to six digits, so 42 becomes "000042". A value above 999999 keeps all its
            // digits, which makes the field longer.
            NumeroSequencial = numeroSequencial.ToString("000000");
            return this;
        }

        public EnvioAnulacaoVenda ComOperadora(string operadora)
        {
            Operadora = operadora;
            return this;
        }

        public EnvioAnulacaoVenda ComNumeroAutorizacao(string numeroAutorizacao)
        {
            NumeroAutorizacao = numeroAutorizacao;
            return this;
        }

        public EnvioAnulacaoVenda ComCnpjEstabelecimento(string cnpjEstabelecimento)
        {
            CnpjEstabelecimento = cnpjEstabelecimento;
            return this;
        }

        public EnvioAnulacaoVenda ComCodigoTerminal(string codigoTerminal)
        {
            // The code is passed through the PreencherComCaractereEsquerda helper with width 3 and
            // '0'. The result is used both in the body, as identification 941, and in the file
            // name.
            CodigoTerminal = codigoTerminal.PreencherComCaractereEsquerda(3, '0');
            return this;
        }

        public EnvioAnulacaoVenda ComHoraLocal(DateTime horaLocal)
        {
            // Stored as text already formatted by the FormatarHora helper. The request only copies
            // the string and writes it as identification 23.
            HoraLocal = horaLocal.FormatarHora();
            return this;
        }

        public EnvioAnulacaoVenda ComDataLocal(DateTime dataLocal)
        {
            // Formatted with the ddmmaa setting of the FormatarData helper and written later as
            // identification 22.
            DataLocal = dataLocal.FormatarData(FormatoData.ddmmaa);
            return this;
        }
    }

    /// <summary>
    /// Holds a request body as a PortalDrogariaArquivo. Every property setter writes into that file
    /// immediately, so assigning a property is what adds its line. The backing field only keeps the
    /// last value for the getter.
    /// </summary>
    public class EnvioAnulacaoVendaReq
    {
        private PortalDrogariaArquivo _conteudo;
        /// <summary>
        /// A single PortalDrogariaInformacao is reused by the setters for identifications 0, 11, 1,
        /// 23 and 22. Each of those setters sets AsString on it and then passes it to
        /// GravarInformacao.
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
                // Needs _informacao and _conteudo to be non-null, which the constructor ensures.
                // Setting Informacao or Conteudo to null beforehand makes this line throw a
                // NullReferenceException.
                _informacao.AsString = value;
                // Identification 0 with sequence 0 carries the message code.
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
                // This setter and those for identifications 12, 940, 942 and 941 pass the string
                // straight to GravarInformacao without going through _informacao.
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
        public EnvioAnulacaoVendaReq()
        {
            // Both objects are created before any setter can run, which an object initializer on
            // this class depends on.
            _conteudo = new PortalDrogariaArquivo();
            _informacao = new PortalDrogariaInformacao();
            Limpar();
        }

        // methods
        public void Limpar()
        {
            // Clears only the file content. The backing fields keep their earlier values, so after
            // Limpar the getters can differ from the file.
            Conteudo.Limpar();
        }

        /// <summary>
        /// Writes an identification and sequence that no property covers. There is no backing
        /// field, so no getter reflects the value.
        /// </summary>
        public void GravaInformacao(int identificacao, int sequencia, string informacao)
        {
            Conteudo.GravarInformacao(identificacao, sequencia, informacao);
        }
    }
}
