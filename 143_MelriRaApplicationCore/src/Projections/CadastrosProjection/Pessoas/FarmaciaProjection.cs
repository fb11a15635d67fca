/*
 * Converts a Farmacia domain entity to a FarmaciaDto and back. ProjectedAsDto turns an absent
 * entity into FarmaciaDtoNull, and Morfar turns FarmaciaDtoNull back into null, so the null-object
 * DTO stands for "no pharmacy" in both directions. Any other DTO is rebuilt through the
 * Farmacia.Criar fluent builder.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class FarmaciaProjection
    {
        public static FarmaciaDto ProjectedAsDto(this Farmacia farmacia)
        {
            if (farmacia.IsNotNull())
            {

                // The nested user DTO is built only when Login is neither null nor empty. For
                // example, an empty Login with a Senha set yields UsuarioFarmaciaPopularDtoNull,
                // and the password is not carried. The cast gives both arms of the conditional the
                // common type. Ambiente is dereferenced without a check, so it must be set.
                FarmaciaDto farmaciaDto = new FarmaciaDto
                {
                    UsuarioFarmaciaPopular = !String.IsNullOrEmpty(farmacia.Login) ? new UsuarioFarmaciaPopularDto
                    {
                        Login = farmacia.Login.ToStringEmptyWhenNull(),
                        Senha = farmacia.Senha.ToStringEmptyWhenNull()
                    }
                    : (UsuarioFarmaciaPopularDto)new UsuarioFarmaciaPopularDtoNull(),
                    NumeroLicencaFuncionamento = farmacia.NumeroLicencaFuncionamento.ToStringEmptyWhenNull(),
                    NumeroAutorizacaoFuncionamento = farmacia.NumeroAutorizacaoFuncionamento.ToStringEmptyWhenNull(),
                    AmbienteCodigo = farmacia.Ambiente.Codigo
                };
                return farmaciaDto;
            }
            return new FarmaciaDtoNull();
        }

        public static Farmacia Morfar(this FarmaciaDto farmaciaDto)
        {
            // UsuarioFarmaciaPopular is read without a null check. ProjectedAsDto always fills it,
            // either with real data or with the null object. The (Farmacia)null cast gives the
            // null arm the entity type.
            return farmaciaDto.Is<FarmaciaDtoNull>() ?
                        (Farmacia)null
                        : Farmacia.Criar()
                                    .ComLogin(farmaciaDto.UsuarioFarmaciaPopular.Login)
                                    .ComSenha(farmaciaDto.UsuarioFarmaciaPopular.Senha)
                                    .ComNumeroAutorizacaoFuncionamento(farmaciaDto.NumeroAutorizacaoFuncionamento)
                                    .ComNumeroLicencaFuncionamento(farmaciaDto.NumeroLicencaFuncionamento)
                                    .ComAmbiente(farmaciaDto.AmbienteCodigo);
        }
    }
}
