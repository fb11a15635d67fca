/*
 * Holds one complement group of a quick menu entry: order, visibility, minimum and maximum
 * quantity, a benefit value, a flag for using the highest-valued item, and lists of add-on and
 * bonus items. It refers to a menu group by string and to a price table by ObjectId. Instances
 * start empty from Criar and are set up through chained Com* calls. ComGrupoMenu, ComReferencia,
 * ComOrdem and ComVisivel return a new copy made by Build, while the other Com* calls change and
 * return the same instance. The Preencher* methods take candidate collections, keep the matching
 * GrupoMenu and TabelaPreco, or pass products and a price table on to every item.
 */
#region libs

using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

#endregion

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido
{
    public class GrupoComplementoMenuRapido
    {
        #region [ Atributos ]
        /// <summary>
        /// Price table found by PreencherTabelasPreco. It is null until a match is found, and Build
        /// does not copy it.
        /// </summary>
        private TabelaPreco _tabelaPreco;
        #endregion

        #region [ Getters and Setters ] 

        public virtual int Ordem { get; protected set; }
        public virtual bool Visivel { get; protected set; }
        public virtual string Referencia { get; protected set; }
        /// <summary>
        /// PreencherGruposMenu parses this string with TryParseReferencia before comparing it with
        /// each GrupoMenu.Id.
        /// </summary>
        public virtual string GrupoMenuReferencia { get; protected set; }
        public virtual GrupoMenu GrupoMenu { get; protected set; }
        public virtual IEnumerable<ItemAdicionalMenuRapido> Adicionais { get; protected set; }
        public virtual IEnumerable<ItemAdicionalMenuRapido> Bonificacoes { get; protected set; }
        public virtual IEnumerable<string> PredefinicoesCadastradas { get; protected set; }
        public virtual IEnumerable<string> PredefinicoesSelecionadas { get; protected set; }
        public virtual bool ShouldSerializeProdutoServicoEmpresa() { return false; }
        public virtual int QuantidadeMaxima { get; protected set; }
        public virtual int QuantidadeMinima { get; protected set; }
        public virtual decimal ValorBeneficio { get; protected set; }
        public virtual bool UtilizarItemMaiorValor { get; protected set; }
        /// <summary>
        /// PreencherTabelasPreco compares this value with each TabelaPreco.Id using Equals.
        /// </summary>
        public virtual ObjectId TabelaPrecoReferencia { get; protected set; }

        #endregion

        #region [ Construtores ]

        private GrupoComplementoMenuRapido() { }
        /// <summary>
        /// Stores every argument as given, so the new instance shares the collection objects with
        /// the caller. GrupoMenu and _tabelaPreco are left unset.
        /// </summary>
        private GrupoComplementoMenuRapido(string grupoMenu, IEnumerable<ItemAdicionalMenuRapido> adicionais, IEnumerable<string> predefinicoesCadastradas,
            IEnumerable<string> predefinicoesSelecionadas, int ordem, bool visivel, int quantidadeMaxima, int quantidadeMinima, decimal valorBeneficio,
            IEnumerable<ItemAdicionalMenuRapido> bonificacoes, bool utilizarItemMaiorValor, string referencia, ObjectId tabelaPrecoReferencia)
        {
            Referencia = referencia;
            GrupoMenuReferencia = grupoMenu;
            Adicionais = adicionais;
            Bonificacoes = bonificacoes;
            PredefinicoesCadastradas = predefinicoesCadastradas;
            PredefinicoesSelecionadas = predefinicoesSelecionadas;
            Ordem = ordem;
            Visivel = visivel;
            QuantidadeMaxima = quantidadeMaxima;
            QuantidadeMinima = quantidadeMinima;
            ValorBeneficio = valorBeneficio;
            UtilizarItemMaiorValor = utilizarItemMaiorValor;
            TabelaPrecoReferencia = tabelaPrecoReferencia;
        }
        #endregion

        #region [ Métodos ] 
        public virtual void SetarReferencia(string referencia)
        {
            Referencia = referencia;
        }

        public virtual IEnumerable<ObjectId> ObterProdutosEmpresaReferencia()
        {
            // Ids from Adicionais come first, then ids from Bonificacoes, each in item order. A
            // null collection adds nothing, and Concat keeps duplicates: add-ons A and B plus
            // bonus A give A, B, A.
            return (Adicionais?.Select(x => x.ProdutoEmpresaReferencia) ?? Enumerable.Empty<ObjectId>())
                    .Concat(Bonificacoes?.Select(x => x.ProdutoEmpresaReferencia) ?? Enumerable.Empty<ObjectId>())
                    .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Handles Adicionais first, then Bonificacoes. Every item gets the same product list and
        /// price table and does its own lookup.
        /// </summary>
        public virtual void PreencherProdutoEmpresa(IEnumerable<ProdutoServicoEmpresa> produtosEmpresa, TabelaPreco tabelaPreco)
        {
            foreach (var adicional in Adicionais.ToListEmptyWhenNull())
            {
                adicional.PreencherProdutoEmpresa(produtosEmpresa, tabelaPreco);
            }
            foreach (var bonificacao in Bonificacoes.ToListEmptyWhenNull())
            {
                bonificacao.PreencherProdutoEmpresa(produtosEmpresa, tabelaPreco);
            }
        }

        public virtual void PreencherGruposMenu(IEnumerable<GrupoMenu> gruposMenu)
        {
            // Keeps the first group whose Id matches the parsed reference. GrupoMenu becomes null
            // when the list is empty or nothing matches. A null gruposMenu makes FirstOrDefault
            // throw ArgumentNullException. The parse sits inside the lambda, so it runs once for
            // each candidate.
            GrupoMenu = gruposMenu.FirstOrDefault(a => a.Id.Equals(GrupoMenuReferencia.TryParseReferencia()));
        }

        /// <summary>
        /// The result has all default values: order and quantities at zero, false flags, and null
        /// collections and references.
        /// </summary>
        public static GrupoComplementoMenuRapido Criar() { return new GrupoComplementoMenuRapido(); }

        /// <summary>
        /// Copies the current values into a new instance. Collections are shared rather than
        /// cloned, and GrupoMenu and the resolved price table are not carried over, so the
        /// Preencher* calls belong on the final instance.
        /// </summary>
        protected virtual GrupoComplementoMenuRapido Build()
         => new GrupoComplementoMenuRapido(
            GrupoMenuReferencia,
            Adicionais,
            PredefinicoesCadastradas,
            PredefinicoesSelecionadas,
            Ordem,
            Visivel,
            QuantidadeMaxima,
            QuantidadeMinima,
            ValorBeneficio,
            Bonificacoes,
            UtilizarItemMaiorValor,
            Referencia,
            TabelaPrecoReferencia);


        /// <summary>
        /// Also changes this instance before returning the copy. Later chained calls act on the
        /// copy, so keep the returned object.
        /// </summary>
        public virtual GrupoComplementoMenuRapido ComGrupoMenu(string grupo)
        {
            GrupoMenuReferencia = grupo;
            return Build();
        }

        public virtual GrupoComplementoMenuRapido ComReferencia(string referencia)
        {
            Referencia = referencia;
            return Build();
        }

        public virtual GrupoComplementoMenuRapido ComOrdem(int ordem)
        {
            Ordem = ordem;
            return Build();
        }

        public virtual GrupoComplementoMenuRapido ComVisivel(bool visivel)
        {
            Visivel = visivel;
            return Build();
        }

        /// <summary>
        /// From here on, each Com* setter changes this instance and returns it instead of building
        /// a copy.
        /// </summary>
        public virtual GrupoComplementoMenuRapido ComPredefinicoesCadastradas(IEnumerable<string> predefinicoesCadastradas)
        {
            PredefinicoesCadastradas = predefinicoesCadastradas;
            return this;
        }
        public virtual GrupoComplementoMenuRapido ComPredefinicoesSelecionadas(IEnumerable<string> predefinicoesSelecionadas)
        {
            PredefinicoesSelecionadas = predefinicoesSelecionadas;
            return this;
        }
        public virtual GrupoComplementoMenuRapido ComAdicionais(IEnumerable<ItemAdicionalMenuRapido> adicionais)
        {
            Adicionais = adicionais;
            return this;
        }
        public virtual GrupoComplementoMenuRapido ComBonificacoes(IEnumerable<ItemAdicionalMenuRapido> bonifcacoes)
        {
            Bonificacoes = bonifcacoes;
            return this;
        }
        
        /// <summary>
        /// Not checked against QuantidadeMinima. Any int is stored, including negative values.
        /// </summary>
        public virtual GrupoComplementoMenuRapido ComQuantidadeMaxima(int quantidadeMaxima)
        {
            QuantidadeMaxima = quantidadeMaxima;
            return this;
        }

        public virtual GrupoComplementoMenuRapido ComQuantidadeMinima(int quantidadeMinima)
        {
            QuantidadeMinima = quantidadeMinima;
            return this;
        }

        public virtual GrupoComplementoMenuRapido ComValorBeneficio(decimal valorBeneficio)
        {
            ValorBeneficio = valorBeneficio;
            return this;
        }

        public virtual GrupoComplementoMenuRapido ComUtilizarItemMaiorValor(bool utilizarItemMaiorValor)
        {
            UtilizarItemMaiorValor = utilizarItemMaiorValor;
            return this;
        }

        public virtual GrupoComplementoMenuRapido ComTabelaPrecoReferencia(ObjectId tabelaPrecoReferencia)
        {
            TabelaPrecoReferencia = tabelaPrecoReferencia;
            return this;
        }

        public virtual void PreencherTabelasPreco(IEnumerable<TabelaPreco> tabelasPreco)
        {
            // A null list is treated as empty. If nothing matches, _tabelaPreco is set to null,
            // which replaces any earlier match.
            _tabelaPreco = (tabelasPreco ?? Enumerable.Empty<TabelaPreco>()).ToListEmptyWhenNull().FirstOrDefault(a => a.Id.Equals(TabelaPrecoReferencia));
        }

        /// <summary>
        /// Returns null before PreencherTabelasPreco runs or when it found no match.
        /// </summary>
        public virtual TabelaPreco ObterTabelaPreco() { return _tabelaPreco; }

        #endregion
    }
}
