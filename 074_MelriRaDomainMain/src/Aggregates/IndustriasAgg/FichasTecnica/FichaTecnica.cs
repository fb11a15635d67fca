/*
 * Models a technical sheet as a list of production stages, and computes its time and raw-material
 * cost totals on demand from those stages. An instance can be built through the validating
 * constructor, or through Criar, the Com setters and then Build, which sends the gathered values
 * through the same checks. ComOrdemProducao hands one production order to every stage, and
 * ObterMateriasPrimas collects the raw materials of all stages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica
{
    public class FichaTecnica
    {
        /// <summary>
        /// Skips all validation, so EtapasProducao stays null until ComEtapasProducao sets it, and
        /// the computed totals cannot be read before then.
        /// </summary>
        public FichaTecnica()
        {
        }

        public FichaTecnica(ObjectId custoReferencia, IEnumerable<EtapaProducao> etapasProducao, decimal outrosCustos, decimal previsaoProducao, string observacao)
        {
            // A null argument becomes an empty list, so the next check reports the
            // invalid-argument message instead of failing on null.
            var _etapasProducao = etapasProducao.ToListEmptyWhenNull();
           
            AssertionConcern.AssertArgumentTrue(_etapasProducao.Any(), string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "EtapasProducao", this.GetType().Name));
            // Grouping by FaseProducaoReferencia rejects two stages for the same phase; for
            // example, stages for phases A, B and A give group A a count of 2.
            AssertionConcern.AssertArgumentFalse(_etapasProducao.GroupBy(etapa => etapa.FaseProducaoReferencia).Any(x => x.Count() > 1), "Existem etapas de produção duplicadas!");
            // The raw-material check counts all stages together, so one stage may have none as
            // long as another has some.
            AssertionConcern.AssertArgumentTrue(_etapasProducao.SelectMany(etapa => etapa.MateriasPrimas).ToListEmptyWhenNull().Any(), string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "materiasPrimas", this.GetType().Name));
            // Zero or negative forecasts are rejected, while OutrosCustos has no range check.
            AssertionConcern.AssertArgumentTrue(previsaoProducao > 0, string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "PrevisaoProducao", this.GetType().Name));

            this.CustoReferencia = custoReferencia;
            this.EtapasProducao = etapasProducao;
            this.OutrosCustos = outrosCustos;
            this.PrevisaoProducao = previsaoProducao;
            this.Observacao = observacao;
        }

        public virtual ObjectId CustoReferencia { get; protected set; }
        public virtual IEnumerable<EtapaProducao> EtapasProducao { get; protected set; }
        public virtual decimal OutrosCustos { get; protected set; }
        public virtual decimal PrevisaoProducao { get; protected set; }

        public virtual decimal TempoProducao
        {
            // Adds each stage's decimal time, alongside the TimeSpan sum in Tempo.
            get { return this.EtapasProducao.Sum(etapaProducao => etapaProducao.TempoDecimal); }
        }
        public virtual TimeSpan Tempo
        {
            // Starts from zero and adds stage times; for example, 1h30 plus 0h45 gives 2h15.
            get { return this.EtapasProducao.Aggregate(TimeSpan.Zero, (current, etapaProducao) => current + etapaProducao.Tempo); }
        }
        public virtual decimal ValorCustoMateriaPrima
        {
            get { return this.EtapasProducao.Sum(etapaProducao => etapaProducao.TotalMateriasPrimas); }
        }
        public virtual string Observacao { get; protected set; }

        #region Métodos

        public virtual FichaTecnica ComCustoReferencia(string custoReferencia)
        {
            this.CustoReferencia = HelperObjectId.TryParseReferencia(custoReferencia);

            return this;
        }
        public virtual FichaTecnica ComEtapasProducao(IEnumerable<EtapaProducao> etapasProducao)
        {
            this.EtapasProducao = etapasProducao;

            return this;
        }
        public virtual FichaTecnica ComPrevisaoProducao(decimal previsaoProducao)
        {
            this.PrevisaoProducao = previsaoProducao;

            return this;
        }
        public virtual FichaTecnica ComOutrosCustos(decimal outrosCustos)
        {
            this.OutrosCustos = outrosCustos;

            return this;
        }
        public virtual FichaTecnica ComObservacao(string observacao)
        {
            this.Observacao = observacao;

            return this;
        }
        public static FichaTecnica Criar()
        {
            return new FichaTecnica();
        }
        /// <summary>
        /// Returns a new instance rather than this, so the constructor checks apply and throw on
        /// invalid accumulated values.
        /// </summary>
        public virtual FichaTecnica Build()
        {
            return new FichaTecnica(this.CustoReferencia, this.EtapasProducao, this.OutrosCustos, this.PrevisaoProducao, this.Observacao);
        }
        public virtual void ComOrdemProducao(OrdemProducao ordemProducao)
        {
            // Every stage receives the same order instance.
            foreach (var etapaProducao in this.EtapasProducao)
            {
                etapaProducao.ComOrdemProducao(ordemProducao);
            }
        }        
        public virtual IEnumerable<MateriaPrima> ObterMateriasPrimas()
        {
            // The query is deferred, so it reflects the stages present when it is enumerated.
            return this.EtapasProducao.SelectMany(e => e.MateriasPrimas);
        }
        #endregion
    }
}
