/*
 * Null object for a unit of measure; ToText is not overridden, so it formats the empty Sigla and
 * Descricao as " - " rather than an empty string.
 */
using System;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida
{
    public class UnidadeMedidaDtoNull : UnidadeMedidaDto
    {
        public override string Descricao => string.Empty;
        public override string Sigla => string.Empty;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override bool IsHora => false;
        public override bool IsUnidade => false;
    }
}
