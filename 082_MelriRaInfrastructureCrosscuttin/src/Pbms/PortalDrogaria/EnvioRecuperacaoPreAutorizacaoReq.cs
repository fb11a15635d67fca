/*
 * Builds a pre-authorization recovery request as a list of "key = value" text lines held in a
 * PortalDrogariaArquivo. Each property setter writes its value into that list straight away, under
 * a fixed numeric field identifier with sequence 0. It also keeps a copy in a backing field, which
 * the getter returns. Several setters route the value through one shared PortalDrogariaInformacao
 * to format it before writing, so Conteudo reflects the latest assignment of each field.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class EnvioRecuperacaoPreAutorizacaoReq
    {
        /// <summary>
        /// Holds the outgoing lines. Re-setting a field removes its old line and appends the new
        /// one at the end, so line order follows the order of the most recent assignments.
        /// </summary>
        private PortalDrogariaArquivo _conteudo;
        /// <summary>
        /// Scratch formatter shared by the setters. It only carries a value from its assignment to
        /// the GravarInformacao call that follows, so afterwards it holds whatever the last such
        /// setter stored.
        /// </summary>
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
        private string _moeda;
        private string _dadosComplementares;
        private int _continuacao;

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
                // AsString stores the text unchanged, so this writes the same line as passing
                // value directly. A null or whitespace value removes field 0 instead of writing
                // it.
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
                // Written raw, with no formatting. A null or whitespace value removes field 40
                // from Conteudo, while the backing field still takes the value.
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

        public string Moeda
        {
            get => _moeda;
            set
            {
                // Here the backing field is assigned before the write, unlike the other setters.
                // GravarInformacao does not read it, so the resulting line is the same.
                _moeda = value;
                _conteudo.GravarInformacao(4, 0, _moeda);
            }
        }

        public string DadosComplementares
        {
            get => _dadosComplementares;
            set
            {
                // Both the stored value and the written line are the output of
                // HelperString.ApenasNumeros, not the raw input, so the getter can return
                // something different from what was assigned.
                _dadosComplementares = HelperString.ApenasNumeros(value);
                _conteudo.GravarInformacao(949, 0, _dadosComplementares);
            }
        }

        public int Continuacao
        {
            get => _continuacao;
            set
            {
                // AsInteger turns 0 into an empty string, so Continuacao = 0 removes field 900
                // from Conteudo instead of writing a zero. Any other number is written as
                // invariant-culture digits.
                _informacao.AsInteger = value;
                _continuacao = value;
                _conteudo.GravarInformacao(900, 0, _informacao);
            }
        }

        public EnvioRecuperacaoPreAutorizacaoReq()
        {
            // Limpar runs right after the list is created, so a new request starts with no lines.
            _conteudo = new PortalDrogariaArquivo();
            _informacao = new PortalDrogariaInformacao();
            Limpar();
        }

        /// <summary>
        /// Only the line list is replaced. The backing fields are not reset, so the getters still
        /// return earlier values after Limpar even though Conteudo no longer holds them.
        /// </summary>
        public void Limpar()
        {
            Conteudo.Limpar();
        }
    }
}
