/*
 * Null-object custom type: all flags false, module None, empty description, id and display text,
 * minimum inclusion date and zero version, whatever is assigned.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    public class TipoPersonalizadoDtoNull : TipoPersonalizadoDto
    {
        public override string Descricao { get => string.Empty; }
        public override bool IsDataHora { get => false; }
        public override bool IsInteiro { get => false; }
        public override bool IsNumerico { get => false; }
        public override bool IsTexto { get => false; }
        public override bool IsBooleano { get => false; }
        public override ModuloTipoPersonalizado Modulo { get => ModuloTipoPersonalizado.None; }
        /// <summary>
        /// Returns a new TipoValorDtoNull on every read, so changes made to the returned object are
        /// lost on the next read.
        /// </summary>
        public override TipoValorDto TipoValor { get => new TipoValorDtoNull(); }
        public override bool Ativo { get => false; }
        public override DateTime DataInclusao { get => DateTime.MinValue; }
        public override string Id { get => string.Empty; }
        public override TimeSpan Versao { get => TimeSpan.Zero; }
        public override string ToText { get => string.Empty; }
    }
}
