/*
 * Stores an access token with its type, lifetime, scope, refresh token, creation time, validity
 * flag and owning user id, on top of the entity fields of EntityBaseDto. TokenDtoNull derives from
 * it with getters that return fixed empty values. The KnownType attribute lets a data contract
 * serializer produce that subtype where TokenDto is declared.
 */
using System;
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.MercadosLivres
{
    [KnownType(typeof(TokenDtoNull))]
    public class TokenDto : EntityBaseDto
    {
        public virtual string TokenAcesso
        {
            get { return _tokenAcesso; }
            set { _tokenAcesso = value; }
        }

        public virtual string Tipo
        {
            get { return _tipo; }
            set { _tipo = value; }
        }

        public virtual int Validade { get; set; }

        public virtual string Escopo
        {
            get { return _escopo; }
            set { _escopo = value; }
        }

        public virtual string TokenAtualizacao
        {
            get { return _tokenAtualizacao; }
            set { _tokenAtualizacao = value; }
        }

        /// <summary>
        /// Defaults to DateTime.MinValue, which is the same value TokenDtoNull reports, so an unset
        /// creation time matches the empty token's.
        /// </summary>
        public virtual DateTime DataCriacao { get; set; } = DateTime.MinValue;

        public virtual bool IsValido { get; set; }

        public virtual long IdUsuario { get; set; }

        private string _tokenAcesso = string.Empty;
        private string _tipo = string.Empty;
        private string _escopo = string.Empty;
        private string _tokenAtualizacao = string.Empty;
    }

    /// <summary>
    /// Overrides only the getters. TokenDto's setters still store values, but these getters never
    /// read them, so an instance keeps reporting empty strings, zero, DateTime.MinValue and
    /// IsValido false.
    /// </summary>
    public class TokenDtoNull : TokenDto
    {
        public override string TokenAcesso
        {
            get { return string.Empty; }
        }

        public override string Tipo
        {
            get { return string.Empty; }
        }

        public override int Validade
        {
            get { return 0; }
        }

        public override string Escopo
        {
            get { return string.Empty; }
        }

        public override string TokenAtualizacao
        {
            get { return string.Empty; }
        }

        public override DateTime DataCriacao
        {
            get { return DateTime.MinValue; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override string ToText
        {
            get { return string.Empty; }
        }

        public override bool IsValido
        {
            get { return false; }
        }

        public override long IdUsuario
        {
            get { return 0L; }
        }
    }
}
