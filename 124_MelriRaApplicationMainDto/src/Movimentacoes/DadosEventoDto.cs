/*
 * Holds an event's id, description, start date and end date; the KnownType attribute lets the
 * serializer accept DadosEventoDtoNull where this type is declared.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    [KnownType(typeof(DadosEventoDtoNull))]
    public class DadosEventoDto
    {
        public virtual string IdEvento { get; set; } = string.Empty;
        public virtual DateTime DataInicial { get; set; } = DateTime.MinValue;
        public virtual DateTime DataFinal { get; set; } = DateTime.MinValue;
        public virtual string DescricaoEvento { get; set; } = string.Empty;
    }
}
