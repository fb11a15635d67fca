/*
 * Defines the Posologia transfer object, whose Descricao starts empty, and a null variant whose
 * getters return fixed empty values. KnownType lets the serializer accept that subtype where a
 * PosologiaDto is declared.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Posologia
{
    [KnownType(typeof(PosologiaDtoNull))]
    public class PosologiaDto : EntityDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
    }

    public class PosologiaDtoNull : PosologiaDto
    {
        public override string Descricao => string.Empty;
        public override string Id => string.Empty;
        public override bool Ativo => false;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
    }
}
