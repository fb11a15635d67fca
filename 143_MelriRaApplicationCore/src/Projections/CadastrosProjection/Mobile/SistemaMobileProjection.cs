/*
 * Maps a Sistema to its mobile DTO with Codigo and Descricao. A null argument throws an exception
 * rather than returning an empty DTO.
 */
using System;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class SistemaMobileProjection
    {
        public static SistemaMobileDto ProjectedAsMobileDto(this Sistema sistema)
        {
            if (sistema.IsNull()) throw new Exception("Tipo de sistema inválido!");

            return new SistemaMobileDto
            {
                Codigo = sistema.Codigo,
                Descricao = sistema.Descricao
            };
        }
    }
}
