/*
 * Models one stock item that must be issued to make a production order's product. It is built with
 * Criar and the chained Com methods, then completed with ComOrdemProducao and
 * PreencherProdutosEmpresa. Description, code, unit, stock and quantities come first from the
 * linked MateriaPrima and otherwise from the ProdutoEmpresa matched by reference. Quantities
 * needed and missing scale with the associated order's quantity. CriarQuantidadesEfetivar must run
 * before ObterQuantidadesEfetivar, whose field is unset until then, and it needs the order set
 * whenever the stock movement has quantities.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.EstoquesMovimentacao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.OrdensProducao
{
    /// <summary>
    /// Itens estoque que devem ser entragues para fabricar o
    /// produto da ordem de produção.
    /// MateriaPrima do produtoEmpresa não
    /// é igual a MateriaPrima da Ordem de Producao
    /// </summary>
    public class ItemEstoqueOrdemProducao : IItemEstoqueOrdemProducao, IItemEstoqueFisicoOrdemProducao, IItemOrdemProducao
    {
        
        #region Campos
        /// <summary>
        /// Set only through ComOrdemProducao; it is the source of the order quantity and of the
        /// completed stage end date.
        /// </summary>
        private OrdemProducao _ordemProducaoAssociada;
        /// <summary>
        /// Built by CriarQuantidadesEfetivar and handed out unchanged by ObterQuantidadesEfetivar.
        /// </summary>
        private IEnumerable<EstoqueQuantidadeOrdemProducaoSaida> _listDtoQuantidadeEfetivarSaida;
        private MateriaPrima _materiaPrimaReferencia;

        /// <summary>
        /// Both are filled by PreencherProdutosEmpresa from the supplied list, matched by
        /// ProdutoReferencia and SubstituidoProdutoReferencia.
        /// </summary>
        private ProdutoEmpresa _produtoEmpresa;
        private ProdutoEmpresa _substituidoProdutoEmpresa;
        #endregion

        #region Construtores

        /// <summary>
        /// Private so that instances are only made through Criar and then configured by the chained
        /// methods.
        /// </summary>
        private ItemEstoqueOrdemProducao() { }

        public static ItemEstoqueOrdemProducao Criar()
        {
            return new ItemEstoqueOrdemProducao();
        }

        public virtual ItemEstoqueOrdemProducao ComEstoque(Estoque estoque)
        {
            // A null stock leaves any Estoque already set untouched and still returns the instance
            // for chaining.
            if (HelperObject.IsNull(estoque))
                return this;

            Estoque = estoque.ObterEstoqueMovimentacao();

            return this;
        }
        public virtual ItemEstoqueOrdemProducao ComMateriaPrima(MateriaPrima materiaPrima)
        {
            _materiaPrimaReferencia = materiaPrima;

            // Passing null clears the material but keeps the ProdutoReferencia already set instead
            // of resetting it.
            ProdutoReferencia = materiaPrima != null ? materiaPrima.ProdutoReferencia : ProdutoReferencia;

            return this;
        }
        public virtual ItemEstoqueOrdemProducao ComProdutoReferencia(string produtoReferencia)
        {
            ProdutoReferencia = HelperObjectId.TryParseReferencia(produtoReferencia);

            return this;
        }
        public virtual ItemEstoqueOrdemProducao ComOrdemProducaoVinculadaReferencia(string ordemProducaoVinculadaReferencia)
        {
            OrdemProducaoVinculadaReferencia = HelperObjectId.TryParseReferencia(ordemProducaoVinculadaReferencia);

            return this;
        }
        public virtual ItemEstoqueOrdemProducao ComOrdemProducaoVinculadaDescricao(string ordemProducaoVinculadaDescricao)
        {
            OrdemProducaoVinculadaDescricao = ordemProducaoVinculadaDescricao;

            return this;
        }
        public virtual ItemEstoqueOrdemProducao ComSubstituidoProdutoReferencia(string itemSubtituidoProdutoReferencia)
        {
            SubstituidoProdutoReferencia = HelperObjectId.TryParseReferencia(itemSubtituidoProdutoReferencia);

            return this;
        }

        #endregion

        #region Propriedades

        public virtual EstoqueMovimentacao Estoque { get; protected set;}
        public virtual ObjectId ProdutoReferencia { get; protected set; }
        public virtual ObjectId SubstituidoProdutoReferencia { get; protected set; }
        public virtual ObjectId OrdemProducaoVinculadaReferencia { get; protected set; }
        public virtual string OrdemProducaoVinculadaDescricao { get; protected set; }
        public virtual string CodigoInterno
        {
            get
            {
                // The first non-null code wins: the material's product, then the material's
                // company product or service, then the matched ProdutoEmpresa, else an empty
                // string.
                return _materiaPrimaReferencia?.Produto?.CodigoInterno ??
                       _materiaPrimaReferencia?.ProdutoServicoEmpresa?.ProdutoServico?.CodigoInterno ??
                       _produtoEmpresa?.Produto?.CodigoInterno ?? string.Empty;
            }
        }
        public virtual string ProdutoDescricao
        {
            get
            {
                return _materiaPrimaReferencia?.Descricao ?? _produtoEmpresa?.Produto.Descricao ?? string.Empty;
            }
        }
        public virtual string UnidadeMedida
        {
            get
            {
                return _materiaPrimaReferencia?.UnidadeMedida ?? _produtoEmpresa?.Produto.UnidadeMedida.Sigla ?? string.Empty;
            }
        }


        public virtual Estoque EstoqueProdutoEmpresa
        {
            get
            {
                // The material's company stock is used only when it is present; otherwise the
                // matched ProdutoEmpresa's stock is used, and null is returned when neither
                // exists.
                if (_materiaPrimaReferencia != null && _materiaPrimaReferencia.EstoqueProdutoEmpresa != null)
                    return _materiaPrimaReferencia.EstoqueProdutoEmpresa;

                if (_produtoEmpresa != null)
                    return _produtoEmpresa.Estoque;

                return null;
            }
        }
        public virtual decimal Quantidade
        {
            get
            {
                // With a material this is the required quantity per unit produced; without one it
                // is the stock movement's own quantity, or 0 when there is no movement.
                if (_materiaPrimaReferencia != null)
                    return _materiaPrimaReferencia.QuantidadeNecessaria;

                var estoquemovimentacao = Estoque;
                if (estoquemovimentacao == null) return 0;

                return estoquemovimentacao.Quantidade;
            }
        }
        public virtual decimal ValorUnitario
        {
            get
            {
                // Cost comes only from the ProdutoEmpresa matched by PreencherProdutosEmpresa,
                // never from the material.
                return _produtoEmpresa.ValorCusto;
            }
        }
        public virtual decimal QuantidadeOrdemProducao
        {
            get
            {
                if (_ordemProducaoAssociada == null)
                    return 0;

                return _ordemProducaoAssociada.Quantidade;
            }
        }
        public virtual decimal QuantidadeNecessaria
        {
            // Example: an order for 10 units with Quantidade 2.5 needs 25.
            get { return QuantidadeOrdemProducao * Quantidade; }
        }
        public virtual decimal QuantidadeDisponivel
        {
            get
            {
                if (EstoqueProdutoEmpresa == null)
                    return 0;

                return EstoqueProdutoEmpresa.QuantidadeSaldo;
            }
        }
        public virtual decimal QuantidadeFalta
        {
            get
            {
                if (_materiaPrimaReferencia == null)
                {
                    // Example: 8 available against 25 needed gives (8 - 25) * -1 = 17 missing; 30
                    // available gives 0.
                    if ((QuantidadeDisponivel >= QuantidadeNecessaria))
                        return 0;

                    return (QuantidadeDisponivel - QuantidadeNecessaria) * -1;
                }

                // Items whose material unit is "H" never report a shortage; other materials use
                // the shortage they compute themselves.
                if (_materiaPrimaReferencia.UnidadeMedida == "H")
                    return 0;
                else
                    return _materiaPrimaReferencia.QuantidadeFalta;
            }
        }
        public virtual MateriaPrima MateriaPrima
        {
            get { return _materiaPrimaReferencia; }
        }
        public virtual ProdutoEmpresa ProdutoEmpresa
        {
            get
            {
                // The material's company product or service, converted to ProdutoEmpresa, is
                // preferred; when that gives null the matched ProdutoEmpresa is used.
                return HelperObject.To<ProdutoEmpresa>(_materiaPrimaReferencia?.ProdutoServicoEmpresa) ?? _produtoEmpresa;
            }
        }
        public virtual ProdutoEmpresa SubstituidoProdutoEmpresa
        {
            get { return _substituidoProdutoEmpresa; }
        }

        public virtual string ToTextRelatorio
        {
            get
            {
                var estoque = Estoque;
                // Delegates the report text to the stock movement.
                return estoque.ToTextRelatorio();
            }
        }

        #endregion

        #region Métodos de Override

        public override string ToString()
        {
            // An item tied to another production order shows that order's description; otherwise
            // it shows "description - unit".
            if (!OrdemProducaoVinculadaReferencia.IsDefaultOrEmpty())
                return OrdemProducaoVinculadaDescricao;

            return string.Format("{0} - {1}", ProdutoDescricao, UnidadeMedida);
        }

        #endregion;

        #region Métodos Virtuais

        public virtual void CriarQuantidadesEfetivar()
        {
            var estoque = Estoque;
            // With no movement or no quantities the list becomes empty rather than staying unset,
            // so ObterQuantidadesEfetivar returns an empty sequence.
            if (HelperObject.IsNull(estoque) || !System.Linq.Enumerable.Any(estoque.Quantidades.ToListEmptyWhenNull()))
            {
                _listDtoQuantidadeEfetivarSaida = Enumerable.Empty<EstoqueQuantidadeOrdemProducaoSaida>();
                return;
            }

            // The order must already be set here, because it supplies the end date of the
            // completed stage.
            var dataFim = _ordemProducaoAssociada.ObterDataFimEtapaConcluida();
            // The date keeps its clock values and is only marked UTC with the fractional seconds
            // dropped, so 14:30:05.750 becomes 14:30:05 UTC; DateTime.MinValue is left as is to
            // mean no date.
            var data = dataFim.Equals(DateTime.MinValue)
                ? dataFim
                : new DateTime(dataFim.Year, dataFim.Month, dataFim.Day, dataFim.Hour, dataFim.Minute, dataFim.Second, DateTimeKind.Utc);
            // Each stock quantity becomes one exit record tied to the order. When a date exists
            // the new ObjectId carries that date as its timestamp; otherwise a current one is
            // generated.
            _listDtoQuantidadeEfetivarSaida = estoque.Quantidades.Select(x => new EstoqueQuantidadeOrdemProducaoSaida(x, _ordemProducaoAssociada, data.Equals(DateTime.MinValue) ? ObjectId.GenerateNewId() : ObjectId.GenerateNewId(data))).ToList();
        }

        public virtual IEnumerable<EstoqueQuantidadeOrdemProducao> ObterQuantidadesEfetivar()
        {
            return _listDtoQuantidadeEfetivarSaida;
        }

        public virtual void ComOrdemProducao(OrdemProducao ordemProducao)
        {
            // Must be called before CriarQuantidadesEfetivar and before reading the order-based
            // quantities, which return 0 while no order is set.
            _ordemProducaoAssociada = ordemProducao;
        }

        public virtual void PreencherProdutosEmpresa(IEnumerable<ProdutoEmpresa> produtos)
        {
            // The first product whose Id equals the reference is taken, so duplicates after it are
            // ignored; no match leaves the field null.
            _produtoEmpresa = produtos.FirstOrDefault(a => a.Produto.Id.Equals(ProdutoReferencia));
            _substituidoProdutoEmpresa = produtos.FirstOrDefault(a => a.Produto.Id.Equals(SubstituidoProdutoReferencia));
        }


        #endregion
    }
}
