/*
 * Models a blocked entry identified by a company reference, a Numero and a Tipo, stored in the
 * MesasContasClienteBloqueadas collection. An instance starts from Criar and is filled through the
 * Com* methods. ComEmpresaReferencia, ComNumero and ComTipo return a fresh copy made by Build,
 * while ComAtivo, ComVersao and ComId change and return the same object. ObterHistoricoBloqueado
 * and ObterHistoricoDesbloqueado turn the current entry into a history record of a block or an
 * unblock event.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    [CollectionName("MesasContasClienteBloqueadas")]
    public class MesaContaClienteBloqueada : MelriRa.Domain.Core.Entity, IEntityEmpresa
    {

#pragma warning disable 169
        #region Constructors Inicio ******************************************************

        private MesaContaClienteBloqueada()
        {
        }

        /// <summary>
        /// Ativo defaults to true, and Versao and Id default to zero values; all three are passed
        /// on to the base Entity constructor.
        /// </summary>
        private MesaContaClienteBloqueada(ObjectId empresaReferencia,
            long numero,
            TipoMesaContaCliente tipo,
            bool ativo = true,
            TimeSpan versao = default(TimeSpan),
            ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            EmpresaReferencia = empresaReferencia;
            Numero = numero;
            Tipo = tipo;
        }

        #endregion Constructors Fim ******************************************************



        #region Properties Inicio ******************************************************

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }


        public virtual long Numero { get; protected set; }

        public virtual TipoMesaContaCliente Tipo { get; protected set; }


        #endregion Properties Fim ******************************************************



        /// <summary>
        /// Copies the company, Numero and Tipo into a new history entry flagged as blocked. The
        /// entry is stamped with the local clock time and the given user name, and is itself marked
        /// active.
        /// </summary>
        public virtual HistoricoBloqueioMesaContaCliente ObterHistoricoBloqueado(string nomeUsuario)
        {
            return HistoricoBloqueioMesaContaCliente.Criar()
                .ComEmpresaReferencia(EmpresaReferencia)
                .ComNumero(Numero)
                .ComTipo(Tipo)
                .ComBloqueado(true)
                .ComDataHora(DateTime.Now)
                .ComNomeUsuario(nomeUsuario)
                .ComAtivo(true);
        }

        /// <summary>
        /// Same as ObterHistoricoBloqueado except that the blocked flag is false, so the pair can
        /// record both directions of a state change.
        /// </summary>
        public virtual HistoricoBloqueioMesaContaCliente ObterHistoricoDesbloqueado(string nomeUsuario)
        {
            return HistoricoBloqueioMesaContaCliente.Criar()
                .ComEmpresaReferencia(EmpresaReferencia)
                .ComNumero(Numero)
                .ComTipo(Tipo)
                .ComBloqueado(false)
                .ComDataHora(DateTime.Now)
                .ComNomeUsuario(nomeUsuario)
                .ComAtivo(true);
        }

        /// <summary>
        /// Copies every current field, including Ativo, Versao and Id, into a new instance through
        /// the full constructor, so values set earlier in a chain carry over.
        /// </summary>
        protected virtual MesaContaClienteBloqueada Build()
        {
            return new MesaContaClienteBloqueada(
            EmpresaReferencia,
            Numero,
            Tipo,
            Ativo, Versao, Id);
        }

        #region CreationMethods Inicio ******************************************************

        /// <summary>
        /// Returns an instance through the parameterless constructor, which sets no properties
        /// itself, as the starting point of a Com* chain.
        /// </summary>
        public static MesaContaClienteBloqueada Criar()
        {
            return new MesaContaClienteBloqueada();
        }

        /// <summary>
        /// Writes the value on this object and then returns a copy, so the old reference and the
        /// returned one both hold the new company. For example,
        /// Criar().ComNumero(7).ComEmpresaReferencia(e) yields Numero 7 with company e.
        /// </summary>
        public virtual MesaContaClienteBloqueada ComEmpresaReferencia(ObjectId empresareferencia)
        {
            EmpresaReferencia = empresareferencia;
            return (MesaContaClienteBloqueada)Build();
        }

        public virtual MesaContaClienteBloqueada ComNumero(long numero)
        {
            Numero = numero;
            return (MesaContaClienteBloqueada)Build();
        }

        public virtual MesaContaClienteBloqueada ComTipo(TipoMesaContaCliente tipo)
        {
            Tipo = tipo;
            return (MesaContaClienteBloqueada)Build();
        }

        /// <summary>
        /// Unlike the three setters above, this one and the next two return the same instance
        /// instead of a copy.
        /// </summary>
        public virtual MesaContaClienteBloqueada ComAtivo(bool ativo)
        {
            Ativo = ativo;
            return this;
        }

        public virtual MesaContaClienteBloqueada ComVersao(TimeSpan versao)
        {
            Versao = versao;
            return this;
        }

        public virtual MesaContaClienteBloqueada ComId(ObjectId id)
        {
            Id = id;
            return this;
        }

        #endregion CreationMethods Fim ******************************************************


#pragma warning restore 169
    }
}
