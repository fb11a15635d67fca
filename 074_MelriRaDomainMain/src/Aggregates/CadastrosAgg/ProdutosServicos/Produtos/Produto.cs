/*
 * Represents a product: a ProdutoServico with barcodes, weights, brand, line, output conversion
 * factors and pharmaceutical-unit data. The constructor passes the shared fields to the base. It
 * then rejects an hour-based unit of measure and any barcode that clashes with the internal code
 * or an alternative barcode. After that it normalizes and stores its own fields, calls
 * SetarChavePaf and registers search terms. AdicionarInformacoesPesquisa and ObterIdentificadores
 * extend the base lists with this product's barcodes. SetarCodigoInterno repeats the clash check
 * before delegating, so the rule also holds after construction.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using System;
using System.Collections.Generic;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class Produto : ProdutoServico
    {
        #region Propriedades

        /// <summary>
        /// The constructor stores this cleaned, with empty input turned to null.
        /// AtualizarCodigoBarras and LimparCodigoBarras later write it without that normalization
        /// or the clash check.
        /// </summary>
        [UniqueProperty("CodigoBarras")]
        public virtual string CodigoBarras { get; protected set; }
        public virtual string CodigoBarrasTributavel { get; protected set; }
        public virtual byte[] Imagem { get; protected set; }
        public virtual decimal PesoLiquido { get; protected set; }
        public virtual decimal PesoBruto { get; protected set; }
        /// <summary>
        /// Returns the value it was given, not the previous weight, so a caller can assign and use
        /// the weight in one expression.
        /// </summary>
        public virtual decimal SetarPesoBruto(decimal pesoBruto)
        {
            PesoBruto = pesoBruto;
            return pesoBruto;
        }
        public virtual bool Pesavel { get; set; }
        public virtual IntervaloValidade IntervaloValidade { get; protected set; }
        /// <summary>
        /// Computed on every read from TipoItem, so it has no setter and follows any change to the
        /// item type.
        /// </summary>
        public virtual bool ConsumoProprio
        {
            get { return TipoItem.Codigo == 7; }
        }
        public virtual Marca Marca { get; protected set; }
        public virtual string CodigoFabricante { get; protected set; }
        public virtual Linha Linha { get; protected set; }
        public virtual string CodigoIMendes { get; protected set; }
        public virtual string DescricaoIMendes { get; protected set; }
        public virtual bool Refeicao { get; protected set; }
        public virtual bool CodigoBarrasArtificial { get; protected set; }
        public virtual bool InativarSaneamento { get; protected set; }
        public virtual bool InativarSaneamentoAutomatizado { get; protected set; }
        public virtual IEnumerable<CodigoBarraAlternativo> CodigosBarrasAlternativos { get; protected set; }
        public virtual IEnumerable<ItemFatorConversaoSaida> FatoresConversaoSaida { get; protected set; }
        public virtual ObjectId InformacaoNutricionalReferencia { get; protected set; }
        public virtual ObjectId InformacaoExtraReferencia { get; protected set; }
        public virtual decimal PrecoUnitarioApresentacao { get; protected set; }
        public virtual decimal QuantidadeUnidadeFarmacotecnica { get; protected set; }
        public virtual UnidadeFarmacotecnica UnidadeFarmacotecnica { get; protected set; }
        #endregion

        #region Construtores

        public Produto(
          string codigoBarras
          ,
          string codigoBarrasTributavel
          , byte[] imagem
          , decimal pesoLiquido
          , decimal pesoBruto
          , bool pesavel
          , IntervaloValidade intervaloValidade
          , Marca marca
          , string codigoFabricante
          , Linha linha
          , string codigoInterno
          , string descricao
          , string caracteristica
          , string codigoContabil
          , string codigoContabilEntrada
          , GeneroItem generoItem
          , IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento
          , IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro
          , string observacao
          , int diasPrimeiroContatoPosVenda
          , decimal percentualCashback
          , TipoItem tipoItem
          , UnidadeMedida unidadeMedida
          , UnidadeMedida unidadeMedidaTributavel
          , decimal fatorUnidadeMedidaTributavel
          , ObjectId subGrupoReferencia
          , string codigoIMendes
          , string descricaoIMendes
          , bool refeicao
          , bool codigoBarrasArtificial
          , bool inativarSaneamento
          , bool inativarSaneamentoAutomatizado
          , IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos
          , IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida
          , ObjectId informacaoNutricionalReferencia
          , ObjectId informacaoExtraReferencia
          , string link
          , decimal precoUnitarioApresentacao
          , decimal quantidadeUnidadeFarmacotecnica
          , UnidadeFarmacotecnica unidadeFarmacotecnica
          , IEnumerable<ICampoPersonalizado> camposPersonalizados = null
          , bool ativo = true
          , TimeSpan versao = default(TimeSpan)
          , ObjectId id = default(ObjectId)
        )
          :
          base(
            codigoInterno
            ,
            descricao
            ,
            caracteristica
            ,
            codigoContabil
            ,
            codigoContabilEntrada
            ,
            generoItem
            ,
            indicadorArredondamentoTruncamento
            ,
            indicadorProducaoPropriaTerceiro
            ,
            observacao
            , diasPrimeiroContatoPosVenda
            , percentualCashback
            , tipoItem
            , unidadeMedida
            , unidadeMedidaTributavel
            , fatorUnidadeMedidaTributavel
            , subGrupoReferencia
            , link
            , camposPersonalizados
            , ativo
            , versao
            , id
          )
        {
            // A null image becomes an empty array, so a constructed product starts with a non-null
            // Imagem; SetarImagem does not keep this rule.
            Imagem = imagem ?? new byte[0];

            // Throws when the unit's IsHora is true. unidadeMedida is dereferenced here, so it
            // must not be null.
            AssertionConcern.AssertArgumentFalse(unidadeMedida.IsHora, string.Format(Messages.exception_Invalido, "UnidadeMedida", GetType().Name));

            // Runs on the raw arguments before they are cleaned and stored. When the alternative
            // list is null, the ?. passes null and only the internal-code comparison can fail.
            AssertConsistenciaCodigos(codigoInterno, codigoBarras, codigosBarrasAlternativos?.Select(x => x.CodigoBarras));

            // The tributável barcode below gets the same cleaning, so either one left empty is
            // stored as null rather than an empty string.
            CodigoBarras = codigoBarras.LimparEspacos().IsEmptyUseNull();
            CodigoBarrasTributavel = codigoBarrasTributavel.LimparEspacos().IsEmptyUseNull();
            PesoLiquido = pesoLiquido;
            PesoBruto = pesoBruto;
            Pesavel = pesavel;
            IntervaloValidade = intervaloValidade;
            Marca = marca;
            // Only the empty-to-null step is applied here; unlike the barcodes, the maker code is
            // not passed through LimparEspacos.
            CodigoFabricante = codigoFabricante.IsEmptyUseNull();
            Linha = linha;
            CodigoIMendes = codigoIMendes;
            DescricaoIMendes = descricaoIMendes;
            Refeicao = refeicao;
            CodigoBarrasArtificial = codigoBarrasArtificial;
            InativarSaneamento = inativarSaneamento;
            InativarSaneamentoAutomatizado = inativarSaneamentoAutomatizado;
            // Null collections are stored as empty lists. The readers below still null-check them
            // because the parameterless constructor leaves them unset.
            CodigosBarrasAlternativos = codigosBarrasAlternativos.ToListEmptyWhenNull();
            FatoresConversaoSaida = fatoresConversaoSaida.ToListEmptyWhenNull();
            InformacaoNutricionalReferencia = informacaoNutricionalReferencia;
            InformacaoExtraReferencia = informacaoExtraReferencia;
            PrecoUnitarioApresentacao = precoUnitarioApresentacao;
            QuantidadeUnidadeFarmacotecnica = quantidadeUnidadeFarmacotecnica;
            UnidadeFarmacotecnica = unidadeFarmacotecnica;
            SetarChavePaf();
            // Must run after the assignments above, because it reads CodigoBarras,
            // CodigoFabricante, Marca, Linha and both collections; earlier it would see only
            // defaults.
            AdicionarInformacoesPesquisa();
        }

        /// <summary>
        /// Leaves every property at its default and skips all checks and normalization, so Imagem
        /// and both collections stay null until set.
        /// </summary>
        public Produto()
        {
        }

        #endregion

        /// <summary>
        /// Split() with no arguments splits on whitespace, so a brand or line described as "Linha
        /// Premium" adds "Linha" and "Premium" as separate terms. Null brand or line adds null
        /// through the ?. chain. Main barcode, maker code, alternative barcodes and each conversion
        /// factor's barcode are added before the base terms.
        /// </summary>
        protected override void AdicionarInformacoesPesquisa()
        {
            AdicionarInformacaoPesquisa(CodigoBarras);
            AdicionarInformacaoPesquisa(CodigoFabricante);
            AdicionarInformacaoPesquisa(Marca?.Descricao?.Split());
            AdicionarInformacaoPesquisa(Linha?.Descricao?.Split());
            if (CodigosBarrasAlternativos != null && CodigosBarrasAlternativos.Any())
                foreach (CodigoBarraAlternativo codigoBarraAlternativo in CodigosBarrasAlternativos)
                    AdicionarInformacaoPesquisa(codigoBarraAlternativo.CodigoBarras);
            if (FatoresConversaoSaida != null && FatoresConversaoSaida.Any())
                foreach (ItemFatorConversaoSaida fatorConversaoSaida in FatoresConversaoSaida)
                    AdicionarInformacaoPesquisa(fatorConversaoSaida.CodigoBarras);
            base.AdicionarInformacoesPesquisa();
        }

        /// <summary>
        /// Both checks are skipped when the barcode is null or whitespace. The first compares
        /// barcode and internal code after the same cleaning, diacritic removal and lower-casing,
        /// so "ABC" against "abc" throws exception_CodigosIguais. ToStringEmptyWhenNull lets a null
        /// internal code compare as empty. The second check only strips diacritics and lower-cases
        /// the alternatives, without LimparEspacos, before the In membership test.
        /// </summary>
        private void AssertConsistenciaCodigos(string CodigoInterno, string codigoBarras, IEnumerable<string> codigosBarrasAlternativos)
        {
            if (!string.IsNullOrWhiteSpace(codigoBarras))
                AssertionConcern.AssertArgumentFalse(
                  codigoBarras.LimparEspacos().RemoveDiacritics().ToLower()
                  .Equals(CodigoInterno.LimparEspacos().ToStringEmptyWhenNull().RemoveDiacritics().ToLower()),
                  Messages.exception_CodigosIguais);
            if (!string.IsNullOrWhiteSpace(codigoBarras) && codigosBarrasAlternativos != null && codigosBarrasAlternativos.Any())
                AssertionConcern.AssertArgumentFalse(codigoBarras.LimparEspacos().RemoveDiacritics().ToLower().In(codigosBarrasAlternativos.Select(x => x.RemoveDiacritics().ToLower()).ToArray()),
                  Messages.exception_CodigosBarrasECodigoBarrasAlternativoIguais);
        }

        #region Métodos

        public override IEnumerable<string> ObterIdentificadores()
        {
            // Appends directly to the base result, which must therefore be a List<string>; any
            // other collection type makes this cast throw InvalidCastException.
            var identificadores = (List<string>)base.ObterIdentificadores();
            // A blank main barcode is left out and only the alternatives are added. Otherwise the
            // alternatives come first, followed by the main barcode, so it is always the last
            // entry.
            if (string.IsNullOrWhiteSpace(CodigoBarras))
            {
                if (CodigosBarrasAlternativos != null && CodigosBarrasAlternativos.Any())
                    identificadores.AddRange(CodigosBarrasAlternativos.Select(x => x.CodigoBarras));
            }
            else
            {
                if (CodigosBarrasAlternativos != null && CodigosBarrasAlternativos.Any())
                {
                    identificadores.AddRange(CodigosBarrasAlternativos.Select(x => x.CodigoBarras));
                    identificadores.Add(CodigoBarras);
                }
                else
                    identificadores.Add(CodigoBarras);
            }
            return identificadores;
        }

        /// <summary>
        /// A new proxy is built on each read. UnidadeMedida is dereferenced directly, while the
        /// tributável unit uses ?. and may be null.
        /// </summary>
        public override IProdutoServicoProxy ProdutoServicoProxy
        {
            get
            {
                return ProdutoServicoProxyFactory.Init()
                  .SetarTipoProdutoServico(Infrastructure.Crosscutting.Enum.TipoProdutoServico.Produto)
                  .SetarId(Id.ToString())
                  .SetarCodigoInterno(CodigoInterno)
                  .SetarCodigoBarras(CodigoBarras)
                  .SetarCodigoBarrasTributavel(CodigoBarrasTributavel)
                  .SetarDescricao(Descricao)
                  .SetarUnidadeMedida(UnidadeMedida.UnidadeMedidaProxy)
                  .SetarUnidadeMedidaTributavel(UnidadeMedidaTributavel?.UnidadeMedidaProxy)
                  .SetarFatorUnidadeMedidaTributavel(FatorUnidadeMedidaTributavel)
                  .SetarObservacao(Observacao)
                  .Criar();
            }
        }

        public override void SetarCodigoInterno(string codigoInterno)
        {
            // The check runs against the current barcode and alternatives before the base stores
            // the value. When it throws, the old internal code stays in place.
            AssertConsistenciaCodigos(codigoInterno, CodigoBarras, CodigosBarrasAlternativos?.Select(x => x.CodigoBarras));

            base.SetarCodigoInterno(codigoInterno);
        }

        /// <summary>
        /// Ignores null, empty, or any value containing "SEM GTIN" in any letter case, because of
        /// ToUpper. Whitespace-only input is accepted. Otherwise it stores the value as given, with
        /// no cleaning, clash check or search-term update.
        /// </summary>
        public virtual void AtualizarCodigoBarras(string codigoBarras)
        {
            if (string.IsNullOrEmpty(codigoBarras) || codigoBarras.ToUpper().Contains("SEM GTIN"))
                return;
            else
                CodigoBarras = codigoBarras;
        }

        public virtual void LimparCodigoBarras()
        {
            // Stores an empty string rather than the null the constructor would produce.
            // ObterIdentificadores treats both as blank.
            CodigoBarras = string.Empty;
        }

        public virtual void AtualizarCodigoBarrasArtificial(bool codigoBarrasArtificial)
        {
            CodigoBarrasArtificial = codigoBarrasArtificial;
        }

        public virtual void SetarImagem(byte[] imagem)
        {
            // Assigns as given, so a null image can be stored here, unlike in the constructor.
            Imagem = imagem;
        }

        #endregion
    }
}
