/*
 * Holds a previous document reference as an access key plus an issuer history record. It is built
 * either through the public constructor or by chaining ComChaveAcesso and ComEmissor on an empty
 * instance from Criar, then calling Build for a separate copy.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class DocumentoAnterior
    {
        public virtual string ChaveAcesso { get; protected set; }

        public virtual PessoaHistorico Emissor { get; protected set; }

        #region Construtores
        private DocumentoAnterior()
        {
        }

        public DocumentoAnterior(string chaveAcesso, PessoaHistorico emissor)
        {
            ChaveAcesso = chaveAcesso;
            Emissor = emissor;
        }
        #endregion

        #region Factory

        /// <summary>
        /// Returns an instance with no values set, used as the mutable starting point for the Com
        /// methods.
        /// </summary>
        public static DocumentoAnterior Criar()
        {
            return new DocumentoAnterior();
        }

        #endregion

        #region Builder

        /// <summary>
        /// Mutates and returns this same instance, so chained calls accumulate on one object.
        /// </summary>
        public virtual DocumentoAnterior ComChaveAcesso(string chaveAcesso)
        {
            ChaveAcesso = chaveAcesso;

            return this;
        }

        public virtual DocumentoAnterior ComEmissor(PessoaHistorico emissor)
        {
            Emissor = emissor;

            return this;
        }

        /// <summary>
        /// Copies the current values into a new instance, so later Com calls on the builder leave
        /// the built object unchanged.
        /// </summary>
        public virtual DocumentoAnterior Build()
        {
            return new DocumentoAnterior(ChaveAcesso, Emissor);
        }

        #endregion
    }
}
