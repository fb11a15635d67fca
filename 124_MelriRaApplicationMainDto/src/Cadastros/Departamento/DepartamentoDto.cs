/*
 * Department transfer object carrying only a description, which it also uses as its display text,
 * with DepartamentoDtoNull registered as a serializable subtype.
 */
using MelriRa.Application.Main.Dto;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Departamento
{
    [KnownType(typeof(DepartamentoDtoNull))]
    public class DepartamentoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;

        public override string ToText => $"{Descricao}";
    }
}
