/*
 * Holds one immutable-from-outside set of parameters: a PadraoNfse value plus seven boolean flags.
 * The full constructor fills all eight at once, and nothing else in the class reads or changes
 * them.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    /// <summary>
    /// Classe de parametro de nfse usada pelo servidor.
    /// </summary>
    public class ParametrosNfse
    {
        /// <summary>
        /// Construtor para configuração de nfse
        /// </summary>
        public ParametrosNfse(PadraoNfse padraoNfse, bool permiteMultiplosServicos, bool necessitaCertificado, bool necessitaLogin, bool necessitaSenha, bool codigoItemListaServicoSemFormatacao, bool enviarObservacaoOutrasInformacoes, bool enviarObservacaoInformacoesComplementares)
        {
            // Each argument is copied to the property of the same name, in declaration order.
            // Seven of them are bool, so swapping two at a call site still compiles and silently
            // changes behavior.
            PadraoNfse = padraoNfse;
            PermiteMultiplosServicos = permiteMultiplosServicos;
            NecessitaCertificado = necessitaCertificado;
            NecessitaLogin = necessitaLogin;
            NecessitaSenha = necessitaSenha;
            CodigoItemListaServicoSemFormatacao = codigoItemListaServicoSemFormatacao;
            EnviarObservacaoOutrasInformacoes = enviarObservacaoOutrasInformacoes;
            EnviarObservacaoInformacoesComplementares = enviarObservacaoInformacoesComplementares;
        }
        /// <summary>
        /// Construtor para configuração de nfse
        /// </summary>
        public ParametrosNfse()
        {

        }
        /// <summary>
        /// The setters are protected, so outside code can set these values only through the full
        /// constructor. The parameterless constructor leaves every flag false and PadraoNfse at its
        /// enum default.
        /// </summary>
        public virtual PadraoNfse PadraoNfse {
            get;
            protected set;
        }
        public virtual bool PermiteMultiplosServicos {
            get;
            protected set;
        }
        public virtual bool NecessitaCertificado {
            get;
            protected set;
        }
        public virtual bool NecessitaLogin {
            get;
            protected set;
        }
        public virtual bool NecessitaSenha {
            get;
            protected set;
        }
        public virtual bool CodigoItemListaServicoSemFormatacao {
            get;
            protected set;
        }
        public virtual bool EnviarObservacaoOutrasInformacoes {
            get;
            protected set;
        }
        public virtual bool EnviarObservacaoInformacoesComplementares {
            get;
            protected set;
        }
    }
}
