/*
 * Projects product and service records into domain objects. MorfarHistorico builds a history
 * snapshot of a product or service. Morfar builds the full ProdutoServico from a conversion
 * record, flattening the nested product, service, medication, GLP and fuel sections into one
 * factory chain. It hands each sub-object, such as units, brand, custom fields, components and
 * sector, to its own projection. RetornaTipoProdutoServico derives the single product kind from
 * the record's boolean flags.
 */
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa;
using TalriBex.Framework.Models.Util.ProdutosServicos;
using TalriBex.Framework.Projections.CamposPersonalizados;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;


namespace TalriBex.Framework.Projections.ProdutosEServicos
{
    public static class ProdutoServicoProjection
    {
        /// <summary>
        /// Copies the historical fields one to one. The unit goes through
        /// UnidadeMedidaProjection.MorfarHistorico and the two indicators go through their own
        /// Morfar overloads. No null-object check is made here, so a null argument throws at the
        /// first property read.
        /// </summary>
        public static ProdutoServicoHistorico MorfarHistorico(this TalriBex.Framework.Models.Movimentacoes.Objects.ProdutosServicos.ProdutoServicoHistorico produtoServicoHistorico)
        {
            return FluentFactory<ProdutoServicoHistoricoFactory>.Init()
                                                                .SetarTipoProdutoServico(produtoServicoHistorico.TipoProdutoOuServico)
                                                                .SetarProdutoServicoReferencia(produtoServicoHistorico.ProdutoServicoReferencia)
                                                                .SetarCodigoInterno(produtoServicoHistorico.CodigoInterno)
                                                                .SetarDescricao(produtoServicoHistorico.Descricao)
                                                                .SetarUnidadeMedida(produtoServicoHistorico.UnidadeMedidaHistorico.MorfarHistorico())
                                                                .SetarCodigoBarras(produtoServicoHistorico.CodigoBarra)
                                                                .SetarPercentualComissao(produtoServicoHistorico.PercentualComissao)
                                                                .SetarCodigoContabil(produtoServicoHistorico.CodigoContabil)
                                                                .SetarCodigoAnp(produtoServicoHistorico.CodigoAnp)                                                                
                                                                .SetarPercentualGlp(produtoServicoHistorico.PercentualGlp)
                                                                .SetarIAT(produtoServicoHistorico.IndicadorArredondamentoTruncamento.Morfar())
                                                                .SetarIPPT(produtoServicoHistorico.IndicadorProducaoPropriaTerceiro.Morfar())
                                                                .Criar();

        }

        /// <summary>
        /// Every nested section (ProdutoConversao with its Medicamento, Glp, Combustivel, Marca and
        /// Composicao, and ServicoConversao) is dereferenced for every record, services included.
        /// Each section must therefore be non-null even when it does not apply.
        /// </summary>
        public static ProdutoServico Morfar(this ProdutoServicoConversao produtoServicoConversao)
        {
            return FluentFactory<ProdutoServicoFactory>.Init()
                                                       .SetarId(ObjectId.GenerateNewId(produtoServicoConversao.DataInclusao))
                                                       .SetarAtivo(produtoServicoConversao.Ativo)
                                                       .SetarDescricao(produtoServicoConversao.Descricao)
                                                       .SetarCaracteristica(produtoServicoConversao.Caracteristica)
                                                       .SetarCodigoInterno(produtoServicoConversao.CodigoInterno)
                                                       .SetarObservacao(produtoServicoConversao.Observacao)
                                                       .SetarIndicadorArredondamentoTruncamento(produtoServicoConversao.IndicadorArredondamentoTruncamento.Morfar())
                                                       .SetarIndicadorProducaoPropriaTerceiro(produtoServicoConversao.IndicadorProducaoPropriaTerceiro.Morfar())
                                                       .SetarCodigoContabil(produtoServicoConversao.CodigoContabil)
                                                       .SetarTipoItem(produtoServicoConversao.TipoItem.ObterCodigoEnum())
                                                       .SetarVendavel(produtoServicoConversao.Vendavel)
                                                       .SetarGeneroItem(produtoServicoConversao.GeneroItem.Morfar())
                                                       .SetarCodigoBarras(produtoServicoConversao.ProdutoConversao.CodigoBarra)
                                                       .SetarImagem(produtoServicoConversao.ProdutoConversao.Imagem)
                                                       .SetarPesoLiquido(produtoServicoConversao.ProdutoConversao.PesoLiquido)
                                                       .SetarPesoBruto(produtoServicoConversao.ProdutoConversao.PesoBruto)
                                                       .SetarIntervaloValidade(produtoServicoConversao.ProdutoConversao.IntervaloValidade.Morfar())
                                                       .SetarCodigoAtividade(produtoServicoConversao.ServicoConversao.CodigoAtividade.ObterCodigoAtividade())
                                                       .SetarCodigoAbcFarma(produtoServicoConversao.ProdutoConversao.Medicamento.CodigoAbcFarma)
                                                       .SetarRegistroMinisterioSaude(produtoServicoConversao.ProdutoConversao.Medicamento.RegistroMinisterioDaSaude)
                                                       .SetarFormula(produtoServicoConversao.ProdutoConversao.Medicamento.Formula)
                                                       .SetarPrecoUnitarioApresentacao(produtoServicoConversao.ProdutoConversao.Medicamento.PrecoUnitarioApresentacao)
                                                       .SetarQuantidadeUnidadeFarmacotecnica(produtoServicoConversao.ProdutoConversao.Medicamento.QtdUnidadeFarmacotecnica)
                                                       .SetarTipoMedicamento(produtoServicoConversao.ProdutoConversao.Medicamento.TipoMedicamento.ObterCodigoEnum())
                                                       .SetarClasseTerapeutica(produtoServicoConversao.ProdutoConversao.Medicamento.ClasseTerapeutica.ObterCodigoEnum())
                                                       .SetarUnidadeMedidaMedicamento(produtoServicoConversao.ProdutoConversao.Medicamento.UnidadeMedida.ObterCodigoEnum())
                                                       .SetarUsoProlongado(produtoServicoConversao.ProdutoConversao.Medicamento.UsoProlongado.ObterCodigoEnum())
                                                       .SetarUnidadeFarmacotecnica(produtoServicoConversao.ProdutoConversao.Medicamento.UnidadeFarmacotecnica.ObterCodigoEnum())
                                                       .SetarLaboratorio(produtoServicoConversao.ProdutoConversao.Medicamento.Laboratorio)
                                                       .SetarPrincipioAtivo(produtoServicoConversao.ProdutoConversao.Medicamento.PrincipioAtivo)
                                                       .SetarPercentualGasNatural(produtoServicoConversao.ProdutoConversao.Glp.Percentual)
                                                       .SetarTipoProdutoAnp(produtoServicoConversao.ProdutoConversao.Combustivel.CodigoAnp)
                                                       .SetarUnidadeMedida(produtoServicoConversao.UnidadeMedida.Morfar())
                                                       .SetarMarca(produtoServicoConversao.ProdutoConversao.Marca.Morfar())
                                                       .SetarSubGrupoReferencia(produtoServicoConversao.SubGrupoReferencia)
                                                       .AdicionarCamposPersonalizado(CampoPersonalizadoProjection.MorfarCollection(produtoServicoConversao.CamposPersonalizados))
                                                       .AdicionarComponentes(ComponenteProjection.MorfarCollection(produtoServicoConversao.ProdutoConversao.Composicao.Componentes))
                                                       .SetarSetor(SetorProjection.Morfar(produtoServicoConversao.ServicoConversao.Setor))
                                                       .SetarTipoProdutoServico(RetornaTipoProdutoServico(produtoServicoConversao))
                                                       .SetarPesavel(produtoServicoConversao.ProdutoConversao.Pesavel)
                                                       .Criar();
        }

        /// <summary>
        /// Picks one kind by a fixed priority: Servico first, then Medicamento, Composicao,
        /// Combustivel and Glp, and ProdutoGeral otherwise. For example, a record flagged both
        /// Composicao and Glp becomes ProdutoComposicao. A service returns before ProdutoConversao
        /// is read here.
        /// </summary>
        private static TipoProdutoServico RetornaTipoProdutoServico(ProdutoServicoConversao produtoServicoConversao)
        {
            if (produtoServicoConversao.TipoProdutoEServico.Servico)
                return TipoProdutoServico.Servico;

            var tipoProduto = produtoServicoConversao.ProdutoConversao.TipoProdutoConversao;

            if (tipoProduto.Medicamento)
                return TipoProdutoServico.Medicamento;

            if (tipoProduto.Composicao)
                return TipoProdutoServico.ProdutoComposicao;

            if (tipoProduto.Combustivel)
                return TipoProdutoServico.ProdutoCombustivel;

            if (tipoProduto.Glp)
                return TipoProdutoServico.ProdutoGlp;

            // Reached when none of the flags is set, so a product with every flag false counts as
            // a general product.
            return TipoProdutoServico.ProdutoGeral;
        }
    }
}
