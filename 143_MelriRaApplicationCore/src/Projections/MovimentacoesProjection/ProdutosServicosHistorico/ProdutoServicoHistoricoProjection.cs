using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Localizacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Setor;
using MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Localizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Setores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.UnidadesMedida;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ProdutosServicosHistorico
{
    public static class ProdutoServicoHistoricoProjection
    {
        #region objeto de Dominio
        /// <summary>
        /// Returns ProdutoServicoDtoNull rather than null for a missing snapshot. Otherwise one DTO
        /// is created and filled in three passes that all write to it: common fields, then product
        /// fields, then service fields.
        /// </summary>
        public static ProdutoServicoDto ProjectedProdutoServicoHistoricoAsDto(this ProdutoServicoHistorico produtoServicoHistorico)
        {
            if (HelperObject.IsNull(produtoServicoHistorico))
            {
                return new ProdutoServicoDtoNull();
            }

            ProdutoServicoDto produtoServicoDto = new ProdutoServicoDto();
            produtoServicoHistorico.ProjectedAs(produtoServicoDto);

            // The product pass runs before the service pass. ProjectedAsServicoHistorico
            // overwrites Tipo with Servico, so the Tipo copied by ProjectedAs survives only when
            // the service pass returns early or does not run.
            produtoServicoHistorico.ToDo<ProdutoHistorico>(x => x.ProjectedAsProdutoHistorico(produtoServicoDto));
            produtoServicoHistorico.ToDo<ServicoHistorico>(x => x.ProjectedAsServicoHistorico(produtoServicoDto));

            return produtoServicoDto;
        }

        /// <summary>
        /// Copies the fields shared by products and services. Id is the id of the referenced
        /// ProdutoServico, not of the snapshot, and null text values become empty strings.
        /// </summary>
        private static void ProjectedAs(this ProdutoServicoHistorico produtoServicoHistorico, ProdutoServicoDto produtoServicoDto)
        {
            produtoServicoDto.Id = produtoServicoHistorico.ProdutoServicoReferencia.ToString();
            produtoServicoDto.PercentualCashback = produtoServicoHistorico.PercentualCashback;
            // Descricao, CodigoInterno and Observacao are also passed through
            // RemoverCaracteresNaoImprimiveis. The accounting codes below only get the
            // null-to-empty conversion.
            produtoServicoDto.Descricao = produtoServicoHistorico.Descricao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            produtoServicoDto.CodigoInterno = produtoServicoHistorico.CodigoInterno.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
            // Both units go through the unit projection, so a missing unit arrives as
            // UnidadeMedidaDtoNull, not null.
            produtoServicoDto.UnidadeMedida = produtoServicoHistorico.UnidadeMedida.ProjectedAsUnidadeMedidaHistoricoDto();
            produtoServicoDto.UnidadeMedidaTributavel = produtoServicoHistorico.UnidadeMedidaTributavel.ProjectedAsUnidadeMedidaHistoricoDto();
            produtoServicoDto.FatorUnidadeMedidaTributavel = produtoServicoHistorico.FatorUnidadeMedidaTributavel;
            produtoServicoDto.CodigoContabil = produtoServicoHistorico.CodigoContabil.ToStringEmptyWhenNull();
            produtoServicoDto.CodigoContabilEntrada = produtoServicoHistorico.CodigoContabilEntrada.ToStringEmptyWhenNull();
            produtoServicoDto.IndicadorArredondamentoTruncamento = IndicadorArredondamentoTruncamentoProjection.ProjectedAsDto(produtoServicoHistorico.IndicadorArredondamentoTruncamento);
            produtoServicoDto.IndicadorProducaoPropriaTerceiro = IndicadorProducaoPropriaTerceiroProjection.ProjectedAsDto(produtoServicoHistorico.IndicadorProducaoPropriaTerceiro);
            produtoServicoDto.Tipo = produtoServicoHistorico.Tipo;
            produtoServicoDto.Observacao = produtoServicoHistorico.Observacao.ToStringEmptyWhenNull().RemoverCaracteresNaoImprimiveis();
        }

        private static void ProjectedAsProdutoHistorico(this ProdutoHistorico produtoHistorico, ProdutoServicoDto produtoServicoDto)
        {
            if (HelperObject.IsNull(produtoHistorico))
            {
                return;
            }

            produtoServicoDto.Produto = new ProdutoDto
            {
                CodigoBarras = produtoHistorico.CodigoBarras.ToStringEmptyWhenNull(),
                CodigoBarrasTributavel = produtoHistorico.CodigoBarrasTributavel.ToStringEmptyWhenNull(),
                Marca = MarcaProjection.ProjectedAsDto(produtoHistorico.Marca),
            };

            // Fuel derivative data. The ANP code is wrapped in a TipoProdutoANPDto that carries
            // only Codigo, and the origin goes through the cadastral
            // OrigemUfCombustivelProjection.
            produtoHistorico.ToDo<DerivadoPetroleoHistorico>(d =>
            {
                produtoServicoDto.Produto.TipoProdutoAnp = new Infrastructure.Crosscutting.Dto.Cadastros.TiposProdutoANP.TipoProdutoANPDto { Codigo = d.CodigoAnp };
                produtoServicoDto.Produto.PercentualMisturaBiodiesel = d.PercentualBioDiesel;
                produtoServicoDto.Produto.OrigensUfCombustivel = Projections.CadastrosProjection.ProdutosServicos.OrigemUfCombustivelProjection.ProjectedAsDto(d.OrigemUfCombustivel);
                produtoServicoDto.Produto.CodigoCartaoCombustivel = d.CodigoCartaoCombustivel.ToStringEmptyWhenNull();
            });

            // GLP data. When this block runs after the derivative block, its OrigensUfCombustivel
            // replaces the one set there.
            produtoHistorico.ToDo<GlpHistorico>(glp =>
            {
                produtoServicoDto.Produto.PercentualGlp = glp.PercentualGlp;
                produtoServicoDto.Produto.PercentualGlpNacional = glp.PercentualGlpNacional;
                produtoServicoDto.Produto.PercentualGlpImportado = glp.PercentualGlpImportado;
                // The origin object is built here from the UF list. A null OrigemUfCombustivel
                // short-circuits through ?. and reaches ToListEmptyWhenNull instead of throwing.
                produtoServicoDto.Produto.OrigensUfCombustivel = new OrigemUfCombustivelDto
                {
                    UfOrigemCombustivel = glp.OrigemUfCombustivel?.UfsOrigemCombustivel.ProjectedAsCollectionDto().ToListEmptyWhenNull()
                };
            });

            // Medicine data. Coded fields go through their own projections, and free-text fields
            // become empty strings when null.
            produtoHistorico.ToDo<MedicamentoHistorico>(medicamento =>
            {
                produtoServicoDto.Produto.Medicamento = new MedicamentoDto
                {
                    ClasseTerapeutica = ClasseTerapeuticaProjection.ProjectedAsDto(medicamento.ClasseTerapeutica),
                    UsoProlongado = UsoProlongadoProjection.ProjectedAsDto(medicamento.UsoProlongado),
                    UnidadeMedidaMedicamento = UnidadeMedidaMedicamentoProjection.ProjectedAsDto(medicamento.UnidadeMedidaMedicamento),
                    RegistroMinisterioSaude = medicamento.RegistroMinisterioSaude.ToStringEmptyWhenNull(),
                    PrecoMaximoConsumidor = medicamento.PrecoMaximoConsumidor,
                    MotivoIsencaoAnvisa = medicamento.MotivoIsencaoAnvisa.ToStringEmptyWhenNull()
                };
            });


            produtoHistorico.ToDo<DecomposicaoHistorico>(decomposicao =>
            {
                // Select is deferred, so the ComponenteDto items are built from
                // decomposicao.Componentes each time the sequence is enumerated, not at this
                // assignment. Default references are written as empty strings.
                produtoServicoDto.Produto.Componentes = decomposicao.Componentes.Select(x => new ComponenteDto
                {
                    ProdutoReferencia = x.ProdutoReferencia.ToStringEmptyWhenDefault(),
                    Percentual = x.Percentual,
                    EstoqueReferencia = x.EstoqueReferencia.ToStringEmptyWhenDefault()
                });
            });
        }

        /// <summary>
        /// Adds a ServicoDto and forces Tipo to Servico, while a null service leaves both
        /// untouched. Setor comes through SetorHistoricoProjection, so a missing sector arrives as
        /// SetorDtoNull.
        /// </summary>
        private static void ProjectedAsServicoHistorico(this ServicoHistorico servicoHistorico, ProdutoServicoDto produtoServicoDto)
        {
            if (HelperObject.IsNull(servicoHistorico))
            {
                return;
            }

            produtoServicoDto.Tipo = TipoProdutoServico.Servico;
            produtoServicoDto.Servico = new ServicoDto
            {
                CodigoAtividade = servicoHistorico.CodigoAtividade.ProjectedAsDto(),
                Cnae = servicoHistorico.Cnae.ProjectedAsDto(),
                AnexoSimplesNacional = servicoHistorico.AnexoSimplesNacional,
                IndicadorOperacaoIbsCbs = servicoHistorico.IndicadorOperacaoIbsCbs.ProjectedAsDto(),
                Setor = SetorHistoricoProjection.ProjectedAsSetorDto(servicoHistorico.Setor),
                Cfps = servicoHistorico.Cfps.ProjectedAsDto(),
                Cbo = servicoHistorico.Cbo.ToStringEmptyWhenNull(),
                CodigoMunicipalServico = servicoHistorico.CodigoMunicipalServico.ToStringEmptyWhenNull(),
                ServicoPrestadoEmViaPublica = servicoHistorico.ServicoPrestadoEmViaPublica,
                DesdobroNacionalCodigoAtividade = servicoHistorico.DesdobroNacionalCodigoAtividade.ToStringEmptyWhenNull(),
            };
        }
        #endregion

        #region objeto de transferencia (dto)
        /// <summary>
        /// Rebuilds a history snapshot from a DTO, and a null DTO yields null. Unit, sector,
        /// commission percentage, location and vasilhameReferencia come from parameters, and the
        /// projection above writes none of the last three into the DTO. Unit and sector fall back
        /// to the DTO when the passed entity is null.
        /// </summary>
        public static ProdutoServicoHistorico MorfarProdutoServicoHistorico(
            this ProdutoServicoDto produtoServico,
            UnidadeMedida unidadeMedida,
            Setor setor,
            decimal percentualComissao,
            Localizacao localizacao,
            string vasilhameReferencia)
        {
            if (HelperObject.IsNull(produtoServico))
            {
                return null;
            }

            // The chain reads Produto, Servico, Produto.Medicamento, Produto.TipoProdutoAnp and
            // the other nested DTOs without null checks, so each must be present. CodigoAtividade
            // is looked up by code through CodigoAtividadeValueObjectService rather than morphed
            // from the DTO. Component references, which the projection writes as strings, are
            // parsed back with HelperObjectId.TryParseReferencia. Criar builds the snapshot once
            // every Setar call has run.
            return FluentFactory<ProdutoServicoHistoricoFactory>.Init().
                   SetarTipoProdutoServico(produtoServico.Tipo).
                   SetarProdutoServicoReferencia(produtoServico.Id).
                   SetarDescricao(produtoServico.Descricao).
                   SetarCodigoInterno(produtoServico.CodigoInterno).
                   SetarUnidadeMedida(MorfarUnidadeMedidaHistorico(produtoServico, unidadeMedida)).
                   SetarUnidadeMedidaTributavel(produtoServico.UnidadeMedidaTributavel.MorfarUnidadeMedidaHistorico()).
                   SetarFatorUnidadeMedidaTributavel(produtoServico.FatorUnidadeMedidaTributavel).
                   SetarCodigoBarras(produtoServico.Produto.CodigoBarras).
                   SetarCodigoBarrasTributavel(produtoServico.Produto.CodigoBarrasTributavel).
                   SetarCodigoAnp(produtoServico.Produto.TipoProdutoAnp.Codigo).
                   SetarCodigoAtividade(CodigoAtividadeValueObjectService.ObterPorCodigo(produtoServico.Servico.CodigoAtividade.Codigo)).
                   SetarCnae(CnaeProjection.Morfar(produtoServico.Servico.Cnae)).
                   SetarAnexoSimplesNacional(produtoServico.Servico.AnexoSimplesNacional).
                   SetarIndicadorOperacaoIbsCbs(IndicadorOperacaoIbsCbsProjection.Morfar(produtoServico.Servico.IndicadorOperacaoIbsCbs)).
                   SetarCfps(CfpsProjection.Morfar(produtoServico.Servico.Cfps)).
                   SetarCbo(produtoServico.Servico.Cbo).
                   SetarCodigoMunicipalServico(produtoServico.Servico.CodigoMunicipalServico).
                   SetarServicoPrestadoEmViaPublica(produtoServico.Servico.ServicoPrestadoEmViaPublica).
                   SetarSetor(MorfarSetorHistorico(produtoServico, setor)).
                   SetarPercentualComissao(percentualComissao).
                   SetarPercentualCashback(produtoServico.PercentualCashback).
                   SetarIAT(IndicadorArredondamentoTruncamentoProjection.Morfar(produtoServico.IndicadorArredondamentoTruncamento)).
                   SetarIPPT(IndicadorProducaoPropriaTerceiroProjection.Morfar(produtoServico.IndicadorProducaoPropriaTerceiro)).
                   SetarCodigoContabil(produtoServico.CodigoContabil).
                   SetarCodigoContabilEntrada(produtoServico.CodigoContabilEntrada).
                   SetarPercentualGlp(produtoServico.Produto.PercentualGlp).
                   SetarPercentualGlpNacional(produtoServico.Produto.PercentualGlpNacional).
                   SetarPercentualGlpImportado(produtoServico.Produto.PercentualGlpImportado).
                   SetarPercentualBioDiesel(produtoServico.Produto.PercentualMisturaBiodiesel).
                   SetarOrigemUfCombustivel(Projections.CadastrosProjection.ProdutosServicos.OrigemUfCombustivelProjection.Morfar(produtoServico.Produto.OrigensUfCombustivel)).
                   SetarClasseTerapeutica(produtoServico.Produto.Medicamento.ClasseTerapeutica.Codigo).
                   SetarUnidadeMedidaMedicamento(produtoServico.Produto.Medicamento.UnidadeMedidaMedicamento.Codigo).
                   SetarUsoProlongado(produtoServico.Produto.Medicamento.UsoProlongado.Codigo).
                   SetarRegistroMinisterioSaude(produtoServico.Produto.Medicamento.RegistroMinisterioSaude).
                   SetarMotivoIsencaoAnvisa(produtoServico.Produto.Medicamento.MotivoIsencaoAnvisa).
                   SetarComponentes(produtoServico.Produto.Componentes.Select(x => ComponenteHistorico.Criar().ComPercentual(x.Percentual).ComEstoqueReferencia(HelperObjectId.TryParseReferencia(x.EstoqueReferencia)).ComProdutoReferencia(HelperObjectId.TryParseReferencia(x.ProdutoReferencia)))).
                   SetarObservacao(produtoServico.Observacao).
                   SetarLocalizacao(localizacao).
                   SetarMarca(MarcaProjection.Morfar(produtoServico.Produto.Marca)).
                   SetarPrecoMaximoConsumidor(produtoServico.Produto.Medicamento.PrecoMaximoConsumidor).
                   SetarMotivoIsencaoAnvisa(produtoServico.Produto.Medicamento.MotivoIsencaoAnvisa).
                   SetarDesdobroNacionalCodigoAtividade(produtoServico.Servico.DesdobroNacionalCodigoAtividade).
                   SetarVasilhameReferencia(vasilhameReferencia).
                   SetarCodigoCartaoCombustivel(produtoServico.Produto.CodigoCartaoCombustivel).
                   Criar();
        }

        /// <summary>
        /// Prefers the caller's UnidadeMedida entity, and only when it is null is the DTO unit
        /// used. Example: a null entity with a UnidadeMedidaDtoNull in the DTO gives a null
        /// snapshot, through the placeholder check in UnidadeMedidaHistoricoProjection.
        /// </summary>
        private static UnidadeMedidaHistorico MorfarUnidadeMedidaHistorico(ProdutoServicoDto produtoServico, UnidadeMedida unidadeMedida)
        {
            return unidadeMedida?.MorfarUnidadeMedidaHistorico() ??
                UnidadeMedidaHistoricoProjection.MorfarUnidadeMedidaHistorico(produtoServico.UnidadeMedida);
        }

        /// <summary>
        /// Uses the same precedence for the sector. Servico?.Setor passes null when the DTO has no
        /// Servico, and MorfarSetorHistorico returns null for that as well as for SetorDtoNull.
        /// </summary>
        private static SetorHistorico MorfarSetorHistorico(ProdutoServicoDto produtoServico, Setor setor)
        {
            return setor?.MorfarSetorHistorico() ??
                SetorHistoricoProjection.MorfarSetorHistorico(produtoServico.Servico?.Setor);
        }
        #endregion
    }
}
