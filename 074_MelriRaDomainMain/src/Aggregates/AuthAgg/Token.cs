/*
 * Holds a token record that links a user reference and a company reference to an access-token
 * string, stored in the "Tokens" collection with both references indexed. Both constructors are
 * private, so instances come only from Criar or Build. Each Com method sets one value on the
 * current instance and returns a new Token built from all three values, so chained calls carry
 * earlier values forward.
 */
using System;

using MelriRa.Domain.Core;

using MelriRa.Infrastructure.Crosscutting.Attribute;

using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuthAgg
{
	[CollectionName("Tokens")]
	public class Token : EntityBase
	{
		private ObjectId _usuarioReferencia;
		private ObjectId _empresaReferencia;
		private string _accessToken;


		private Token()
		{
			EntityCreate(this);
		}

		private Token(ObjectId usuarioreferencia, ObjectId empresareferencia, string accesstoken)
		{
            EntityCreate(this);
            UsuarioReferencia = usuarioreferencia;
			EmpresaReferencia = empresareferencia;
			AccessToken = accesstoken;
		}

		[Index("UsuarioReferencia")]
		public virtual ObjectId UsuarioReferencia { get => _usuarioReferencia; protected set => _usuarioReferencia = value; }

		[Index("EmpresaReferencia")]
		public virtual ObjectId EmpresaReferencia { get => _empresaReferencia; protected set => _empresaReferencia = value; }

		public virtual string AccessToken { get => _accessToken; protected set => _accessToken = value; }

		
		protected virtual Token Build()
		{
			return new Token(UsuarioReferencia, EmpresaReferencia, AccessToken);
		}

        public static Token Criar()
        {
            return new Token();
        }

        /// <summary>
        /// Example: Criar().ComUsuarioReferencia(u).ComAccessToken(t) returns a copy holding u and
        /// t, with the company reference still at its default. The intermediate instances are
        /// changed too, because the setter runs on them before Build copies.
        /// </summary>
        public virtual Token ComUsuarioReferencia(ObjectId usuarioreferencia)
        {
            UsuarioReferencia = usuarioreferencia;
            return Build();
        }

        public virtual Token ComEmpresaReferencia(ObjectId empresareferencia)
        {
            EmpresaReferencia = empresareferencia;
            return Build();
        }

        public virtual Token ComAccessToken(string accesstoken)
        {
            AccessToken = accesstoken;
            return Build();
        }

        public virtual bool Valido { get { return true; } }
    }
}
