/*
 * Describes a unit of measure by abbreviation, description and two kind flags, with a null
 * subclass registered for serialization.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.UnidadesMedida
{
    [KnownType(typeof(UnidadeMedidaDtoNull))]
    public class UnidadeMedidaDto : EntityBaseDto
    {
        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        public virtual string Sigla
        {
            get => sigla;
            set => sigla = value;
        }

        /// <summary>
        /// Formats as sigla, dash, description: Sigla "KG" and Descricao "Quilo" give "KG - Quilo";
        /// with both empty it gives " - ".
        /// </summary>
        public override string ToText => $"{Sigla} - {Descricao}";
        public virtual bool IsHora { get; set; }
        public virtual bool IsUnidade { get; set; }

        private string descricao = string.Empty;
        private string sigla = string.Empty;
    }
}
