/*
 * Fluent builder that stores each Locacao constructor argument in a private field through the
 * Setar methods and AdicionarHistoricos, then in Criar passes them all to the Locacao constructor
 * together with Ativo, Versao and Id inherited from FactoryEntityBase. Setters can be called in
 * any order and repeatedly, the last value winning. Unset fields keep their defaults (null, zero,
 * DateTime.MinValue, default ObjectId), and a company reference left at its default makes the
 * Locacao constructor's assertion fail.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Locacoes;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Locacoes
{
    public class LocacaoFactory : FactoryEntityBase<LocacaoFactory>
    {
        private ObjectId _empresaReferencia;
        private DateTime _dataInicio;
        private DateTime _dataFinal;
        private string _observacao;
        private string _usuario;
        private SituacaoLocacao _situacaoLocacao;
        private long _davOsGerado;
        private string _davOsReferencia;
        private string _produtoServicoReferencia;
        private string _pessoaReferencia;
        private string _objetoReferencia;
        private decimal _precoUnitario;
        private long _numeroLocacao;
        private decimal _totalPrePagamento;
        private decimal _totalDescontoJaAplicado;
        /// <summary>
        /// Stays null until AdicionarHistoricos receives at least one item.
        /// </summary>
        List<HistoricoLocacao> _historicos;

        public virtual LocacaoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // Unlike the person and product/service references, which are kept as strings and
            // parsed by the Locacao constructor, the company reference is parsed here at the time
            // of the call.
            _empresaReferencia = Core.HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        public virtual LocacaoFactory SetarDataInicialLocacao(DateTime dataInicio)
        {
            _dataInicio = dataInicio;
            return this;
        }

        public virtual LocacaoFactory SetarDataFinalLocacao(DateTime dataFinal)
        {
            _dataFinal = dataFinal;
            return this;
        }

        public virtual LocacaoFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;
            return this;
        }

        public virtual LocacaoFactory SetarStatusLocacao(SituacaoLocacao situacaoLocacao)
        {
            _situacaoLocacao = situacaoLocacao;
            return this;
        }

        public virtual LocacaoFactory SetarDavOsGerado(long davOsGerado)
        {
            _davOsGerado = davOsGerado;
            return this;
        }

        public virtual LocacaoFactory SetarDavOsReferencia(string davOsReferencia)
        {
            _davOsReferencia = davOsReferencia;
            return this;
        }

        public virtual LocacaoFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;
            return this;
        }

        public virtual LocacaoFactory AdicionarHistoricos(IEnumerable<HistoricoLocacao> historicos)
        {
            var listaHistoricos = historicos.ToListEmptyWhenNull();
            // When the converted list has no items, _historicos is left as it was, so an earlier
            // list is not cleared.
            if (!listaHistoricos.Any())
                return this;

            // A non-empty input replaces rather than appends to any earlier list, copying it into
            // a new List: calling with [h1, h2] and then [h3] leaves only [h3], and a later call
            // with [] still keeps [h3].
            _historicos = new List<HistoricoLocacao>(listaHistoricos);
            return this;
        }

        public virtual LocacaoFactory SetarProdutoServicoReferencia(string produtoServicoReferencia)
        {
            _produtoServicoReferencia = produtoServicoReferencia;
            return this;
        }

        public virtual LocacaoFactory SetarPessoaReferencia(string pessoaReferencia)
        {
            _pessoaReferencia = pessoaReferencia;
            return this;
        }

        public virtual LocacaoFactory SetarObjetoReferencia(string objetoReferencia)
        {
            _objetoReferencia = objetoReferencia;
            return this;
        }

        public virtual LocacaoFactory SetarPrecoUnitario(decimal precoUnitario)
        {
            _precoUnitario = precoUnitario;
            return this;
        }

        public virtual LocacaoFactory SetarTotalPrePagamento(decimal totalPrePagamento)
        {
            _totalPrePagamento = totalPrePagamento;
            return this;
        }

        public virtual LocacaoFactory SetarTotalDescontoJaAplicado(decimal totalDescontoJaAplicado)
        {
            _totalDescontoJaAplicado = totalDescontoJaAplicado;
            return this;
        }

        public virtual LocacaoFactory SetarNumeroLocacao(long numeroLocacao)
        {
            _numeroLocacao = numeroLocacao;
            return this;
        }

        /// <summary>
        /// Each call builds a new Locacao from the current field values, so the factory can be
        /// reused; arguments follow the constructor's positional order, and _historicos is still
        /// null here if no non-empty list was ever added.
        /// </summary>
        public virtual Locacao Criar()
        {
            return new Locacao(_empresaReferencia, _dataInicio, _dataFinal, _observacao, _situacaoLocacao, _davOsGerado, _davOsReferencia, _usuario, _historicos, _produtoServicoReferencia, _pessoaReferencia, _objetoReferencia, _precoUnitario, _totalPrePagamento, _totalDescontoJaAplicado, _numeroLocacao, Ativo, Versao, Id);
        }
    }

}
