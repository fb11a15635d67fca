/*
 * Assembles every field of a product or service under conversion into one aggregate. Its Setar
 * methods take raw ids, codes and values and forward them to ProdutoServicoConversao, with its
 * ProdutoConversao and ServicoConversao, or to ProdutoEmpresaConversao and
 * ServicoEmpresaConversao. Integer ids become ObjectId references through the
 * InformacaoPropriedade lookups, and some non-positive ids fall back to InformacaoPadrao defaults.
 * The type flags given at construction gate the product-only and service-only setters, which
 * return quietly for the other kind. ValidarProdutoServicoEmpresaConversao reads the unit set by
 * SetarProdutoEServico, so it belongs after that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.Framework.Services.Dados;
using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa
{
    public class ProdutoServicoEmpresaConversao
    {
        /// <summary>
        /// Lets the product-only and service-only setters return early for the other kind. The same
        /// flags also go into ProdutoServicoConversao.
        /// </summary>
        private readonly TipoProdutoEServico _tipoProdutoEServico;
        private readonly ClassificacaoProduto _classificacaoProduto;

        /// <summary>
        /// All three child conversions are created up front, so every setter can reach them
        /// whatever kind of item this is.
        /// </summary>
        public ProdutoServicoEmpresaConversao(TipoProdutoEServico tipoProdutoEServico, ClassificacaoProduto classificacaoProduto)
        {
            ServicoEmpresaConversao = new ServicoEmpresaConversao();
            ProdutoServicoConversao = new ProdutoServicoConversao(tipoProdutoEServico, classificacaoProduto);
            ProdutoEmpresaConversao = new ProdutoEmpresaConversao();

            _tipoProdutoEServico = tipoProdutoEServico;
            _classificacaoProduto = classificacaoProduto;
        }

        public int Id { get; private set; }
        /// <summary>
        /// Starts as the Null variant and is replaced only when SetarProdutoEServicoEmpresa gets a
        /// code that passes IsNotNullOrEmpty.
        /// </summary>
        public NcmNbs NcmNbs { get; private set; } = new NcmNbsNull();
        public string TributacaoFederalReferencia { get; private set; }
        /// <summary>
        /// Stays PrecoNull until SetarProdutoEServicoEmpresa builds a Preco from the sale and cost
        /// prices.
        /// </summary>
        public Preco Preco { get; private set; } = new PrecoNull();
        public decimal PrecoCustoMedio { get; private set; }
        public decimal LimiteDesconto { get; private set; }
        public decimal PercentualComissao { get; private set; }
        public string ImpressoraReferencia { get; private set; }
        /// <summary>
        /// With protected setters, derived classes can also assign these two references. In this
        /// class only SetarProdutoEServicoEmpresa sets them.
        /// </summary>
        public string CalculoPrecoCustoReferencia { get; protected set; }
        public string CalculoPrecoVendaReferencia { get; protected set; }
        /// <summary>
        /// Unlike the other properties, this one has a public setter and no Setar method, so
        /// callers assign it directly. It starts as the Null variant with zero quantity and price.
        /// </summary>
        public CondicaoEspecial CondicaoEspecial { get; set; } = new CondicaoEspecialNull();

        public ProdutoServicoConversao ProdutoServicoConversao { get; }
        public ProdutoEmpresaConversao ProdutoEmpresaConversao { get; }
        public ServicoEmpresaConversao ServicoEmpresaConversao { get; }

        public void SetarProdutoEServicoEmpresa(int id, string ncmNbs, int idTributacaoFederal, decimal precoVenda, decimal precoCusto,
                                                decimal precoCustoMedio, int idIndiceCalculoPrecoCusto, int idIndiceCalculoPrecoVenda,
                                                decimal limiteDesconto, decimal percentualComissao, int? idImpressora)
        {
            Id = id;

            // This keeps a null code away from the NcmNbs constructor, which reads Length before
            // anything else. An empty code keeps the Null variant.
            if (ncmNbs.IsNotNullOrEmpty())
                NcmNbs = new NcmNbs(ncmNbs);

            // Ids of zero or less take the InformacaoPadrao default. A positive id with no cached
            // entry yields null, not the default.
            TributacaoFederalReferencia = idTributacaoFederal > 0
                ? InformacaoPropriedade.TributacoesFederais[idTributacaoFederal].SingleOrDefault()?.ObjectId
                : InformacaoPadrao.TributacaoFederalPadrao;

            // Preco is rebuilt on each call, so both prices must be passed together, and an
            // earlier Preco is replaced whole.
            Preco = new Preco(precoVenda, precoCusto);
            PrecoCustoMedio = precoCustoMedio;

            LimiteDesconto = limiteDesconto;
            PercentualComissao = percentualComissao;

            // The lifted > is false for null, so a null or non-positive id leaves
            // ImpressoraReferencia as it was. .Value is read only once a value is known to exist.
            if (idImpressora > 0)
                ImpressoraReferencia = InformacaoPropriedade.Impressoras[idImpressora.Value].SingleOrDefault()?.ObjectId;

            // Both price-index references follow the same rule: only positive ids are looked up,
            // and a missing entry gives null with no default.
            if (idIndiceCalculoPrecoCusto > 0)
                CalculoPrecoCustoReferencia = InformacaoPropriedade.IndicesCalculosPrecoCusto[idIndiceCalculoPrecoCusto].SingleOrDefault()?.ObjectId;

            if (idIndiceCalculoPrecoVenda > 0)
                CalculoPrecoVendaReferencia = InformacaoPropriedade.IndicesCalculosPrecoVenda[idIndiceCalculoPrecoVenda].SingleOrDefault()?.ObjectId;
        }

        /// <summary>
        /// Each argument goes to its own ProdutoServicoConversao setter, which does the defaulting.
        /// A MinValue date becomes now, and non-positive genre codes and subgroup ids and a zero
        /// unit id are ignored.
        /// </summary>
        public void SetarProdutoEServico(int id, DateTime dataInclusao, bool ativo, string descricao, string caracteristica, string codigoInterno,
                                         int? codigoGeneroItem, int tipoItem, bool vendavel, string observacao, string indicadorArredondamentoTruncamento,
                                         string indicadorProducaoPropriaTerceiro, string codigoContabil, int idSubGrupo, int idUnidadeMedida)
        {
            ProdutoServicoConversao.SetarId(id);
            ProdutoServicoConversao.SetarDataInclusao(dataInclusao);
            ProdutoServicoConversao.SetarAtivo(ativo);
            ProdutoServicoConversao.SetarDescricao(descricao);
            ProdutoServicoConversao.SetarCaracteristica(caracteristica);
            ProdutoServicoConversao.SetarCodigoInterno(codigoInterno);
            ProdutoServicoConversao.SetarGeneroItem(codigoGeneroItem);
            ProdutoServicoConversao.SetarTipoItem(tipoItem);
            ProdutoServicoConversao.SetarVendavel(vendavel);
            ProdutoServicoConversao.SetarObservacao(observacao);
            ProdutoServicoConversao.SetarIndicadorArredondamentoTruncamento(indicadorArredondamentoTruncamento);
            ProdutoServicoConversao.SetarIndicadorProducaoPropriaTerceiro(indicadorProducaoPropriaTerceiro);
            ProdutoServicoConversao.SetaCodigoContabil(codigoContabil);
            ProdutoServicoConversao.SetarSubGrupo(idSubGrupo);
            ProdutoServicoConversao.SetarUnidadeDeMedida(idUnidadeMedida);
        }

        /// <summary>
        /// When the product flag is off, this returns before touching ProdutoConversao, so that
        /// object keeps its initial values.
        /// </summary>
        public void SetarProduto(int id, string codigoBarra, byte[] imagem, decimal pesoBruto, decimal pesoLiquido,
                                 bool pesavel, bool mesValidade, int tempoValidade, int idMarca)
        {
            if (!_tipoProdutoEServico.Produto)
                return;

            ProdutoServicoConversao.ProdutoConversao.SetarId(id);
            ProdutoServicoConversao.ProdutoConversao.SetarCodigoBarra(codigoBarra);
            ProdutoServicoConversao.ProdutoConversao.SetarImagem(imagem);
            ProdutoServicoConversao.ProdutoConversao.SetarPesoBruto(pesoBruto);
            ProdutoServicoConversao.ProdutoConversao.SetarPesoLiquido(pesoLiquido);
            ProdutoServicoConversao.ProdutoConversao.SetarPesavel(pesavel);
            ProdutoServicoConversao.ProdutoConversao.SetarValidade(mesValidade, tempoValidade);
            ProdutoServicoConversao.ProdutoConversao.SetarIdMarca(idMarca);
        }

        /// <summary>
        /// This is for services only. Non-positive codes become
        /// InformacaoPadrao.CodigoAtividadePadrao inside ServicoConversao, but when the service
        /// flag is off CodigoAtividade stays 0 rather than that default.
        /// </summary>
        public void SetarServico(int codigoAtividade)
        {
            if (!_tipoProdutoEServico.Servico)
                return;

            ProdutoServicoConversao.ServicoConversao.SetarCodigoAtividade(codigoAtividade);
        }

        /// <summary>
        /// The composition, GLP, fuel and medicine setters check ProdutoConversao's own
        /// Verifica...Obrigatorio flags instead of the type flag. Data for a product whose flag is
        /// off is never passed on.
        /// </summary>
        public void SetarProdutoComposicao(IEnumerable<object> componentes)
        {
            if (ProdutoServicoConversao.ProdutoConversao.VerificaComposicaoObrigatorio)
                ProdutoServicoConversao.ProdutoConversao.SetarComposicao(componentes);
        }

        public void SetarProdutoGlp(decimal percentual)
        {
            if (ProdutoServicoConversao.ProdutoConversao.VerificaGlpObrigatorio)
                ProdutoServicoConversao.ProdutoConversao.SetarGlp(percentual);
        }

        public void SetarProdutoCombustivel(string codigoAnp)
        {
            if (ProdutoServicoConversao.ProdutoConversao.VerificaCombustivelObrigatorio)
                ProdutoServicoConversao.ProdutoConversao.SetarCombustivel(codigoAnp);
        }

        public void SetarProdutoMedicamento(
            string registroMinisterioDaSaude,
            string formula,
            string codigoAbcFarma,
            decimal precoUnitarioApresentacao,
            decimal qtdUnidadeFarmacotecnica,
            string laboratorio,
            string principioAtivo,
            string usoProlongado,
            string tipoMedicamento,
            string classeTerapeutica,
            string unidadeMedida,
            string unidadeFarmacotecnica,
            string denominacaoComumBrasileiraAnvisa)
        {
            // All thirteen values, with enum choices still as strings, are passed through
            // unchanged, and only when VerificaMedicamentoObrigatorio holds.
            if (ProdutoServicoConversao.ProdutoConversao.VerificaMedicamentoObrigatorio)
                ProdutoServicoConversao.ProdutoConversao.SetarMedicamento(registroMinisterioDaSaude, formula, codigoAbcFarma,
                                                                          precoUnitarioApresentacao, qtdUnidadeFarmacotecnica,
                                                                          laboratorio, principioAtivo, usoProlongado, tipoMedicamento,
                                                                          classeTerapeutica, unidadeMedida, unidadeFarmacotecnica,
                                                                          denominacaoComumBrasileiraAnvisa);
        }

        /// <summary>
        /// Company-level product data goes to ProdutoEmpresaConversao directly, not through
        /// ProdutoServicoConversao, and only for products.
        /// </summary>
        public void SetarProdutoEmpresa(int id, string localizacao, string codigoEspecificadorSubstituicaoTributaria, int idTributacaoEstadual,
                                        string numeroFichaConteudoImportacao, bool consumoProprio)
        {
            if (!_tipoProdutoEServico.Produto)
                return;

            ProdutoEmpresaConversao.SetarId(id);
            ProdutoEmpresaConversao.SetarLocalizacao(localizacao);
            ProdutoEmpresaConversao.SetarCodigoEspecificadorSubstituicaoTributaria(codigoEspecificadorSubstituicaoTributaria);
            ProdutoEmpresaConversao.SetarIdTributacaoEstadual(idTributacaoEstadual);
            ProdutoEmpresaConversao.SetarNumeroFichaConteudoImportacao(numeroFichaConteudoImportacao);
            ProdutoEmpresaConversao.SetarConsumoProprio(consumoProprio);
        }

        /// <summary>
        /// The stock setters differ only in their extra data: none, lots, serial numbers or grades.
        /// The nullable quantities are passed on as given.
        /// </summary>
        public void SetarProdutoEmpresaEstoqueNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima)
        {
            if (_tipoProdutoEServico.Produto)
                ProdutoEmpresaConversao.SetarEstoqueNormal(quantidade, quantidadeMaxima, quantidadeMinima);
        }

        /// <summary>
        /// Lot stock also receives the Medicamento flag of the stored classification. This is the
        /// only place _classificacaoProduto is read after construction.
        /// </summary>
        public void SetarProdutoEmpresaEstoqueLoteNormal(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, IEnumerable<object> lotes)
        {
            if (_tipoProdutoEServico.Produto)
                ProdutoEmpresaConversao.SetarEstoqueLoteNormal(quantidade, quantidadeMaxima, quantidadeMinima, _classificacaoProduto.Medicamento, lotes);
        }

        public void SetarProdutoEmpresaEstoqueSerial(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, IEnumerable<string> seriais)
        {
            if (_tipoProdutoEServico.Produto)
                ProdutoEmpresaConversao.SetarEstoqueSerial(quantidade, quantidadeMaxima, quantidadeMinima, seriais);
        }

        public void SetarProdutoEmpresaEstoqueGrade(decimal? quantidade, decimal? quantidadeMaxima, decimal? quantidadeMinima, IEnumerable<object> grades)
        {
            if (_tipoProdutoEServico.Produto)
                ProdutoEmpresaConversao.SetarEstoqueGrade(quantidade, quantidadeMaxima, quantidadeMinima, grades);
        }

        /// <summary>
        /// Service-company data is split: the sector goes to ServicoConversao inside
        /// ProdutoServicoConversao, while municipal taxation goes to ServicoEmpresaConversao.
        /// </summary>
        public void SetarServicoEmpresa(int idSetor, int idTributacaoMunicipal)
        {
            if (!_tipoProdutoEServico.Servico)
                return;

            ProdutoServicoConversao.ServicoConversao.SetarSetor(idSetor);
            ServicoEmpresaConversao.SetarTributacaoMunicipal(idTributacaoMunicipal);
        }

        /// <summary>
        /// There is no type check here, so custom fields are added for products and services alike.
        /// </summary>
        public void AdicionarCampoPersonalizado(string valor, int idCampoPersonalizado, bool exibirImpressao)
        {
            ProdutoServicoConversao.AdicionarCampoPersonalizado(valor, idCampoPersonalizado, exibirImpressao);
        }

        /// <summary>
        /// Only the inner validation runs. This aggregate's own prices, classification number and
        /// references are not checked here.
        /// </summary>
        public void ValidarProdutoServicoEmpresaConversao()
        {
            ProdutoServicoConversao.ValidarProdutoServicoConversao();
        }
    }
}
