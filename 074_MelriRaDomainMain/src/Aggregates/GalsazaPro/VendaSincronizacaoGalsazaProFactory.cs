/*
 * Builds a VendaSincronizacaoGalsazaPro with chained setters and then Criar. Each setter stores
 * one value and returns the same factory. The values stay after Criar, so a second call builds
 * another record from the same field values. Validation is left to the entity's constructor.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.GalsazaPro
{
    public class VendaSincronizacaoGalsazaProFactory : FactoryEntityBase<VendaSincronizacaoGalsazaProFactory>
    {
        /// <summary>
        /// Unless SetarReferencia is given a non-empty value, this stays default and Criar throws
        /// through the constructor's assertion.
        /// </summary>
        private ObjectId referencia;
        private ObjectId empresaReferencia;
        /// <summary>
        /// Fields left unset keep their defaults, such as numero 0, total 0m and data
        /// DateTime.MinValue, and nothing checks them.
        /// </summary>
        private long numero;
        private DateTime data;
        private bool cancelada;
        private decimal total;
        private TipoMovimentacao tipo;

        public virtual VendaSincronizacaoGalsazaProFactory SetarReferencia(ObjectId referencia)
        {
            this.referencia = referencia;
            return this;
        }

        public virtual VendaSincronizacaoGalsazaProFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            this.empresaReferencia = empresaReferencia;
            return this;
        }

        public virtual VendaSincronizacaoGalsazaProFactory SetarNumero(long numero)
        {
            this.numero = numero;
            return this;
        }

        public virtual VendaSincronizacaoGalsazaProFactory SetarData(DateTime data)
        {
            this.data = data;
            return this;
        }

        public virtual VendaSincronizacaoGalsazaProFactory SetarCancelada(bool cancelada)
        {
            this.cancelada = cancelada;
            return this;
        }

        public virtual VendaSincronizacaoGalsazaProFactory SetarTotal(decimal total)
        {
            this.total = total;
            return this;
        }

        public virtual VendaSincronizacaoGalsazaProFactory SetarTipo(TipoMovimentacao tipo)
        {
            this.tipo = tipo;
            return this;
        }

        public virtual VendaSincronizacaoGalsazaPro Criar()
        {
            // Always creates the record unsynchronized; Versao and Id come from the inherited
            // factory members.
            return new VendaSincronizacaoGalsazaPro(referencia, empresaReferencia, numero, data, cancelada, total, tipo, sincronizado: false, versao: Versao, id: Id);
        }
    }
}
