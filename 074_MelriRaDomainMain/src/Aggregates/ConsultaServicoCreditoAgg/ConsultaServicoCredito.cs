/*
 * Records one credit-service query made for a person: the user who ran it, the raw HTML reply and
 * the parsed RetornoConsulta. The record is kept as an entity in the ConsultasServicoCredito
 * collection. Values arrive either through the full constructor or through a builder chain. In
 * that chain, Criar gives an empty instance, the Com methods fill it in and return it, and Build
 * copies the values into a fresh object.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaServicoCredito;

namespace MelriRa.Domain.Main.Aggregates.ConsultaServicoCreditoAgg
{
    [CollectionName("ConsultasServicoCredito")]
    public class ConsultaServicoCredito : EntityBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsultaServicoCredito(ObjectId pessoaReferencia, String nomeUsuario, String retornoConsultaHtml, RetornoConsulta retornoConsulta, ObjectId id = default(ObjectId))
        {
            this.PessoaReferencia = pessoaReferencia;
            this.NomeUsuario = nomeUsuario;
            this.RetornoConsultaHtml = retornoConsultaHtml;
            this.RetornoConsulta = retornoConsulta;
            this.Id = id;
        }

        /// <summary>
        /// Leaves every property at its default value. Criar uses it as the starting point of the
        /// builder chain.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConsultaServicoCredito()
        {
        }

        /// <summary>
        /// The setters are protected, so outside code can change these values only through the Com
        /// methods or the constructor.
        /// </summary>
        public virtual ObjectId PessoaReferencia { get; protected set; }

        public virtual String NomeUsuario { get; protected set; }

        public virtual String RetornoConsultaHtml { get; protected set; }

        public virtual RetornoConsulta RetornoConsulta { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConsultaServicoCredito Criar()
        {
            return new ConsultaServicoCredito();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaServicoCredito ComPessoaReferencia(String pessoaReferencia)
        {
            // The string is converted by HelperObjectId.TryParseReferencia rather than stored as
            // given.
            this.PessoaReferencia = HelperObjectId.TryParseReferencia(pessoaReferencia);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaServicoCredito ComNomeUsuario(String nomeUsuario)
        {
            this.NomeUsuario = nomeUsuario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaServicoCredito ComRetornoConsultaHtml(String retornoConsultaHtml)
        {
            this.RetornoConsultaHtml = retornoConsultaHtml;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaServicoCredito ComRetornoConsulta(RetornoConsulta retornoConsulta)
        {
            this.RetornoConsulta = retornoConsulta;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ConsultaServicoCredito Build()
        {
            // No id is passed, so the returned object always gets the default Id. The builder
            // instance keeps its own values and remains a separate object.
            return new ConsultaServicoCredito(this.PessoaReferencia, this.NomeUsuario, this.RetornoConsultaHtml, this.RetornoConsulta);
        }
    }
}
