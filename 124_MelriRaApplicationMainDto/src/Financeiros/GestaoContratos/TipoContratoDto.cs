/*
 * Names a contract type by its description, which also serves as its ToText; the Null subclass
 * answers empty values for description, Id and inclusion date.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.GestaoContratos
{   
    [KnownType(typeof(TipoContratoDtoNull))]
    public class TipoContratoDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;

        /// <summary>
        /// Overrides the EntityDto text so a contract type displays as its Descricao.
        /// </summary>
        public override string ToText => Descricao;
    }

    public class TipoContratoDtoNull : TipoContratoDto
    {
        public override string Descricao => string.Empty;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
