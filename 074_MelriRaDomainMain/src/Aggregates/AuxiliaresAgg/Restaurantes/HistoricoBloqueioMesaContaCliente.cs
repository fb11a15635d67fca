/*
 * Holds one entry made of a company reference, a number, a type, a date-time, a user name and a
 * blocked flag, filled in through a fluent chain that starts at Criar. The setters are protected,
 * so outside code changes values only through the Com methods. ComNumero, ComTipo, ComAtivo,
 * ComVersao and ComId change the current object and return it. ComEmpresaReferencia, ComDataHora,
 * ComNomeUsuario and ComBloqueado change it and then return a fresh copy from Build. The order of
 * calls therefore decides which object later calls act on and which base values survive.
 */
using System;
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes
{
    [CollectionName("HistoricosBloqueioMesaContaCliente")]
    public class HistoricoBloqueioMesaContaCliente : Entity, IEntityEmpresa
    {
        /// <summary>
        /// Reached only through Criar inside this class, it leaves every own property at its
        /// default, such as Numero 0, NomeUsuario null and Bloqueado false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HistoricoBloqueioMesaContaCliente()
        {
        }
        /// <summary>
        /// Called only by Build; ativo, versao and id are handed to the Entity base, and when
        /// omitted they are true, a zero TimeSpan and an empty ObjectId.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private HistoricoBloqueioMesaContaCliente(ObjectId empresaReferencia,
                                                  Int64 numero,
                                                  Infrastructure.Crosscutting.Enum.TipoMesaContaCliente tipo,
                                                  DateTime dataHora,
                                                  string nomeUsuario,
                                                  bool bloqueado,
                                                  bool ativo = true,
                                                  TimeSpan versao = default(TimeSpan),
                                                  ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            this.EmpresaReferencia = empresaReferencia;
            this.Numero = numero;
            this.Tipo = tipo;
            this.DataHora = dataHora;
            this.NomeUsuario = nomeUsuario;
            this.Bloqueado = bloqueado;
        }

        [IndexAttribute("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual long Numero { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual Infrastructure.Crosscutting.Enum.TipoMesaContaCliente Tipo { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual DateTime DataHora { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual string NomeUsuario { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }
        public virtual bool Bloqueado { [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set; }

        /// <summary>
        /// Copies the six own properties into a new instance but passes no ativo, versao or id, so
        /// the copy gets Ativo true, a zero Versao and an empty Id whatever this object holds; for
        /// example Criar().ComId(x).ComBloqueado(true) returns an object whose Id is empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual HistoricoBloqueioMesaContaCliente Build()
        {
            return new HistoricoBloqueioMesaContaCliente(this.EmpresaReferencia, this.Numero, this.Tipo, this.DataHora, (string)this.NomeUsuario, this.Bloqueado);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static HistoricoBloqueioMesaContaCliente Criar()
        {
            return new HistoricoBloqueioMesaContaCliente();
        }

        /// <summary>
        /// The new value is also left on the object the call was made on, but the caller must keep
        /// the returned copy to continue the chain on the rebuilt object.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComEmpresaReferencia(ObjectId empresareferencia)
        {
            this.EmpresaReferencia = empresareferencia;
            return (HistoricoBloqueioMesaContaCliente)this.Build();
        }

        /// <summary>
        /// Returns the same object, so Criar().ComNumero(7).ComTipo(t) changes one instance, and a
        /// later Build-based call carries Numero 7 into its copy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComNumero(long numero)
        {
            this.Numero = numero;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComTipo(Infrastructure.Crosscutting.Enum.TipoMesaContaCliente tipo)
        {
            this.Tipo = tipo;
            return this;
        }

        /// <summary>
        /// Like ComEmpresaReferencia, this mutates the current object and returns a new copy from
        /// Build.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComDataHora(DateTime datahora)
        {
            this.DataHora = datahora;
            return (HistoricoBloqueioMesaContaCliente)this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComNomeUsuario(string nomeusuario)
        {
            this.NomeUsuario = nomeusuario;
            return (HistoricoBloqueioMesaContaCliente)this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComBloqueado(bool bloqueado)
        {
            this.Bloqueado = bloqueado;
            return (HistoricoBloqueioMesaContaCliente)this.Build();
        }

        /// <summary>
        /// Ativo, Versao and Id are set on the Entity base of this same object; a later call that
        /// goes through Build replaces the object, and the copy receives the base constructor
        /// defaults instead.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComAtivo(bool ativo)
        {
            this.Ativo = ativo;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComVersao(TimeSpan versao)
        {
            this.Versao = versao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoBloqueioMesaContaCliente ComId(ObjectId id)
        {
            this.Id = id;
            return this;
        }
    }
}
