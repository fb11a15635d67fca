/*
 * Holds a segmentation with a description and an active flag, which default to empty and true.
 * SegmentacaoDtoNull overrides only the inherited Id and DataInclusao getters, returning an empty
 * string and DateTime.MinValue. Its Descricao and Ativo keep the base defaults and stay settable.
 */
#region

using System;
using System.Runtime.Serialization;
using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.Cadastros.Segmentacoes
{
    [KnownType(typeof (SegmentacaoDtoNull))]
    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class SegmentacaoDto : EntityBaseDto
    {
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual bool Ativo { get; set; } = true;
    }

    [NullGuard(ValidationFlags.ArgumentsAndProperties)]
    public class SegmentacaoDtoNull : SegmentacaoDto
    {
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
