/*
 * Collects Token values through chained Setar methods. Each one stores a single value and returns
 * the same factory. Criar passes everything to Token's full constructor, along with the inherited
 * Id. State persists between calls, so changing one setter and calling Criar again yields another
 * Token that shares the other values. Anything never set arrives as its default: null strings,
 * zero numbers, DateTime.MinValue and the default ObjectId.
 */
namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    using System;
    using MelriRa.Domain.Core;
    using MongoDB.Bson;

    public class TokenFactory : FactoryEntityBase<TokenFactory>
    {
        private DateTime dataCriacao;
        private ObjectId empresaReferencia;
        private string escopo;
        private string tipo;
        private string tokenAcesso;
        private string tokenAtualizacao;
        private ObjectId usuarioReferencia;
        private int validade;
        private long idUsuario;

        public virtual TokenFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The string is converted through HelperObjectId.TryParseReferencia, so Token always
            // receives an ObjectId rather than text.
            this.empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual TokenFactory SetarUsuarioReferencia(string usuarioReferencia)
        {
            this.usuarioReferencia = HelperObjectId.TryParseReferencia(usuarioReferencia);
            return this;
        }

        public virtual TokenFactory SetarTokenAcesso(string tokenAcesso)
        {
            this.tokenAcesso = tokenAcesso;
            return this;
        }

        public virtual TokenFactory SetarTipo(string tipo)
        {
            this.tipo = tipo;
            return this;
        }

        public virtual TokenFactory SetarValidade(int validade)
        {
            this.validade = validade;
            return this;
        }

        public virtual TokenFactory SetarEscopo(string escopo)
        {
            this.escopo = escopo;
            return this;
        }

        public virtual TokenFactory SetarTokenAtualizacao(string tokenAtualizacao)
        {
            this.tokenAtualizacao = tokenAtualizacao;
            return this;
        }
        /// <summary>
        /// Leaving DataCriacao at its default with Validade at zero produces a Token whose IsValido
        /// is false.
        /// </summary>
        public virtual TokenFactory SetarDataCriacao(DateTime dataCriacao)
        {
            this.dataCriacao = dataCriacao;
            return this;
        }

        public virtual TokenFactory SetarIdUsuario(long idUsuario)
        {
            this.idUsuario = idUsuario;
            return this;
        }

        /// <summary>
        /// Each call builds a new Token without resetting the factory's fields.
        /// </summary>
        public virtual Token Criar()
        {
            Token token = new Token(
                empresaReferencia: empresaReferencia, 
                idUsuario: idUsuario, 
                tokenAcesso: tokenAcesso, 
                tipo: tipo, 
                validade: validade, 
                escopo: escopo, 
                usuarioReferencia: usuarioReferencia, 
                tokenAtualizacao: tokenAtualizacao, 
                dataCriacao: dataCriacao,
                id: Id);

            return token;
        }
    }
}
