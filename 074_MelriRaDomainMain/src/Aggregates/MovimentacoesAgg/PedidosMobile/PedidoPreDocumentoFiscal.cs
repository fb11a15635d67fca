/*
 * Holds a timestamp, person, user name, company, account plan, cost center, account, interest,
 * fine and a set of payment-species-to-account relations behind IPreDocumentoFiscal. Values are
 * filled through a fluent chain started by Criar, where each Com method stores its argument and
 * returns a fresh copy made by Build. ObterRelacaoEspecieConta then picks the relation for a
 * payment species and an optional card administrator. It falls back to a species-only match, and
 * finally to a default relation built from the company, account, plan and cost center set earlier.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesEspecieConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public class PedidoPreDocumentoFiscal : IPreDocumentoFiscal
    {
        /// <summary>
        /// Parameterless and private, so Criar is the only outside way to start; every property
        /// begins at its default value.
        /// </summary>
        private PedidoPreDocumentoFiscal()
        {
        }
        /// <summary>
        /// Used only by Build to copy the current property values into a new instance; the
        /// relations enumerable is passed as the same reference, so the copy shares that
        /// collection.
        /// </summary>
        private PedidoPreDocumentoFiscal(DateTime datahora, Pessoa pessoa, string nomeusuario, Pessoa empresa, PlanoConta planoconta, CentroCusto centrocusto, Conta conta, IJuro juro, Multa multa, IEnumerable<RelacaoEspecieConta> relacoesEspecieConta)
        {
            DataHora = datahora;
            Pessoa = pessoa;
            NomeUsuario = nomeusuario;
            Empresa = empresa;
            PlanoConta = planoconta;
            CentroCusto = centrocusto;
            Conta = conta;
            Juro = juro;
            Multa = multa;
            this.RelacoesEspecieConta = relacoesEspecieConta;
        }
        /// <summary>
        /// Copy step behind every Com method: returns a new object with the same values, so later
        /// scalar changes to one object do not reach the other.
        /// </summary>
        protected virtual PedidoPreDocumentoFiscal Build()
        {
            return new PedidoPreDocumentoFiscal(DataHora, Pessoa, NomeUsuario, Empresa, PlanoConta, CentroCusto, Conta, Juro, Multa, RelacoesEspecieConta);
        }
        public static PedidoPreDocumentoFiscal Criar()
        {
            return new PedidoPreDocumentoFiscal();
        }
        /// <summary>
        /// Like every Com method, this also changes the receiver before copying, so both the
        /// receiver and the returned object hold the new value; a chain such as
        /// Criar().ComDataHora(d).ComPessoa(p) ends with an object holding both d and p.
        /// </summary>
        public virtual PedidoPreDocumentoFiscal ComDataHora(DateTime datahora)
        {
            this.DataHora = datahora;
            return this.Build();
        }
        public virtual PedidoPreDocumentoFiscal ComPessoa(Pessoa pessoa)
        {
            this.Pessoa = pessoa;
            return this.Build();
        }
        public virtual PedidoPreDocumentoFiscal ComNomeUsuario(string nomeusuario)
        {
            this.NomeUsuario = nomeusuario;
            return this.Build();
        }
        public virtual PedidoPreDocumentoFiscal ComEmpresa(Pessoa empresa)
        {
            this.Empresa = empresa;
            return this.Build();
        }
        public virtual PedidoPreDocumentoFiscal ComPlanoConta(PlanoConta planoconta)
        {
            this.PlanoConta = planoconta;
            return Build();
        }
        public virtual PedidoPreDocumentoFiscal ComCentroCusto(CentroCusto centrocusto)
        {
            this.CentroCusto = centrocusto;
            return this.Build();
        }
        public virtual PedidoPreDocumentoFiscal ComConta(Conta conta)
        {
            this.Conta = conta;
            return this.Build();
        }
        public virtual PedidoPreDocumentoFiscal ComJuro(IJuro juro)
        {
            this.Juro = juro;
            return this.Build();
        }
        public virtual PedidoPreDocumentoFiscal ComMulta(Multa multa)
        {
            this.Multa = multa;
            return this.Build();
        }
        public virtual PedidoPreDocumentoFiscal ComRelacoesEspecieConta(IEnumerable<RelacaoEspecieConta> relacoesEspecieConta)
        {
            this.RelacoesEspecieConta = relacoesEspecieConta;
            return this.Build();
        }
        public virtual DateTime DataHora
        {
            get;
            protected set;
        }
        public virtual Pessoa Pessoa
        {
            get;
            protected set;
        }
        public virtual string NomeUsuario
        {
            get;
            protected set;
        }
        public virtual Pessoa Empresa
        {
            get;
            protected set;
        }
        public virtual PlanoConta PlanoConta
        {
            get;
            protected set;
        }
        public virtual CentroCusto CentroCusto
        {
            get;
            protected set;
        }
        public virtual Conta Conta
        {
            get;
            protected set;
        }
        public virtual IJuro Juro
        {
            get;
            protected set;
        }
        public virtual Multa Multa
        {
            get;
            protected set;
        }
        /// <summary>
        /// Always returns 0 here; being virtual, a derived type can supply another number.
        /// </summary>
        public virtual long RetornarNumeroDocumento()
        {
            return 0;
        }
        /// <summary>
        /// The emission start is read straight from DataHora, so it stays DateTime's default value
        /// if ComDataHora was never called.
        /// </summary>
        public virtual DateTime RetornarDataInicioEmissao()
        {
            return this.DataHora;
        }
        public virtual IEnumerable<RelacaoEspecieConta> RelacoesEspecieConta
        {
            get;
            protected set;
        }
        /// <summary>
        /// Lookup runs from most to least specific: species code plus card administrator, then
        /// species code alone, then a newly built default relation.
        /// </summary>
        public virtual RelacaoEspecieConta ObterRelacaoEspecieConta(int codigoEspeciePagamento, string administradoraCartao)
        {
            // With no card administrator given, the first relation with the species code wins;
            // otherwise both the code and the parsed administrator reference must match. A null
            // collection yields null through the null-conditional.
            var especieContaEscolhida = HelperString.IsNullOrEmpty(administradoraCartao)
                ? RelacoesEspecieConta?.FirstOrDefault(x => x.CodigoEspeciePagamento.Equals(codigoEspeciePagamento))
                : RelacoesEspecieConta?.FirstOrDefault(x => x.CodigoEspeciePagamento.Equals(codigoEspeciePagamento) && x.AdministradoraCartaoReferencia.Equals(administradoraCartao.TryParseReferencia()));
            // A card-specific search that found nothing retries on species code alone, e.g. code 3
            // with an administrator that no relation references returns the first code-3 relation.
            if (especieContaEscolhida.IsNull())
            {
                especieContaEscolhida = RelacoesEspecieConta?.FirstOrDefault(x => x.CodigoEspeciePagamento.Equals(codigoEspeciePagamento));
            }
            // No matching relation, or no collection at all: a default is built from the company
            // id, account, plan and cost center, so Empresa must be set before this point because
            // its Id is read.
            if (especieContaEscolhida.IsNull())
            {
                return FluentFactory<RelacaoEspecieContaFactory>.Init()
                    .SetarEmpresaReferencia(this.Empresa.Id)
                    .SetarConta(this.Conta)
                    .SetarPlanoConta(this.PlanoConta).SetarCentroCusto(this.CentroCusto)
                    .Criar();
            }
            return especieContaEscolhida;
        }
    }
}
