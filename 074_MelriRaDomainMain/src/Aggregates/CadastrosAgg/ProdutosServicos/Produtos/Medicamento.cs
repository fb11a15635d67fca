/*
 * Medicamento is a Produto subtype that adds medicine data: health-ministry registry, exemption
 * reason, maximum consumer price, laboratory, active ingredient and therapeutic classifications.
 * The full constructor passes the shared product data to Produto, checks the registry, derives the
 * medicine fields and then rebuilds the search terms from them. The two Atualizar overloads never
 * change the current object; they build a replacement with the same Id and Versao, mixing current
 * values with fields from an ABC Farma or Guia da Farmácia import row. ProdutoServicoProxy
 * flattens a subset of fields into a proxy, and ObterTipoMedicamentoFortesFiscal maps
 * TipoMedicamento onto the fiscal-export enum.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.IntervalosValidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Linhas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresClassificacaoBalanca;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresArredondamentoTruncamento;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresProducaoPropriaTerceiro;
using MelriRa.Infrastructure.Crosscutting.Model.TiposJurosComplementar;
using MelriRa.Infrastructure.Crosscutting.Model.TiposOrdemComanda;
using MelriRa.Infrastructure.Crosscutting.Model.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Model.TiposTabelaEspecial;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesMedidaMedicamento;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMulta;
using MelriRa.Infrastructure.Crosscutting.Model.GenericSimNaoDefinido;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;
using MelriRa.Infrastructure.Crosscutting.ValueObject.ParametroVO.VincularStatusItemFilialVO;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.GrupoServicoVO;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Model.ExBoxPosControleGourmet;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model.UnidadesFarmacotecnicas;
using MelriRa.Infrastructure.Crosscutting.Model.TiposProtocoloKit;
using MelriRa.Infrastructure.Crosscutting.Messages;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUsoProlongado;
using MelriRa.Infrastructure.Crosscutting.Model.GenericosVO.GenericoSistemaVO;
using MelriRa.Infrastructure.Crosscutting.Model.TiposServico;
using MelriRa.Infrastructure.Crosscutting.Model.TiposDiaFaturarEstimado;
using MelriRa.Infrastructure.Crosscutting.Model.TiposUnidadeMedidaPublicIn;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
using MelriRa.Domain.Main.Resources;
using MelriRa.Application.Main.Dto.ArquivoImportacao.ImportacaoAbcFarma;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoAbcFarma.Classes;
using MelriRa.Application.Main.Dto.ArquivoImportacao.ImportacaoGuiaDaFarmacia;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoGuiaDaFarmacia.Classes;
using MongoDB.Bson;
using TipoMedicamentoFortesFiscal = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Types.TipoMedicamento;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    /// <summary>
    /// A medicine product. Its registry, codes, laboratory and active ingredient also feed the
    /// search terms kept by Produto.
    /// </summary>
    public class Medicamento : Produto
    {
        /// <summary>
        /// Every Produto argument goes straight to the base constructor. This body only handles the
        /// medicine-specific arguments, and the search terms are built once all of them are
        /// assigned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Medicamento(string motivoIsencaoAnvisa, decimal precoMaximoConsumidor,
            Infrastructure.Crosscutting.ValueObject.CadastrosVO.DsCBAnvisa.DCBAnvisa denominacaoComumBrasileiraAnvisa, string registroMinisterioSaude, string codigoAbcFarma, string formula, decimal precoUnitarioApresentacao, decimal quantidadeUnidadeFarmacotecnica,
            TipoMedicamento tipoMedicamento, ClasseTerapeutica classeTerapeutica, UnidadeMedidaMedicamento unidadeMedidaMedicamento, UnidadeFarmacotecnica unidadeFarmacotecnica, UsoProlongado usoProlongado, string laboratorio,
            string principioAtivo, string codigoBarras, string codigoBarrasTributavel, byte[] imagem, decimal pesoLiquido, decimal pesoBruto, bool pesavel, IntervaloValidade intervaloValidade,
            Marca marca, string codigoFabricante, Linha linha, string codigoInterno, string descricao, string caracteristica, string codigoContabil, string codigoContabilEntrada,
            GeneroItem generoItem, IndicadorArredondamentoTruncamento indicadorArredondamentoTruncamento, IndicadorProducaoPropriaTerceiro indicadorProducaoPropriaTerceiro, string observacao,
            int diasPrimeiroContatoPosVenda, decimal percentualCashback, TipoItem tipoItem, UnidadeMedida unidadeMedida, UnidadeMedida unidadeMedidaTributavel, decimal fatorUnidadeMedidaTributavel,
            ObjectId subGrupoReferencia, string codigoIMendes, string descricaoIMendes, bool refeicao, bool codigoBarrasArtificial, bool inativarSaneamento, bool inativarSaneamentoAutomatizado,
            IEnumerable<CodigoBarraAlternativo> codigosBarrasAlternativos, IEnumerable<ItemFatorConversaoSaida> fatoresConversaoSaida, ObjectId informacaoNutricionalReferencia,
            ObjectId informacaoExtraReferencia, string link, decimal precoUnitarioApresentacaoReferenciaBolsaFamilia, string codigoGuiaDaFarmacia,
            IEnumerable<ICampoPersonalizado> camposPersonalizados = null, bool ativo = true, TimeSpan versao = default, ObjectId id = default)
            : base(codigoBarras, codigoBarrasTributavel, imagem, pesoLiquido, pesoBruto, pesavel, intervaloValidade, marca, codigoFabricante, linha, codigoInterno, descricao, caracteristica,
            codigoContabil, codigoContabilEntrada, generoItem, indicadorArredondamentoTruncamento, indicadorProducaoPropriaTerceiro, observacao, diasPrimeiroContatoPosVenda, percentualCashback, tipoItem,
            unidadeMedida, unidadeMedidaTributavel, fatorUnidadeMedidaTributavel, subGrupoReferencia, codigoIMendes, descricaoIMendes, refeicao, codigoBarrasArtificial, inativarSaneamento,
            inativarSaneamentoAutomatizado, codigosBarrasAlternativos, fatoresConversaoSaida, informacaoNutricionalReferencia, informacaoExtraReferencia, link, precoUnitarioApresentacao,
            quantidadeUnidadeFarmacotecnica, unidadeFarmacotecnica, camposPersonalizados, ativo, versao, id)
        {
            // The registry is required, with a length from 1 to 20. The failure message is built
            // from Messages.exception_Invalido and names the property and the runtime class.
            AssertionConcern.AssertArgumentLength(registroMinisterioSaude, 1, 20, string.Format(Messages.exception_Invalido, "RegistroMinisterioSaude", GetType().Name));

            // The exemption reason is kept only when the registry reads "isento" in any letter
            // case. For example, "ISENTO" keeps the given reason, while "1234567890123" stores
            // null even if a reason was passed.
            MotivoIsencaoAnvisa = registroMinisterioSaude.ToLower().Equals("isento") ? motivoIsencaoAnvisa : null;
            RegistroMinisterioSaude = registroMinisterioSaude;
            // The ABC Farma code goes through IsEmptyUseNull. SetarCodigoAbcFarma stores its
            // argument without this step.
            CodigoAbcFarma = codigoAbcFarma.IsEmptyUseNull();
            Formula = formula;
            TipoMedicamento = tipoMedicamento;
            ClasseTerapeutica = classeTerapeutica;
            UnidadeMedidaMedicamento = unidadeMedidaMedicamento;
            UsoProlongado = usoProlongado;
            Laboratorio = laboratorio;
            PrincipioAtivo = principioAtivo;
            DenominacaoComumBrasileiraAnvisa = denominacaoComumBrasileiraAnvisa;
            // A price of zero or below is not assigned, so PrecoMaximoConsumidor stays at the
            // decimal default of 0.
            if (precoMaximoConsumidor > 0)
                PrecoMaximoConsumidor = precoMaximoConsumidor;
            PrecoUnitarioApresentacaoReferenciaBolsaFamilia = precoUnitarioApresentacaoReferenciaBolsaFamilia;
            CodigoGuiaDaFarmacia = codigoGuiaDaFarmacia;
            // This must stay after the assignments, because the override reads PrincipioAtivo,
            // Laboratorio, RegistroMinisterioSaude and the two codes. Called earlier, it would
            // index unset values.
            AdicionarInformacoesPesquisa();
        }

        /// <summary>
        /// Parameterless constructor that runs no validation and leaves every property at its
        /// default, including the classification objects that ProdutoServicoProxy dereferences.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Medicamento()
        {
        }

        /// <summary>
        /// Adds the medicine-specific search terms first, then lets Produto add its own.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void AdicionarInformacoesPesquisa()
        {
            // Only PrincipioAtivo is null-checked. It is split into words, while the other values
            // go in whole.
            if (PrincipioAtivo != null)
            {
                // An empty separator array makes Split break on whitespace. For example,
                // "paracetamol cafeina" adds two terms: "paracetamol" and "cafeina".
                AdicionarInformacaoPesquisa(PrincipioAtivo.Split(new Char[] { }));
            }
            // Any of these four values may be null here, for instance when no ABC Farma or Guia da
            // Farmácia code was given.
            AdicionarInformacaoPesquisa(new List<string>() { Laboratorio, RegistroMinisterioSaude, CodigoAbcFarma, CodigoGuiaDaFarmacia });
            base.AdicionarInformacoesPesquisa();
        }

        public virtual string RegistroMinisterioSaude { get; protected set; }

        /// <summary>
        /// The ABC Farma code carries the UniqueProperty marker under its own property name.
        /// </summary>
        [UniqueProperty("CodigoAbcFarma")]
        public virtual string CodigoAbcFarma { get; protected set; }

        public virtual string CodigoGuiaDaFarmacia { get; protected set; }

        /// <summary>
        /// Replaces the Guia da Farmácia code as given. The search terms are not rebuilt, so they
        /// keep the previous code until AdicionarInformacoesPesquisa runs again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarCodigoGuiaDaFarmacia(string codigoGuiaDaFarmacia)
        {
            CodigoGuiaDaFarmacia = codigoGuiaDaFarmacia;
        }

        /// <summary>
        /// Stores the value as given, skipping the IsEmptyUseNull step the constructor applies. The
        /// search terms are not rebuilt either.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarCodigoAbcFarma(string codigoAbcFarma)
        {
            CodigoAbcFarma = codigoAbcFarma;
        }

        public virtual string Formula { get; protected set; }

        public virtual TipoMedicamento TipoMedicamento { get; protected set; }

        public virtual ClasseTerapeutica ClasseTerapeutica { get; protected set; }

        public virtual UnidadeMedidaMedicamento UnidadeMedidaMedicamento { get; protected set; }

        public virtual UsoProlongado UsoProlongado { get; protected set; }

        public virtual string Laboratorio { get; protected set; }

        public virtual string PrincipioAtivo { get; protected set; }

        public virtual Infrastructure.Crosscutting.ValueObject.CadastrosVO.DsCBAnvisa.DCBAnvisa DenominacaoComumBrasileiraAnvisa { get; protected set; }

        /// <summary>
        /// Zero means no positive price was supplied to the constructor.
        /// </summary>
        public virtual decimal PrecoMaximoConsumidor { get; protected set; }

        /// <summary>
        /// Non-null only when the constructor saw the registry "isento".
        /// </summary>
        public virtual string MotivoIsencaoAnvisa { get; protected set; }

        public virtual decimal PrecoUnitarioApresentacaoReferenciaBolsaFamilia { get; protected set; }

        /// <summary>
        /// Returns a new Medicamento and leaves this one unchanged. Id and Versao are copied, so
        /// the result stands for the same stored record.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Medicamento Atualizar(ImportacaoAbcFarma importacaoAbcFarma, ProdutoAbcFarma medicamentoAbcFarma)
        {
            // From the ABC Farma row come the price (chosen by the import's TipoPrecoAbcFarma),
            // the registry, the unit, the laboratory and the active ingredient; everything else is
            // copied. The new registry is re-validated, and the current MotivoIsencaoAnvisa
            // survives only if that registry is "isento". Missing classes default to NaoInformado
            // and Nulo. The unit becomes Caixa only when the current unit is null; otherwise the
            // import's unit is used. Both current codes are kept.
            return new Medicamento(MotivoIsencaoAnvisa, medicamentoAbcFarma.Produto.ObterPrecoMaximoConsumidor(importacaoAbcFarma.TipoPrecoAbcFarma), DenominacaoComumBrasileiraAnvisa,
                medicamentoAbcFarma.Produto.RegistroMinisterioSaude, CodigoAbcFarma, Formula, PrecoUnitarioApresentacao, QuantidadeUnidadeFarmacotecnica, TipoMedicamento,
                ClasseTerapeutica ?? new NaoInformado(), UnidadeMedidaMedicamento == null ? new Caixa() : medicamentoAbcFarma.Produto.UnidadeMedidaMedicamento,
                UnidadeFarmacotecnica, UsoProlongado ?? new Nulo(), medicamentoAbcFarma.Produto.Laboratorio, medicamentoAbcFarma.Produto.PrincipioAtivo,
                CodigoBarras, CodigoBarrasTributavel, Imagem, PesoLiquido, PesoBruto, Pesavel, IntervaloValidade, Marca, CodigoFabricante, Linha,
                CodigoInterno, Descricao, Caracteristica, CodigoContabil, CodigoContabilEntrada, GeneroItem, IndicadorArredondamentoTruncamento,
                IndicadorProducaoPropriaTerceiro, Observacao, DiasPrimeiroContatoPosVenda, PercentualCashback, TipoItem, UnidadeMedida,
                UnidadeMedidaTributavel, FatorUnidadeMedidaTributavel, SubGrupoReferencia, CodigoIMendes, DescricaoIMendes, Refeicao, CodigoBarrasArtificial,
                InativarSaneamento, InativarSaneamentoAutomatizado, CodigosBarrasAlternativos, FatoresConversaoSaida, InformacaoNutricionalReferencia,
                InformacaoExtraReferencia, Link, PrecoUnitarioApresentacaoReferenciaBolsaFamilia, CodigoGuiaDaFarmacia, CamposPersonalizado, Ativo, Versao, Id);
        }

        /// <summary>
        /// Same rebuild as the ABC Farma overload, with the price chosen by
        /// TipoPrecoGuiaDaFarmacia.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual Medicamento Atualizar(ImportacaoGuiaDaFarmacia importacaoGuiaDaFarmacia, ProdutoGuiaDaFarmacia medicamentoGuiaDaFarmacia)
        {
            // Unlike the ABC Farma overload, the Guia da Farmácia code is replaced by the row's
            // ID_PRODUTO. The ABC Farma code keeps its current value.
            return new Medicamento(MotivoIsencaoAnvisa, medicamentoGuiaDaFarmacia.Produto.ObterPrecoMaximoConsumidor(importacaoGuiaDaFarmacia.TipoPrecoGuiaDaFarmacia), DenominacaoComumBrasileiraAnvisa,
                medicamentoGuiaDaFarmacia.Produto.RegistroMinisterioSaude, CodigoAbcFarma, Formula, PrecoUnitarioApresentacao, QuantidadeUnidadeFarmacotecnica, TipoMedicamento,
                ClasseTerapeutica ?? new NaoInformado(), UnidadeMedidaMedicamento == null ? new Caixa() : medicamentoGuiaDaFarmacia.Produto.UnidadeMedidaMedicamento,
                UnidadeFarmacotecnica, UsoProlongado ?? new Nulo(), medicamentoGuiaDaFarmacia.Produto.Laboratorio, medicamentoGuiaDaFarmacia.Produto.PrincipioAtivo,
                CodigoBarras, CodigoBarrasTributavel, Imagem, PesoLiquido, PesoBruto, Pesavel, IntervaloValidade, Marca, CodigoFabricante, Linha,
                CodigoInterno, Descricao, Caracteristica, CodigoContabil, CodigoContabilEntrada, GeneroItem, IndicadorArredondamentoTruncamento,
                IndicadorProducaoPropriaTerceiro, Observacao, DiasPrimeiroContatoPosVenda, PercentualCashback, TipoItem, UnidadeMedida,
                UnidadeMedidaTributavel, FatorUnidadeMedidaTributavel, SubGrupoReferencia, CodigoIMendes, DescricaoIMendes, Refeicao, CodigoBarrasArtificial,
                InativarSaneamento, InativarSaneamentoAutomatizado, CodigosBarrasAlternativos, FatoresConversaoSaida, InformacaoNutricionalReferencia,
                InformacaoExtraReferencia, Link, PrecoUnitarioApresentacaoReferenciaBolsaFamilia, medicamentoGuiaDaFarmacia.Produto.ID_PRODUTO, CamposPersonalizado, Ativo, Versao, Id);
        }

        /// <summary>
        /// Each read builds a new proxy typed as Medicamento, carrying only identity, codes,
        /// description, units, the three classification codes, registry, exemption reason,
        /// observation and price.
        /// </summary>
        public override Infrastructure.Crosscutting.Model.ProdutosServicos.IProdutoServicoProxy ProdutoServicoProxy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only UnidadeMedidaTributavel is null-guarded. UnidadeMedida, ClasseTerapeutica,
                // UnidadeMedidaMedicamento and UsoProlongado must be set, or reading this property
                // throws. An instance from the parameterless constructor does not meet this until
                // those fields are filled.
                return Infrastructure.Crosscutting.FluentFactory<ProdutoServicoProxyFactory>.Init()
                    .SetarTipoProdutoServico(TipoProdutoServico.Medicamento)
                    .SetarId(Id.ToString())
                    .SetarCodigoInterno(CodigoInterno)
                    .SetarCodigoBarras(CodigoBarras)
                    .SetarCodigoBarrasTributavel(CodigoBarrasTributavel)
                    .SetarDescricao(Descricao)
                    .SetarUnidadeMedida(UnidadeMedida.UnidadeMedidaProxy)
                    .SetarUnidadeMedidaTributavel(UnidadeMedidaTributavel?.UnidadeMedidaProxy)
                    .SetarFatorUnidadeMedidaTributavel(FatorUnidadeMedidaTributavel)
                    .SetarClasseTerapeutica(ClasseTerapeutica.Codigo)
                    .SetarUnidadeMedidaMedicamento(UnidadeMedidaMedicamento.Codigo)
                    .SetarUsoProlongado(UsoProlongado.Codigo)
                    .SetarRegistroMinisterioSaude(RegistroMinisterioSaude)
                    .SetarMotivoIsencaoAnvisa(MotivoIsencaoAnvisa)
                    .SetarObservacao(Observacao)
                    .SetarPrecoMaximoConsumidor(PrecoMaximoConsumidor)
                    .Criar();
            }
        }

        /// <summary>
        /// The checks run in order: EticoOuMarca maps to Marca, then Similar maps to Similar. Every
        /// other TipoMedicamento falls through to Generico.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual TipoMedicamentoFortesFiscal ObterTipoMedicamentoFortesFiscal()
        {
            if (TipoMedicamento.Is<EticoOuMarca>())
                return TipoMedicamentoFortesFiscal.Marca;

            if (TipoMedicamento.Is<Similar>())
                return TipoMedicamentoFortesFiscal.Similar;

            return TipoMedicamentoFortesFiscal.Generico;
        }

        /// <summary>
        /// Replaces only the medicine type. The fiscal mapping above follows it on the next call,
        /// and no other field or search term is touched.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AtualizarTipoMedicamento(TipoMedicamento tipoMedicamento)
        {
            TipoMedicamento = tipoMedicamento;
        }
    }
}
