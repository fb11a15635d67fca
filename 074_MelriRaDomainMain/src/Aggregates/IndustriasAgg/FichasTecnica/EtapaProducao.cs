/*
 * Models one production stage of a technical sheet: a phase reference, a description, a duration
 * given as hours, minutes and seconds, its raw materials and its collaborators. Instances are
 * built fluently. Criar returns an empty, unchecked object, the Com... methods fill it and return
 * the same instance, and Build passes the collected values to the validating constructor to
 * produce a new instance. Order, company-product and reservation work is then forwarded to each
 * raw material.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Industrias;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica
{
    public class EtapaProducao
    {
        #region Constructor

        private EtapaProducao()
        {

        }

        private EtapaProducao(
            ObjectId faseProducaoReferencia,
            string descricao,
            int hora,
            int minuto,
            int segundo,
            IEnumerable<MateriaPrima> materiasPrimas,
            IEnumerable<ColaboradorEtapaOrdemProducao> colaboradores)
        {
            // Rejects the stage when two raw materials share a ProdutoReferencia. A null list
            // counts as empty here. For example, materials referencing A, B and A fail.
            AssertionConcern.AssertArgumentFalse(
                HelperIEnumerable.ToListEmptyWhenNull(materiasPrimas)
                    .GroupBy(x => x.ProdutoReferencia)
                    .Any(x => x.Count() > 1),
                "Existem matérias-primas duplicadas!");

            #region Validation
            this.MateriasPrimas = materiasPrimas;

            this.FaseProducaoReferencia = faseProducaoReferencia;
            this.Descricao = descricao;

            this.Hora = hora;
            this.Minuto = minuto;
            this.Segundo = segundo;

            this.Colaboradores = colaboradores;

            // Runs only after the fields are assigned, because TempoDecimal is computed from Hora,
            // Minuto and Segundo. A stage of 0h 0m 0s, or any whose computed time is not above
            // zero, is rejected.
            AssertionConcern.AssertArgumentTrue(this.TempoDecimal > 0, string.Format(Messages.exception_Invalido, "Tempo", GetType().Name));

            #endregion
        }
        #endregion

        #region Properties

        public virtual ObjectId FaseProducaoReferencia { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual int Hora { get; protected set; }

        public virtual int Minuto { get; protected set; }

        public virtual int Segundo { get; protected set; }

        public virtual IEnumerable<MateriaPrima> MateriasPrimas { get; protected set; }

        public virtual IEnumerable<ColaboradorEtapaOrdemProducao> Colaboradores { get; protected set; }

        /// <summary>
        /// Adds up each raw material's Total. An empty list gives zero.
        /// </summary>
        public virtual decimal TotalMateriasPrimas
        {
            get
            {
                return MateriasPrimas.Sum(x => x.Total);
            }
        }

        /// <summary>
        /// Each of these three properties creates a new CalculoTempo from the current fields, so
        /// they follow any later ComHora, ComMinuto or ComSegundo call.
        /// </summary>
        public virtual decimal TempoDecimal => new CalculoTempo(Hora, Minuto, Segundo).TempoDecimal;

        public virtual TimeSpan Tempo => new CalculoTempo(Hora, Minuto, Segundo).Tempo;

        public virtual string Duracao => new CalculoTempo(Hora, Minuto, Segundo).TempoString;
        #endregion

        #region Methods

        /// <summary>
        /// Takes the reference as text and converts it to an ObjectId through
        /// HelperObjectId.TryParseReferencia.
        /// </summary>
        public virtual EtapaProducao ComFaseProducaoReferencia(string faseProducaoReferencia)
        {
            this.FaseProducaoReferencia = HelperObjectId.TryParseReferencia(faseProducaoReferencia);
            return this;
        }

        public virtual EtapaProducao ComDescricao(string descricao)
        {
            this.Descricao = descricao;
            return this;
        }

        public virtual EtapaProducao ComHora(int hora)
        {
            this.Hora = hora;
            return this;
        }

        public virtual EtapaProducao ComMinuto(int minuto)
        {
            this.Minuto = minuto;
            return this;
        }

        public virtual EtapaProducao ComSegundo(int segundo)
        {
            this.Segundo = segundo;
            return this;
        }

        public virtual EtapaProducao ComMateriasPrimas(IEnumerable<MateriaPrima> materiasPrimas)
        {
            this.MateriasPrimas = materiasPrimas;
            return this;
        }

        public virtual EtapaProducao ComColaboradores(IEnumerable<ColaboradorEtapaOrdemProducao> colaboradores)
        {
            this.Colaboradores = colaboradores;
            return this;
        }


        /// <summary>
        /// Starts the builder through the private parameterless constructor. No validation happens
        /// until Build is called.
        /// </summary>
        public static EtapaProducao Criar()
        {
            return new EtapaProducao();
        }

        /// <summary>
        /// Returns a separate, validated instance and leaves this builder unchanged. The same
        /// collection objects are handed over by reference, not copied.
        /// </summary>
        public virtual EtapaProducao Build()
        {
            return new EtapaProducao(
                   this.FaseProducaoReferencia,
                   this.Descricao,
                   this.Hora,
                   this.Minuto,
                   this.Segundo,
                   this.MateriasPrimas,
                   this.Colaboradores
                   );
        }

        /// <summary>
        /// Maps each raw material to its reservation quantity for the given company products.
        /// Select is deferred, so the quantities are recomputed every time the result is
        /// enumerated.
        /// </summary>
        public virtual IEnumerable<EstoqueQuantidadeReservaProducao> ObterQuantidadesProducao(IEnumerable<ProdutoEmpresa> produtosEmpresa)
        {
            return this.MateriasPrimas.Select(x => x.ObterQuantidadeProducao(produtosEmpresa));
        }

        /// <summary>
        /// Hands the order to every raw material. The stage itself keeps no reference to it.
        /// </summary>
        public virtual void ComOrdemProducao(OrdemProducao ordemProducao)
        {
            foreach (var materiaPrima in this.MateriasPrimas)
                materiaPrima.ComOrdemProducao(ordemProducao);
        }

        /// <summary>
        /// Lets each raw material resolve its own company product data from the supplied list.
        /// </summary>
        public virtual void PreencherProdutosEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            foreach (var materiaPrima in MateriasPrimas)
                materiaPrima.PreencherProdutosEmpresa(produtosServicosEmpresa);
        }

        #endregion
    }
}
