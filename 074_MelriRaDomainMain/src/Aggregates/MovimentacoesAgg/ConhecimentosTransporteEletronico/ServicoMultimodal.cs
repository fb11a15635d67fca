/*
 * Holds the access key of a document tied to a multimodal service and offers a fluent builder.
 * Criar gives an empty instance, ComChaveAcesso sets the key in place, and Build returns a new
 * instance carrying that key.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    /// <summary>
    /// Modelo Serviço multimodal
    /// </summary>
    public class ServicoMultimodal
    {
        #region Construtor

        private ServicoMultimodal() {

        }

        public ServicoMultimodal(string chaveAcesso) {
            this.ChaveAcesso = chaveAcesso;
        }

        #endregion

        #region Propriedades
        /// <summary>
        /// Número que identifica a NF-e associada à prestação dentro do CT-e
        /// </summary>
        public virtual string ChaveAcesso { get; protected set; }
        #endregion

        #region Métodos

        public static ServicoMultimodal Criar() {
            return new ServicoMultimodal();
        }

        public virtual ServicoMultimodal ComChaveAcesso(string chaveAcesso) {
            this.ChaveAcesso = chaveAcesso;
            return this;
        }

        /// <summary>
        /// Build copies only ChaveAcesso, so the builder and the built object are separate
        /// instances.
        /// </summary>
        public virtual ServicoMultimodal Build() {
            return new ServicoMultimodal(this.ChaveAcesso);
        }

        #endregion
    }
}
