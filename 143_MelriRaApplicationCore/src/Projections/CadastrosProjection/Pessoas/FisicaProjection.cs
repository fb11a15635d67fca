/*
 * Populates pessoaDto.Fisica from a Fisica entity. Unlike most projections here it returns nothing
 * and instead mutates the DTO passed in, so the caller owns the PessoaDto and reads the result
 * from it. Each nested value object is handed to its own ProjectedAsDto extension; the ones shown
 * in this document return null-marker DTOs for missing values. Strings and lists are normalised to
 * empty values.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Colaboradores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class FisicaProjection
    {
        /// <summary>
        /// Projeta uma entidade Fisica como Dto
        /// </summary>
        /// <param name="fisica">Entidade Fisica</param>
        public static void ProjectedAsFisica(this Fisica fisica, PessoaDto pessoaDto)
        {
            // With a null entity the method returns early and leaves pessoaDto.Fisica exactly as
            // it was, so no FisicaDto is created.
            if (HelperObject.IsNull(fisica))
                return;

            // Assigning a new FisicaDto replaces any previous one. A missing DataNascimento
            // becomes DateTime.MinValue, so a person with no birth date reads as the earliest
            // representable date rather than null. A null Apelido becomes an empty string, and a
            // null PessoasAutorizadas becomes an empty list.
            pessoaDto.Fisica = new FisicaDto()
            {
                DataNascimento = fisica.DataNascimento ?? DateTime.MinValue,
                Apelido = fisica.Apelido.ToStringEmptyWhenNull(),
                PessoasAutorizadas = fisica.PessoasAutorizadas.ToListEmptyWhenNull(),
                NomePai = fisica.NomePai.ToStringEmptyWhenNull(),
                NomeMae = fisica.NomeMae.ToStringEmptyWhenNull(),
                Conjuge = fisica.Conjuge.ToStringEmptyWhenNull(),
                Profissao = fisica.Profissao.ProjectedAsDto(),
                Genero = fisica.Genero.ProjectedAsDto(),
                Raca = fisica.Raca.ProjectedAsDto(),
                Naturalidade = fisica.Naturalidade.ProjectedAsDto(),
                Nacionalidade = fisica.Nacionalidade.ProjectedAsDto(),
                Vendedor = fisica.Vendedor.ProjectedAsDto(),
                Tecnico = fisica.Tecnico.ProjectedAsDto(),
                Contabilista = fisica.Contabilista.ProjectedAsDto(),
                Entregador = fisica.Entregador.ProjectedAsDto(),
                Farmaceutico = fisica.Farmaceutico.ProjectedAsDto(),
                Prescritor = fisica.Prescritor.ProjectedAsDto(),
                Deficiencia = fisica.Deficiencia.ProjectedAsDto(),
                OpcaoDeficiencia = fisica.OpcaoDeficiencia.ProjectedAsDto(),
                Paciente = fisica.Paciente.ProjectedAsDto(),
                Cnh = fisica.Cnh.ProjectedAsDto(),
                NumeroInscricaoTrabalhador = fisica.NumeroInscricaoTrabalhador.ToStringEmptyWhenNull(),
                CarteiraTrabalhoPrevidenciaSocial = fisica.CarteiraTrabalhoPrevidenciaSocial.ToStringEmptyWhenNull(),
                CartaoNacionalSaude = fisica.CartaoNacionalSaude.ToStringEmptyWhenNull(),
                RegistroMunicipal = fisica.RegistroMunicipal.ToStringEmptyWhenNull(),
                Rg = fisica.Rg.ProjectedAsDto(),
                Frentista = fisica.Frentista.ProjectedAsDto(),
                ColaboradorIndustria = fisica.ColaboradorIndustria.ProjectedAsDto(),
            };
        }
    }
}
