/*
 * Models a token stored in the TokensMercadoLivre collection. It carries indexed EmpresaReferencia
 * and UsuarioReferencia values, the TokenAcesso and TokenAtualizacao strings, a lifetime in
 * seconds (Validade) and a DataCriacao timestamp. TokenFactory fills every field through the full
 * constructor, while the parameterless one leaves all values at their defaults. IsValido derives
 * expiry from DataCriacao plus Validade, and Atualizar renews those values in place.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    [CollectionName("TokensMercadoLivre")]
    public class Token : EntityBase, IEntityEmpresa
    {
        public Token(ObjectId empresaReferencia, long idUsuario, string tokenAcesso, string tipo, int validade, string escopo, ObjectId usuarioReferencia,string tokenAtualizacao, DateTime dataCriacao, ObjectId id = default(ObjectId)) 
        {
            EmpresaReferencia = empresaReferencia;
            UsuarioReferencia = usuarioReferencia;
            TokenAcesso = tokenAcesso;
            Tipo = tipo;
            Validade = validade;
            Escopo = escopo;
            TokenAtualizacao = tokenAtualizacao;
            DataCriacao = dataCriacao;
            IdUsuario = idUsuario;
            Id = id;
        }
        public Token()
        {
        }
        public virtual string TokenAcesso { get; protected set; }
        public virtual string Tipo { get; protected set; }
        public virtual int Validade { get; protected set; }
        public virtual string Escopo { get; protected set; }
        public virtual string TokenAtualizacao { get; protected set; }
        public virtual DateTime DataCriacao { get; protected set; }
        public virtual long IdUsuario { get; protected set; }
        [Index("UsuarioReferencia")]
        public virtual ObjectId UsuarioReferencia { get; protected set; }
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        /// <summary>
        /// DateTime comparison ignores Kind, so DataCriacao is measured against local time. For
        /// example, with DataCriacao at 10:00:00 and Validade 3600, the token is valid until just
        /// before 11:00:00. A Validade of zero or less makes it invalid immediately.
        /// </summary>
        public virtual bool IsValido =>
            DateTime.Now < DataCriacao.AddSeconds(Validade);
        /// <summary>
        /// Only these four values change; Tipo, Escopo, IdUsuario and both references stay as they
        /// were. IsValido then counts from the new DataCriacao.
        /// </summary>
        public virtual void Atualizar(
            DateTime dataCriacao,
            string tokenAcesso,
            string tokenAtualizacao,
            int validade)
        {
            Validade = validade;
            DataCriacao = dataCriacao;
            TokenAcesso = tokenAcesso;
            TokenAtualizacao = tokenAtualizacao;
        }
    }
}
