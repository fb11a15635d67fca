/*
 * Holds UfEmissao, SerieGuia, NumeroGuia and TipoGuiaTransito, which default to a UFDtoNull,
 * empty, zero and Declaracao. A null-object subtype pins those defaults.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(GuiaTransitoDtoNull))]
    public class GuiaTransitoDto
    {
        public virtual UFDto UfEmissao { get; set; } = new UFDtoNull();
        public virtual String SerieGuia { get; set; } = string.Empty;
        public virtual int NumeroGuia { get; set; }
        public virtual TipoGuiaTransito TipoGuiaTransito { get; set; } = TipoGuiaTransito.Declaracao;
    }

    /// <summary>
    /// The getter-only overrides ignore values written through the inherited setters. UfEmissao
    /// builds a new UFDtoNull on each read.
    /// </summary>
    public class GuiaTransitoDtoNull : GuiaTransitoDto
    {
        public override TipoGuiaTransito TipoGuiaTransito => TipoGuiaTransito.Declaracao;
        public override UFDto UfEmissao => new UFDtoNull();
        public override string SerieGuia => string.Empty;
        public override int NumeroGuia => 0;
    }
}
