/*
 * Models a rural property tied to a company reference, with its registry codes, address,
 * exploration type, participation share and an optional list of third parties. The main
 * constructor first checks the company reference, code and name. It then hands the active flag,
 * version and id to the Entity base and assigns every value. Last, it registers the
 * whitespace-separated words of the code and name as search terms through
 * AdicionarInformacaoPesquisa. The parameterless constructor does none of this, and the protected
 * setters keep outside code from changing state.
 */
using MelriRa.Domain.Core;
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Resources;
using System.Collections.Generic;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PropriedadesRurais
{
    [CollectionName("PropriedadesRurais")]
    public class PropriedadeRural : Entity, IEntityEmpresa
    {
        #region Construtores
        public PropriedadeRural(
            ObjectId empresaReferencia,
            string codigo,
            string cafir,
            string caepf,
            string inscricaoEstadual,
            string nome,
            Endereco endereco,
            TipoExploracao tipoExploracao,
            decimal participacao,
            IEnumerable<Terceiro> terceiros = null,
            bool ativo = true,
            TimeSpan versao = new TimeSpan(),
            ObjectId id = new ObjectId())
        : base(ativo, versao, id)
        {
            // The company reference must not be default or empty, and the failure message labels
            // it Emitente. The code and name checks that follow require a length of at least one.
            // Cafir, Caepf, InscricaoEstadual, Endereco, TipoExploracao and Participacao get no
            // check, so any value is accepted, including a negative participation.
            AssertionConcern.AssertArgumentFalse(empresaReferencia.IsDefaultOrEmpty(), string.Format(Messages.exception_Invalido, "Emitente", this.GetType().Name));
            AssertionConcern.AssertArgumentLength(codigo, 1, Int32.MaxValue, string.Format(Messages.exception_Invalido, "Codigo", this.GetType().Name));
            AssertionConcern.AssertArgumentLength(nome, 1, Int32.MaxValue, string.Format(Messages.exception_Invalido, "Nome", this.GetType().Name));
            
            this.EmpresaReferencia = empresaReferencia;
            this.Codigo = codigo;
            this.Cafir = cafir;
            this.Caepf = caepf;
            this.InscricaoEstadual = inscricaoEstadual;
            this.Nome = nome;
            this.Endereco = endereco;
            this.TipoExploracao = tipoExploracao;
            this.Participacao = participacao;
            // The sequence is stored as passed, and with the default argument it stays null.
            this.Terceiros = terceiros;

            // Split() with no arguments breaks on whitespace, so a name such as "Sitio Boa Vista"
            // adds the three terms Sitio, Boa and Vista. This runs after the assignments because
            // it reads the properties just set.
            this.AdicionarInformacaoPesquisa(Codigo.Split());
            this.AdicionarInformacaoPesquisa(Nome.Split());
        }
        #endregion

        #region Implementação da interface
        public virtual ObjectId EmpresaReferencia
        {
            get;
            protected set;
        }
        #endregion
        #region Propriedades
        public virtual string Codigo
        {
            get;
            protected set;
        }

        public virtual string Cafir
        {
            get;
            protected set;
        }

        public virtual string Caepf
        {
            get;
            protected set;
        }

        public virtual string InscricaoEstadual
        {
            get;
            protected set;
        }

        public virtual string Nome
        {
            get;
            protected set;
        }

        public virtual Endereco Endereco
        {
            get;
            protected set;
        }

        public virtual TipoExploracao TipoExploracao
        {
            get;
            protected set;
        }

        public virtual decimal Participacao
        {
            get;
            protected set;
        }

        public virtual IEnumerable<Terceiro> Terceiros
        {
            get;
            protected set;
        }
        #endregion
        #region Construtores auxiliares
        /// <summary>
        /// Runs no checks and registers no search terms, so the properties declared here keep their
        /// defaults: null strings and references, and zero participation.
        /// </summary>
        public PropriedadeRural()
            : base()
        {
        }
        #endregion
    }
}
