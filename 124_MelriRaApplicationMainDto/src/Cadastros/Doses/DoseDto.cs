/*
 * Dose record transfer object that adds a description to the base entity fields and registers its
 * null-object subclass for serialization.
 */
using MelriRa.Application.Main.Dto;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Doses
{
    [KnownType(typeof(DoseDtoNull))]
    public class DoseDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }
}
