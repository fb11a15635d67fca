/*
 * Custom type definition: a description, owning module, value kind and flags for date-time, text,
 * numeric, integer and boolean values.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    [KnownType(typeof(TipoPersonalizadoDtoNull))]
    public class TipoPersonalizadoDto : EntityDto
    {
        public virtual bool IsDataHora { get; set; }
        public virtual bool IsTexto { get; set; }
        public virtual bool IsNumerico { get; set; }
        public virtual bool IsInteiro { get; set; }
        public virtual bool IsBooleano { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual ModuloTipoPersonalizado Modulo { get; set; }

        /// <summary>
        /// Starts as a TipoValorDtoNull instead of null, so reading TipoValor.Codigo on a new
        /// instance gives 0.
        /// </summary>
        public virtual TipoValorDto TipoValor { get; set; } = new TipoValorDtoNull();

        public override string ToText
        {
            get
            {
                return Descricao;
            }
        }
    }
}
