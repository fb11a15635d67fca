/*
 * Converts industry quotes into DTOs, back into aggregates, and into flat report records. The DTO
 * projection composes the others: items and history come from the projections in this folder, the
 * customer from the people projections, and the situations from the movement projections. Morphing
 * rebuilds the aggregate through the fluent OrcamentoIndustriaFactory, using a company id and user
 * name supplied by the caller. The report path chains into the report rows of
 * ItemOrcamentoIndustriaProjection.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.IndustriasProjection.Orcamentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg.Orcamentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.IndustriasProjection.Orcamentos
{
    public static class OrcamentoIndustriaProjection
    {
        public static OrcamentoIndustriaDto ProjectedAsDto(this OrcamentoIndustria orcamentoIndustria)
        {
            if (HelperObject.IsNull(orcamentoIndustria))
            {
                return new OrcamentoIndustriaDtoNull();
            }
            
            // Items and history are projected lazily by their own collection methods, so their
            // DTOs are built when the caller enumerates them. The filled DTO then goes, together
            // with the entity, through another ProjectedAsDto overload, whose return value is the
            // result.
            return new OrcamentoIndustriaDto
            {
                Itens = orcamentoIndustria.Itens.ProjectedAsCollectionDto(),
                DataHoraEmissao = orcamentoIndustria.DataHoraEmissao,
                DataHoraValidade = orcamentoIndustria.DataHoraValidade,
                Historicos = orcamentoIndustria.Historicos.ProjectedAsCollectionDto(),
                Numero = orcamentoIndustria.Numero,
                Observacao = HelperString.ToStringEmptyWhenNull(orcamentoIndustria.Observacao),
                Pessoa = orcamentoIndustria.Pessoa.ProjectedAsDto(),
                Situacao = orcamentoIndustria.Situacao.ProjectedAsDto(),
                SituacoesDisponiveis = orcamentoIndustria.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                Total = orcamentoIndustria.Total
            }.ProjectedAsDto(orcamentoIndustria);
        }

        public static IEnumerable<OrcamentoIndustriaDto> ProjectedAsCollectionDto(this IEnumerable<OrcamentoIndustria> items)
        {
            var itens = items.ToListEmptyWhenNull();

            if (!itens.Any())
            {
                // An empty list yields an empty sequence typed as the null DTO, which covariance
                // still allows to be returned as IEnumerable<OrcamentoIndustriaDto>.
                return Enumerable.Empty<OrcamentoIndustriaDtoNull>();
            }

            return itens.Select(ProjectedAsDto);
        }

        public static OrcamentoIndustria Morfar(this OrcamentoIndustriaDto dto, string idEmpresa, string nomeUsuario)
        {
            if (dto.Is<OrcamentoIndustriaDtoNull>())
            {
                return null;
            }

            // The factory receives the id, version, number, dates, items, note and customer from
            // the DTO. History, situation and total are not passed. idEmpresa and nomeUsuario come
            // only from the arguments.
            return FluentFactory<OrcamentoIndustriaFactory>.Init()
                         .SetarId(dto.Id)
                         .SetarVersao(dto.Versao)
                         .SetarNumero(dto.Numero)
                         .SetarDataHoraEmissao(dto.DataHoraEmissao)
                         .SetarDataHoraValidade(dto.DataHoraValidade)
                         .SetarItens(dto.Itens.MorfarCollection())
                         .SetarEmpresaReferencia(idEmpresa)
                         .SetarNomeUsuario(nomeUsuario)
                         .SetarObservacao(dto.Observacao)
                         .SetarPessoa(dto.Pessoa.Morfar(false))
                         .Criar();
        }

        /// <summary>
        /// There is no null check here: orcamento, its Pessoa and its Situacao are all read
        /// directly, so each must be non-null before a report is built.
        /// </summary>
        public static OrcamentoIndustriaRelatorioDto ProjectedAsRelatorioDto(this OrcamentoIndustria orcamento)
        {
            return new OrcamentoIndustriaRelatorioDto
            {
                Itens = orcamento.Itens.ProjectedAsCollectionRelatorioDto(),
                Numero = orcamento.Numero,
                DataHoraEmissao = orcamento.DataHoraEmissao,
                DataHoraValidade = orcamento.DataHoraValidade,
                PessoaNome = orcamento.Pessoa.Nome,
                PessoaDocumento = orcamento.Pessoa.CpfCnpjFormatado,
                Total = orcamento.Total,
                Situacao = orcamento.Situacao.Descricao.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<OrcamentoIndustriaRelatorioDto> ProjectedAsCollectionRelatorioDto(this IEnumerable<OrcamentoIndustria> items)
        {
            var itens = items.ToListEmptyWhenNull();

            if (!itens.Any())
            {
                return Enumerable.Empty<OrcamentoIndustriaRelatorioDto>();
            }

            return itens.Select(ProjectedAsRelatorioDto);
        }
    }
}
