/*
 * Custo is a stored, company-scoped cost entity with a description, a profit percentage and a list
 * of ItemCusto entries. Its selling-expense percentage is not stored: it is computed from the
 * items each time it is read. The constructor sets the fields and then validates them, so any
 * Custo built through it has a non-empty description and an item total of at most 100.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Custos
{
    [CollectionName("Custos")]
    public class Custo : Entity, IEntityEmpresa
    {
        public virtual string Descricao { get; protected set; }
        public virtual decimal PercentualLucro { get; protected set; }
        public virtual IEnumerable<ItemCusto> Incidencias { get; protected set; }

        public virtual decimal PercentualDespesaComercializacao
        {
            get
            {
                // This is recomputed on every read. Items of 10 and 25.5 give 35.5, and an empty
                // list gives 0. A null Incidencias makes Sum throw.
                return Incidencias.Sum(x => x.Percentual);
            }
        }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public Custo(string descricao, decimal percentualLucro, IEnumerable<ItemCusto> incidencias, ObjectId empresaReferencia,
            bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, 
                string.Format(Resources.Messages.exception_Invalido, "Descricao", GetType().Name));

            Descricao = descricao;
            PercentualLucro = percentualLucro;
            Incidencias = incidencias;
            
            // This check must run after Incidencias is assigned, because the property reads that
            // list. A total of exactly 100 still passes.
            AssertionConcern.AssertArgumentFalse(PercentualDespesaComercializacao > 100, 
                string.Format(Resources.Messages.exception_Invalido, "PercentualDespesaComercializacao", GetType().Name));

            EmpresaReferencia = empresaReferencia;
        }

        public Custo()
        {
        }
    }
}
