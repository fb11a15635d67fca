/*
 * Maps a ProdutoServico entity, which may be a Produto or a Servico, to its DTO and back. Going
 * out, shared fields are copied with null strings turned into empty ones. The product-only and
 * service-only parts are projected through as-casts, so the side that does not match receives
 * null. The finished DTO then goes through a further ProjectedAsDto overload that also takes the
 * entity. Coming in, Morfar feeds every DTO value, including the product, service and medication
 * sub-DTOs, into a fluent ProdutoServicoFactory and calls Criar, while the null-object DTO maps
 * back to null.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Domain.Core;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
    using Domain.Main.Aggregates;
    using Infrastructure.Crosscutting;
    using Projections.CadastrosProjection.TiposPersonalizado;
    using Projections.IndustriasProjection.FichasTecnicas;
    using System.Linq;

    /// <summary>
    /// Holds only static extension methods and keeps no state between calls.
    /// </summary>
    public static class ProdutoServicoProjection
    {
        /// <summary>
        /// Returns a ProdutoServicoDtoNull rather than null for a null entity, so callers receive
        /// an instance on both paths.
        /// </summary>
        public static ProdutoServicoDto ProjectedAsDto(this ProdutoServico produtoServico)
        {
            if (!produtoServico.IsNull())
            {
                // Only CodigoInterno and Descricao are also stripped of non-printable characters.
                // For a Servico, the as Produto cast yields null, so ProjectedAsProdutoDto
                // receives null. FatoresConversaoSaida then short-circuits through ?. and ?? to an
                // empty sequence. The as Servico cast behaves the same way for a Produto. Tipo
                // comes from ObterTipo, and Morfar sends it back through SetarTipoProdutoServico.
                // SubGrupoReferencia becomes an empty string when it holds its default value.
                var dto = new ProdutoServicoDto
                {
                    Caracteristica = produtoServico.Caracteristica.ToStringEmptyWhenNull(),
                    CodigoContabil = produtoServico.CodigoContabil.ToStringEmptyWhenNull(),
                    CodigoContabilEntrada = produtoServico.CodigoContabilEntrada.ToStringEmptyWhenNull(),
                    CodigoInterno = produtoServico.CodigoInterno.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                    Descricao = produtoServico.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis(),
                    GeneroItem = produtoServico.GeneroItem.ProjectedAsDto(),
                    IndicadorArredondamentoTruncamento = produtoServico.IndicadorArredondamentoTruncamento.ProjectedAsDto(),
                    IndicadorProducaoPropriaTerceiro = produtoServico.IndicadorProducaoPropriaTerceiro.ProjectedAsDto(),
                    Observacao = produtoServico.Observacao.ToStringEmptyWhenNull(),
                    DiasPrimeiroContatoPosVenda = produtoServico.DiasPrimeiroContatoPosVenda,
                    PercentualCashback = produtoServico.PercentualCashback,
                    TipoItem = produtoServico.TipoItem.ProjectedAsDto(),
                    Produto = (produtoServico as Produto).ProjectedAsProdutoDto(),
                    Servico = (produtoServico as Servico).ProjectedAsServicoDto(),
                    UnidadeMedida = produtoServico.UnidadeMedida.ProjectedAsDto(),
                    UnidadeMedidaTributavel = produtoServico.UnidadeMedidaTributavel.ProjectedAsDto(),
                    FatoresConversaoSaida = (produtoServico as Produto)?.FatoresConversaoSaida.ProjectedAsCollectionDto() ?? Enumerable.Empty<FatorConversaoSaidaDto>(),
                    FatorUnidadeMedidaTributavel = produtoServico.FatorUnidadeMedidaTributavel,
                    Tipo = produtoServico.ObterTipo(),
                    Personalizado = produtoServico.CamposPersonalizado.ProjectedAsDto(),
                    SubGrupoReferencia = produtoServico.SubGrupoReferencia.ToStringEmptyWhenDefault(),
                    Link = produtoServico.Link.ToStringEmptyWhenNull()
                };

                // The filled DTO is passed, together with the source entity, through another
                // ProjectedAsDto extension, and the result is cast back. If that call returns
                // something other than a ProdutoServicoDto, the cast throws InvalidCastException.
                return (ProdutoServicoDto)dto.ProjectedAsDto(produtoServico);
            }

            return new ProdutoServicoDtoNull();
        }

        /// <summary>
        /// Rebuilds the domain entity from a DTO. The subgroup is taken from SubGrupo.Id, not from
        /// the SubGrupoReferencia string that ProjectedAsDto fills. The barcode, image and
        /// medication values come from the nested Produto and Servico DTOs.
        /// </summary>
        public static ProdutoServico Morfar(this ProdutoServicoDto produtoServicoDto)
        {
            // A ProdutoServicoDtoNull, such as the one ProjectedAsDto returns for a null entity,
            // skips the factory and becomes null below.
            if (!produtoServicoDto.Is<ProdutoServicoDtoNull>())
            {
                // The chain reads Produto, Servico, Produto.Medicamento and their nested members
                // without null checks, so the DTO must carry instances of all of them even for a
                // pure product or a pure service. Coded values such as TipoItem, TipoProdutoAnp
                // and UnidadeFarmacotecnica are passed only as their Codigo. Nested lookups such
                // as Marca, Linha, Cnae and Setor go through their own Morfar projections. The
                // SetarPercentualGasNatural setters, plain, Nacional and Importado, take
                // PercentualGlp, PercentualGlpNacional and PercentualGlpImportado. Components,
                // alternative barcodes, output conversion factors and custom fields are added as
                // converted collections before Criar builds the entity.
                return FluentFactory<ProdutoServicoFactory>
                  .Init()
                  .SetarAtivo(produtoServicoDto.Ativo)
                  .SetarId(produtoServicoDto.Id)
                  .SetarVersao(produtoServicoDto.Versao)
                  .SetarDescricao(produtoServicoDto.Descricao)
                  .SetarCaracteristica(produtoServicoDto.Caracteristica)
                  .SetarCodigoInterno(produtoServicoDto.CodigoInterno)
                  .SetarObservacao(produtoServicoDto.Observacao)
                  .SetarDiasPrimeiroContatoPosVenda(produtoServicoDto.DiasPrimeiroContatoPosVenda)
                  .SetarPercentualCashback(produtoServicoDto.PercentualCashback)
                  .SetarIndicadorArredondamentoTruncamento(IndicadorArredondamentoTruncamentoProjection.Morfar(produtoServicoDto.IndicadorArredondamentoTruncamento))
                  .SetarIndicadorProducaoPropriaTerceiro(IndicadorProducaoPropriaTerceiroProjection.Morfar(produtoServicoDto.IndicadorProducaoPropriaTerceiro))
                  .SetarCodigoContabil(produtoServicoDto.CodigoContabil)
                  .SetarCodigoContabilEntrada(produtoServicoDto.CodigoContabilEntrada)
                  .SetarTipoItem(produtoServicoDto.TipoItem.Codigo)
                  .SetarGeneroItem(produtoServicoDto.GeneroItem.Morfar())
                  .SetarCodigoBarras(produtoServicoDto.Produto.CodigoBarras)
                  .SetarCodigoBarrasTributavel(produtoServicoDto.Produto.CodigoBarrasTributavel)
                  .SetarImagem(produtoServicoDto.Produto.Imagem)
                  .SetarImagemServico(produtoServicoDto.Servico.Imagem)
                  .SetarPesoLiquido(produtoServicoDto.Produto.PesoLiquido)
                  .SetarPesoBruto(produtoServicoDto.Produto.PesoBruto)
                  .SetarIntervaloValidade(IntervaloValidadeProjection.Morfar(produtoServicoDto.Produto.IntervaloValidade))
                  .SetarCodigoAtividade(produtoServicoDto.Servico.CodigoAtividade.Codigo)
                  .SetarCnae(produtoServicoDto.Servico.Cnae.Morfar())
                  .SetarAnexoSimplesNacional(produtoServicoDto.Servico.AnexoSimplesNacional)
                  .SetarIndicadorOperacaoIbsCbs(produtoServicoDto.Servico.IndicadorOperacaoIbsCbs.Morfar())
                  .SetarCfps(produtoServicoDto.Servico.Cfps.Morfar())
                  .SetarCbo(produtoServicoDto.Servico.Cbo)
                  .SetarCodigoMunicipalServico(produtoServicoDto.Servico.CodigoMunicipalServico)
                  .SetarServicoPrestadoEmViaPublica(produtoServicoDto.Servico.ServicoPrestadoEmViaPublica)
                  .SetarCodigoAbcFarma(produtoServicoDto.Produto.Medicamento.CodigoAbcFarma)
                  .SetarCodigoGuiaDaFarmacia(produtoServicoDto.Produto.Medicamento.CodigoGuiaDaFarmacia)
                  .SetarRegistroMinisterioSaude(produtoServicoDto.Produto.Medicamento.RegistroMinisterioSaude)
                  .SetarMotivoIsencaoAnvisa(produtoServicoDto.Produto.Medicamento.MotivoIsencaoAnvisa)
                  .SetarFormula(produtoServicoDto.Produto.Medicamento.Formula)
                  .SetarPrecoUnitarioApresentacao(produtoServicoDto.Produto.PrecoUnitarioApresentacao)
                  .SetarQuantidadeUnidadeFarmacotecnica(produtoServicoDto.Produto.QuantidadeUnidadeFarmacotecnica)
                  .SetarTipoMedicamento(produtoServicoDto.Produto.Medicamento.TipoMedicamento.Codigo)
                  .SetarClasseTerapeutica(produtoServicoDto.Produto.Medicamento.ClasseTerapeutica.Codigo)
                  .SetarUnidadeMedidaMedicamento(produtoServicoDto.Produto.Medicamento.UnidadeMedidaMedicamento.Codigo)
                  .SetarUsoProlongado(produtoServicoDto.Produto.Medicamento.UsoProlongado.Codigo)
                  .SetarUnidadeFarmacotecnica(produtoServicoDto.Produto.UnidadeFarmacotecnica.Codigo)
                  .SetarLaboratorio(produtoServicoDto.Produto.Medicamento.Laboratorio)
                  .SetarPrincipioAtivo(produtoServicoDto.Produto.Medicamento.PrincipioAtivo)
                  .SetarPercentualGasNatural(produtoServicoDto.Produto.PercentualGlp)
                  .SetarPercentualGasNaturalNacional(produtoServicoDto.Produto.PercentualGlpNacional)
                  .SetarPercentualGasNaturalImportado(produtoServicoDto.Produto.PercentualGlpImportado)
                  .SetarTipoProdutoAnp(produtoServicoDto.Produto.TipoProdutoAnp.Codigo)
                  .SetarPercentualMisturaBiodiesel(produtoServicoDto.Produto.PercentualMisturaBiodiesel)
                  .SetarOrigemUfCombustivel(OrigemUfCombustivelProjection.Morfar(produtoServicoDto.Produto.OrigensUfCombustivel))
                  .SetarUnidadeMedida(UnidadeMedidaProjection.Morfar(produtoServicoDto.UnidadeMedida))
                  .SetarUnidadeMedidaTributavel(UnidadeMedidaProjection.Morfar(produtoServicoDto.UnidadeMedidaTributavel))
                  .SetarFatorUnidadeMedidaTributavel(produtoServicoDto.FatorUnidadeMedidaTributavel)
                  .SetarMarca(produtoServicoDto.Produto.Marca.Morfar())
                  .SetarCodigoFabricante(produtoServicoDto.Produto.CodigoFabricante.IsEmptyUseNull())
                  .SetarLinha(produtoServicoDto.Produto.Linha.Morfar())
                  .SetarSubGrupoReferencia(produtoServicoDto.SubGrupo.Id)
                  .AdicionarCamposPersonalizado(produtoServicoDto.Personalizado.Campos.MorfarCollection())
                  .AdicionarComponentes(produtoServicoDto.Produto.Componentes.MorfarCollection())
                  .SetarSetor(produtoServicoDto.Servico.Setor.Morfar())
                  .SetarTipoProdutoServico(produtoServicoDto.Tipo)
                  .SetarPesavel(produtoServicoDto.Produto.Pesavel)
                  .SetarDenominacaoComumBrasileiraAnvisa(produtoServicoDto.Produto.Medicamento.DenominacaoComumBrasileiraAnvisa.Morfar())
                  .SetarPrecoMaximoConsumidor(produtoServicoDto.Produto.Medicamento.PrecoMaximoConsumidor)
                  .SetarCodigoIMendes(produtoServicoDto.Produto.CodigoIMendes.IsEmptyUseNull())
                  .SetarDescricaoIMendes(produtoServicoDto.Produto.DescricaoIMendes.IsEmptyUseNull())
                  .SetarRefeicao(produtoServicoDto.Produto.Refeicao)
                  .SetarInativarSaneamento(produtoServicoDto.Produto.InativarSaneamento)
                  .SetarInativarSaneamentoAutomatizado(produtoServicoDto.Produto.InativarSaneamentoAutomatizado)
                  .SetarCodigoBarrasArtificial(produtoServicoDto.Produto.CodigoBarrasArtificial)
                  .AdicionarCodigosBarrasAlternativos(produtoServicoDto.Produto.CodigosBarrasAlternativos.MorfarCollection())
                  .AdicionarFatoresConversaoSaida(produtoServicoDto.Produto.FatoresConversaoSaida.MorfarCollection())
                  .SetarInformacaoNutricionalReferencia(produtoServicoDto.Produto.InformacaoNutricional.Id)
                  .SetarInformacaoExtraReferencia(produtoServicoDto.Produto.InformacaoExtra.Id)
                  .SetarLink(produtoServicoDto.Link)
                  .SetarPrecoUnitarioApresentacaoReferenciaBolsaFamilia(produtoServicoDto.Produto.Medicamento.PrecoUnitarioApresentacaoReferenciaBolsaFamilia)
                  .SetarDesdobroNacionalCodigoAtividade(produtoServicoDto.Servico.DesdobroNacionalCodigoAtividade)
                  .SetarCodigoCartaoCombustivel(produtoServicoDto.Produto.CodigoCartaoCombustivel)
                  .Criar();
            }

            // Reached only when the DTO is a ProdutoServicoDtoNull, so callers of Morfar must be
            // ready to receive null.
            return null;
        }
    }
}
