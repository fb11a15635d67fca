/*
 * Represents one line of an industrial budget: code, description, technical sheet, cost and sale
 * prices, quantity and a reference to the produced product. Instances come from the validating
 * constructor or from a fluent builder. Criar returns a blank instance, each Com method sets one
 * property on it and returns it, and Build passes the gathered values to the validating
 * constructor.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.FichasTecnica;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos
{
    public class ItemOrcamentoIndustria
    {
        #region Propriedades

        public virtual string CodigoInterno { get; protected set; }

        public virtual string Descricao { get; protected set; }

        public virtual FichaTecnica FichaTecnica { get; protected set; }

        public virtual decimal PrecoCusto { get; protected set; }
        public virtual decimal PrecoVenda { get; protected set; }

        public virtual ObjectId ProdutoProduzidoReferencia { get; protected set; }
        
        /// <summary>
        /// Multiplies by the technical sheet's PrevisaoProducao rather than Quantidade, then rounds
        /// to two places; e.g. PrecoVenda 2.50 with forecast 3 gives 7.50. Reading it while
        /// FichaTecnica is null throws NullReferenceException.
        /// </summary>
        public virtual decimal Total => (PrecoVenda * FichaTecnica.PrevisaoProducao).ArredondarParaDuasCasasDecimais();
        public virtual decimal Quantidade { get; protected set; }

        #endregion

        #region Construtores

        /// <summary>
        /// Leaves every property at its default and skips validation, so the blank builder from
        /// Criar can be filled step by step.
        /// </summary>
        private ItemOrcamentoIndustria()
        {
        }

        public ItemOrcamentoIndustria(
            string codigoInterno,
            string descricao,
            FichaTecnica fichaTecnica,
            decimal precoCusto,
            decimal precoVenda,
            decimal quantidade,
            ObjectId produtoProduzidoReferencia)
        {
            // Requires a descricao of at least one character and a non-null fichaTecnica; code,
            // prices and the product reference are not checked.
            AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue,
                string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(fichaTecnica, string.Format(Messages.exception_Invalido, "FichaTecnica",
                GetType().Name));

            Descricao = descricao;
            ProdutoProduzidoReferencia = produtoProduzidoReferencia;
            CodigoInterno = codigoInterno;
            FichaTecnica = fichaTecnica;
            PrecoCusto = precoCusto;
            PrecoVenda = precoVenda;
            // A zero quantity falls back to the sheet's forecast: quantidade 0 with forecast 12
            // stores 12, while quantidade 5 stores 5.
            Quantidade = quantidade == 0 ? fichaTecnica.PrevisaoProducao : quantidade;
        }

        #endregion

        #region Factors

        public static ItemOrcamentoIndustria Criar()
        {
            return new ItemOrcamentoIndustria();
        }

        public virtual ItemOrcamentoIndustria ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            return this;
        }

        public virtual ItemOrcamentoIndustria ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }

        public virtual ItemOrcamentoIndustria ComFichaTecnica(FichaTecnica fichaTecnica)
        {
            FichaTecnica = fichaTecnica;
            return this;
        }

        public virtual ItemOrcamentoIndustria ComPrecoCusto(decimal precoCusto)
        {
            PrecoCusto = precoCusto;
            return this;
        }

        public virtual ItemOrcamentoIndustria ComPrecoVenda(decimal precoVenda)
        {
            PrecoVenda = precoVenda;
            return this;
        }

        public virtual ItemOrcamentoIndustria ComProdutoReferencia(string produtoReferencia)
        {
            // Takes the reference as a string and converts it with
            // HelperObjectId.TryParseReferencia instead of taking an ObjectId.
            ProdutoProduzidoReferencia = HelperObjectId.TryParseReferencia(produtoReferencia);
            return this;
        }

        public virtual ItemOrcamentoIndustria ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }

        /// <summary>
        /// Validation first runs here, and the result is a separate instance. A builder never given
        /// ComQuantidade passes 0, so the new item takes the forecast.
        /// </summary>
        public virtual ItemOrcamentoIndustria Build()
        {
            return new ItemOrcamentoIndustria(CodigoInterno, Descricao, FichaTecnica, PrecoCusto, PrecoVenda, Quantidade,
                ProdutoProduzidoReferencia);
        }

        #endregion
    }
}
