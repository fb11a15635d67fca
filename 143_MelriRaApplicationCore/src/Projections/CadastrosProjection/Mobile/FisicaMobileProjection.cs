/*
 * Adds the natural-person block to an existing PessoaMobileDto, copying birth date, CPF, RG and
 * the seller projection, and marks the person as a seller when a Vendedor is present. A null
 * Fisica leaves the DTO untouched.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class FisicaMobileProjection
    {
        public static void ProjectedAsFisicaMobile(this Fisica fisica, PessoaMobileDto pessoaDto)
        {
            if (fisica.IsNull()) return;
            var dataNascimento = fisica.DataNascimento;

            // A missing birth date is sent as DateTime.MinValue in the same format, "01/01/0001
            // 00:00:00". In this custom format the "/" and ":" characters take the current
            // culture's separators.
            pessoaDto.Fisica = new FisicaMobileDto
            {
                DataNascimento = dataNascimento.HasValue ? dataNascimento.Value.ToString("dd/MM/yyyy HH:mm:ss") : DateTime.MinValue.ToString("dd/MM/yyyy HH:mm:ss"),
                Cpf = fisica.Cpf.ToStringEmptyWhenNull(),
                Rg = fisica.Rg?.Numero.ToStringEmptyWhenNull() ?? string.Empty,
                Vendedor = fisica.Vendedor.ProjectedAsVendedorMobile()
            };

            pessoaDto.IsVendedor = fisica.Vendedor != null;

        }
    }
}
