/*
 * Defines a Token entity stored in the "TokensShopee" collection and a fluent TokenFactory that
 * builds it. The entity keeps a company reference, a shop id, two token strings, a DataAtualizacao
 * time, Expire_in and Validade, all with protected setters. Callers set values on the factory
 * through chainable Setar methods, then call Criar to get a Token. Atualizar later overwrites the
 * token data on an existing Token.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Utils;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.ShopeesAgg
{
    [CollectionName("TokensShopee")]
    public class Token : EntityBase, IEntityEmpresa
    {
        private int validadePadrao;

        /// <summary>
        /// Runs the parameterless constructor first and then fills every property. Validade is
        /// always 30 on this path, while a Token built only through the parameterless constructor
        /// keeps Validade at 0. Id defaults to an empty ObjectId when it is not given.
        /// </summary>
        public Token(ObjectId empresaReferencia, string shopId, string tokenAcesso, string tokenAtualizacao, DateTime dataAtualizacao, int expire_in, ObjectId id = default(ObjectId)) : this()
        {
            validadePadrao = 30;

            EmpresaReferencia = empresaReferencia;
            ShopId = shopId;
            TokenAcesso = tokenAcesso;
            TokenAtualizacao = tokenAtualizacao;
            DataAtualizacao = dataAtualizacao;
            Expire_in = expire_in;

            Validade = validadePadrao;

            Id = id;
        }

        public Token()
        {
        }

        public virtual string ShopId { get; protected set; }
        public virtual string TokenAcesso { get; protected set; }
        public virtual string TokenAtualizacao { get; protected set; }
        public virtual DateTime DataAtualizacao { get; protected set; }
        public virtual int Expire_in { get; protected set; }
        public virtual int Validade { get; protected set; }
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        /// <summary>
        /// Overwrites both token strings, DataAtualizacao and Expire_in in place. ShopId,
        /// EmpresaReferencia and Validade keep their earlier values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Atualizar(DateTime dataAtualizacao, int expire_in, string tokenAcesso, string tokenAtualizacao)
        {
            DataAtualizacao = dataAtualizacao;
            TokenAcesso = tokenAcesso;
            TokenAtualizacao = tokenAtualizacao;
            Expire_in = expire_in;
        }
    }

    public class TokenFactory : FactoryEntityBase<TokenFactory>
    {
        private ObjectId empresaReferencia;
        private string shopId;
        private string tokenAcesso;
        private string tokenAtualizacao;
        private DateTime dataAtualizacao;
        private int expire_in;

        public virtual TokenFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // Converts the string through HelperObjectId.TryParseReferencia before storing it, so
            // the factory holds an ObjectId rather than the text.
            this.empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual TokenFactory SetarTokenAcesso(string tokenAcesso)
        {
            this.tokenAcesso = tokenAcesso;
            return this;
        }
        public virtual TokenFactory SetarShopId(string shopId)
        {
            this.shopId = shopId;
            return this;
        }
        public virtual TokenFactory SetarTokenAtualizacao(string tokenAtualizacao)
        {
            this.tokenAtualizacao = tokenAtualizacao;
            return this;
        }
        public virtual TokenFactory SetarDataAtualizacao(DateTime dataAtualizacao)
        {
            this.dataAtualizacao = dataAtualizacao;
            return this;
        }
        public virtual TokenFactory SetarExpiraEm(int expire_in)
        {
            this.expire_in = expire_in;
            return this;
        }

        /// <summary>
        /// Any setter that was never called leaves its default: null strings, a default DateTime,
        /// an Expire_in of 0 and a default ObjectId. Id is inherited from FactoryEntityBase, so
        /// whatever Id the factory carries becomes the Token's Id.
        /// </summary>
        public virtual Token Criar()
        {
            return new Token(empresaReferencia, shopId, tokenAcesso, tokenAtualizacao, dataAtualizacao, expire_in, Id);
        }
    }
}
