/*
 * Stores a named set of saved parameter values for a report module, together with when it was last
 * used. The full constructor normalises the name and the parameter list, RegistrarUso updates the
 * usage time, and NomeOuPadrao gives a display name even for instances built through the
 * parameterless constructor.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    [CollectionName("RelatoriosParametrosTemplate")]
    public class RelatorioParametroTemplate : EntityBase
    {
        public const string NomePadrao = "Padrão";

        #region Construtores
        public RelatorioParametroTemplate(string identificacaoModuloRelatorio, string nome, IEnumerable<RelatorioParametroTemplateValor> parametros, DateTime dataUltimoUso = default(DateTime), ObjectId id = default(ObjectId)) : base (id)
        {
            IdentificacaoModuloRelatorio = identificacaoModuloRelatorio;
            // A null or whitespace name becomes NomePadrao, and any other name is trimmed, so "
            // Mensal " is stored as "Mensal".
            Nome = String.IsNullOrWhiteSpace(nome) ? NomePadrao : nome.Trim();
            Parametros = parametros.IsNull() ? new List<RelatorioParametroTemplateValor>() : parametros.ToListEmptyWhenNull(); // Evitar recusa do Mongo em salvar null
            // Stays default(DateTime) when the caller passes no date.
            DataUltimoUso = dataUltimoUso;
        }
        #endregion

        #region Métodos
        public virtual void RegistrarUso()
        {
            // Uses local time from DateTime.Now, not UTC.
            this.DataUltimoUso = DateTime.Now;
        }
        #endregion

        #region Atributos
        public virtual string IdentificacaoModuloRelatorio { get; protected set; }
        public virtual string Nome { get; protected set; }
        public virtual IReadOnlyCollection<RelatorioParametroTemplateValor> Parametros { get; protected set; }
        public virtual DateTime DataUltimoUso { get; protected set; }

        /// <summary>
        /// Falls back to NomePadrao because the parameterless constructor skips the name
        /// normalisation and can leave Nome null or blank.
        /// </summary>
        public virtual string NomeOuPadrao { get { return String.IsNullOrWhiteSpace(Nome) ? NomePadrao : Nome; } }
        #endregion
        
        #region Construtor para Frameworks
        public RelatorioParametroTemplate()
        {
            // Usado pelos frameworks
        }
        #endregion
    }
}
