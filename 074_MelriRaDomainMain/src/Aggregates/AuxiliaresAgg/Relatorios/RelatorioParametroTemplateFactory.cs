/*
 * Chained builder for RelatorioParametroTemplate: each Setar method stores one value and returns
 * this. Criar passes these values, plus the Id from EntityBaseFactory, to the entity's full
 * constructor, which does the name and list normalisation. Values left unset keep their defaults:
 * an empty parameter list, a null name that the entity turns into the default name, and
 * default(DateTime) as the last-use date.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Report.Helper;
using MongoDB.Bson;

// ReSharper disable once CheckNamespace
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Relatorios
{
    public class RelatorioParametroTemplateFactory : EntityBaseFactory<RelatorioParametroTemplateFactory>
    {
        #region Construtores
        public RelatorioParametroTemplateFactory()
        {
            // Construtor usado pelo EntityBaseFactory
            Parametros = new List<RelatorioParametroTemplateValor>();
        }
        #endregion

        #region Setters
        public virtual RelatorioParametroTemplateFactory SetarIdentificacaoModuloRelatorio(string identificacaoModuloRelatorio)
        {
            this.IdentificacaoModuloRelatorio = identificacaoModuloRelatorio;
            return this;
        }

        public virtual RelatorioParametroTemplateFactory SetarNome(string nome)
        {
            this.Nome = nome;
            return this;
        }

        public virtual RelatorioParametroTemplateFactory SetarParametros(IEnumerable<RelatorioParametroTemplateValor> parametros)
        {
            // The factory keeps the sequence as given and does not enumerate it, so a null passed
            // here still becomes an empty list in the entity.
            this.Parametros = parametros;
            return this;
        }

        public virtual RelatorioParametroTemplateFactory SetarDataUltimoUso(DateTime dataUltimoUso)
        {
            this.DataUltimoUso = dataUltimoUso;
            return this;
        }
        #endregion

        #region Criar
        public virtual RelatorioParametroTemplate Criar()
        {
            return new RelatorioParametroTemplate(IdentificacaoModuloRelatorio, Nome, Parametros, DataUltimoUso, Id);
        }
        #endregion

        #region Atributos
        private string IdentificacaoModuloRelatorio { get; set; }
        private string Nome { get; set; }
        private IEnumerable<RelatorioParametroTemplateValor> Parametros { get; set; }
        private DateTime DataUltimoUso { get; set; }
        #endregion
    }
}
