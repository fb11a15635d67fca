/*
 * Models an industry worker's employment terms: admission date, salary, a production flag and an
 * employer reference as an ObjectId. Instances are built step by step. Criar returns an empty
 * object, the Com methods fill it in and return the same instance, and Build copies the values
 * through the validating constructor. ObterSalario then gives the salary owed for a given month,
 * prorating the admission month.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores
{
    public class ColaboradorIndustria
    {
        #region Atributos

        private DateTime dataAdmissao;
        private decimal salario;
        private bool producao;
        private ObjectId empresaReferencia;

        #endregion

        #region Struture

        /// <summary>
        /// Private and parameterless, so only Criar can create the unvalidated empty instance that
        /// the Com methods fill in.
        /// </summary>
        private ColaboradorIndustria() { }

        public ColaboradorIndustria(DateTime dataAdmissao, decimal salario, bool producao, ObjectId empresaReferencia)
        {
            // The checks run before any property is assigned. They reject a salary of zero or less
            // and a date left at DateTime.MinValue, and each message names the property and this
            // type.
            AssertionConcern.AssertArgumentTrue(salario > 0, string.Format(Messages.exception_Invalido, nameof(Salario), this.GetType().Name));
            AssertionConcern.AssertArgumentTrue(dataAdmissao > DateTime.MinValue, string.Format(Messages.exception_Invalido, nameof(DataAdmissao), this.GetType().Name));

            this.DataAdmissao = dataAdmissao;
            this.Salario = salario;
            this.Producao = producao;
            this.EmpresaReferencia = empresaReferencia;
        }
        #endregion

        #region Propriedades
        public virtual DateTime DataAdmissao { get => dataAdmissao; protected set => dataAdmissao = value; }
        public virtual decimal Salario { get => salario; protected set => salario = value; }
        public virtual bool Producao { get => producao; protected set => producao = value; }
        public virtual ObjectId EmpresaReferencia { get => empresaReferencia; protected set => empresaReferencia = value; }

        #endregion

        #region Métodos

        public static ColaboradorIndustria Criar()
        {
            return new ColaboradorIndustria();
        }

        /// <summary>
        /// Only this step passes the gathered values through the public constructor, so the salary
        /// and date checks apply here and not while the Com methods run.
        /// </summary>
        public virtual ColaboradorIndustria Build()
        {
            return new ColaboradorIndustria(this.DataAdmissao, this.Salario, this.Producao, this.EmpresaReferencia);
        }

        /// <summary>
        /// The Com methods skip validation and return this, so calls can be chained before Build.
        /// </summary>
        public virtual ColaboradorIndustria ComDataAdmissao(DateTime dataAdmissao)
        {
            this.DataAdmissao = dataAdmissao;
            return this;
        }

        public virtual ColaboradorIndustria ComSalario(decimal salario)
        {
            this.Salario = salario;
            return this;
        }

        public virtual ColaboradorIndustria ComProducao(bool producao)
        {
            this.Producao = producao;
            return this;
        }

        /// <summary>
        /// Takes the reference as text and converts it with HelperObjectId.TryParseReferencia
        /// rather than accepting an ObjectId directly.
        /// </summary>
        public virtual ColaboradorIndustria ComEmpresaReferencia(string empresaReferencia)
        {
            this.EmpresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        /// <summary>
        /// Returns zero when admission falls in a later month of the same year, a prorated amount
        /// in the admission month itself, and the full salary in every other case.
        /// </summary>
        public virtual decimal ObterSalario(DateTime dataReferencia)
        {
            decimal valor;
            var dtAdmissao = this.DataAdmissao;

            if (this.DataAdmissao.Year.Equals(dataReferencia.Year) && this.DataAdmissao.Month > dataReferencia.Month)
                return 0;

            if (this.DataAdmissao.Month.Equals(dataReferencia.Month) && this.DataAdmissao.Year.Equals(dataReferencia.Year))
            {
                // Prorates on a fixed 30-day month. For example, a salary of 3000 with admission
                // on day 10 gives 3000 / 30 = 100 per day times 30 - 10 = 20 days, so 2000.
                var val = this.Salario / 30;
                var newDay = 30;
                var calculoDias = (newDay - dtAdmissao.Day);
                valor = val * calculoDias;
            }
            else
                valor = this.Salario;

            return valor;
        }

        #endregion
    }
}
