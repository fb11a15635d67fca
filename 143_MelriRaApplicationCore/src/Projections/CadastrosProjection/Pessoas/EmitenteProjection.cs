/*
 * Fills the Emitente part of an existing PessoaDto from an Emitente entity, writing the result
 * into pessoaDto.Juridica.Emitente instead of returning it. Each nested value is projected through
 * its own extension or projection class. Strings and byte arrays are replaced by empty values when
 * null, and a missing Sistema or Meta gets a default. Nothing is written when the entity is null.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Metas;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Application.Core.Projections.FinanceirosProjection;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class EmitenteProjection
    {
        public static void ProjectedAsEmitente(this Emitente emitente, PessoaDto pessoaDto)
        {
            if (HelperObject.IsNull(emitente))
                return;

            // pessoaDto.Juridica must already be set, because the new EmitenteDto is assigned into
            // it. A null Juridica here throws NullReferenceException, so Juridica has to be filled
            // before this call.
            var juridicaDto = pessoaDto.Juridica;

            // Any EmitenteDto already on Juridica is replaced. IsMatriz comes from a type test: a
            // Matriz instance gives true, any other Emitente gives false. Sistema falls back to
            // GERENCIAL when emitente.Sistema is null, and a null Meta becomes MetaDtoNull.
            juridicaDto.Emitente = new EmitenteDto()
            {
                RamoAtividade = RamoAtividadeProjection.ProjectedAsDto(emitente.RamoAtividade),
                RegimeTributario = RegimeTributarioProjection.ProjectedAsDto(emitente.RegimeTributario),
                Cnae = emitente.CNAE.ToStringEmptyWhenNull(),
                IsMatriz = emitente is Matriz,
                Sistema = emitente.Sistema?.Tipo ?? Infrastructure.Crosscutting.Enum.Sistema.GERENCIAL,
                PontoDeVenda = emitente.PontoDeVenda.ProjectedAsDto(),
                ModulosAdicionais = emitente.ModulosAdicionais.ToListEmptyWhenNull(),
                HabilitadoMei = emitente.ObterHabilitadoMEI(),
                Farmacia = emitente.Farmacia.ProjectedAsDto(),
                IMendes = emitente.IMendes.ProjectedAsDto(),
                IncentivadorCultural = emitente.IncentivadorCultural,
                RegimeEspecialTributacao = emitente.RegimeEspecialTributacao,
                RegimeApuracaoTributacao = emitente.RegimeApuracaoTributacao,
                AutorizacaoEspecialSimplificada = emitente.AutorizacaoEspecialSimplificada.ToStringEmptyWhenNull(),
                LocalidadeDistrito = emitente.LocalidadeDistrito,
                ImagemNfse = emitente.ImagemNfse.ToArrayByteEmptyWhenNull(),
                ImagemMarcaAgua = emitente.ImagemMarcaAgua.ToArrayByteEmptyWhenNull(),
                TransparenciaMarcaAgua = emitente.TransparenciaMarcaAgua,
                IsProdutorRural = emitente.IsProdutorRural,
                IdEntidade = emitente.IdEntidade,
                Meta = emitente.Meta?.ProjectedAsDto() ?? new MetaDtoNull(),
                IsEcommerce = emitente.IsEcommerce,
                NaoPresencialOutros = emitente.NaoPresencialOutros
            };
        }
    }
}
