/*
 * A dated set of tank volumes with a flag, plus a null-object subtype whose members return fixed
 * defaults. KnownType lets data-contract serialization accept a VolumeDtoNull wherever a VolumeDto
 * is declared.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel
{
    [KnownType(typeof(VolumeDtoNull))]
    public class VolumeDto : EntityBaseDto
    {
        public virtual DateTime Data { get; set; }
        public virtual bool GerarProximasAutomaticamente { get; set; }
        /// <summary>
        /// Starts as an empty sequence and the setter rejects null, so Tanques can always be
        /// enumerated directly.
        /// </summary>
        IEnumerable<TanqueVolumeDto> tanques = Enumerable.Empty<TanqueVolumeDto>();
        public virtual IEnumerable<TanqueVolumeDto> Tanques { get => tanques ?? throw new System.InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.TanqueVolumeDto> MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.VolumeDto::Tanques()' is null."); set => tanques = value ?? throw new System.ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.TanqueVolumeDto> MelriRa.Application.Main.Dto.Auxiliares.LivrosMovimentacaoCombustivel.VolumeDto::Tanques()' to null."); }
    }

    /// <summary>
    /// Overrides only getters, so the inherited setters stay callable, but reads still return
    /// empty, DateTime.MinValue, false or no tanks.
    /// </summary>
    public class VolumeDtoNull : VolumeDto
    {
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override DateTime Data => DateTime.MinValue;
        public override bool GerarProximasAutomaticamente => false;
        public override IEnumerable<TanqueVolumeDto> Tanques => Enumerable.Empty<TanqueVolumeDto>();
    }
}
