/*
 * Maps a ColaboradorIndustria to its DTO and back, with ColaboradorIndustriaDtoNull marking a
 * missing record in both directions, so a null source survives the round trip as null. Going back,
 * the entity is rebuilt field by field through its fluent builder.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection
{
    public static class ColaboradorIndustriaProjection
    {
        public static ColaboradorIndustriaDto ProjectedAsDto(this ColaboradorIndustria colaboradorIndustria)
        {
            return colaboradorIndustria.IsNull() ? new ColaboradorIndustriaDtoNull() : new ColaboradorIndustriaDto
            {
                DataAdmissao = colaboradorIndustria.DataAdmissao,
                Producao = colaboradorIndustria.Producao,
                Salario = colaboradorIndustria.Salario,
                EmpresaReferencia = colaboradorIndustria.EmpresaReferencia.ToStringEmptyWhenDefault()
            };
        }

        public static ColaboradorIndustria Morfar(this ColaboradorIndustriaDto colaboradorIndustriaDto)
        {
            // A ColaboradorIndustriaDtoNull maps back to null. Any other DTO starts the chain with
            // Criar, copies admission date, salary, production and company reference, and Build
            // ends the chain to yield the entity.
            return colaboradorIndustriaDto.Is<ColaboradorIndustriaDtoNull>() ? null :
                ColaboradorIndustria.Criar().ComDataAdmissao(colaboradorIndustriaDto.DataAdmissao)
                    .ComSalario(colaboradorIndustriaDto.Salario)
                    .ComProducao(colaboradorIndustriaDto.Producao)
                    .ComEmpresaReferencia(colaboradorIndustriaDto.EmpresaReferencia)
                    .Build();
        }
    }
}
