/*
 * Carries a point of sale's ECF and SAT device lists and its commercial application signature.
 * Every field starts as an empty list or string, so reads never yield null. PontoDeVendaDtoNull is
 * the empty null-object variant, registered as a KnownType so it can be serialized.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Usuarios;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    [KnownType(typeof (PontoDeVendaDtoNull))]
    public class PontoDeVendaDto
    {
        /// <summary>
        /// Typed as IEnumerable&lt;EcfDto&gt; but initialized with an empty List&lt;EcfDtoNull&gt;,
        /// which works through IEnumerable covariance.
        /// </summary>
        private IEnumerable<EcfDto> ecfs = new List<EcfDtoNull>();
        private IEnumerable<SatDto> sats = new List<SatDtoNull>();
        private string assinaturaAplicativoComercial = string.Empty;

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual IEnumerable<EcfDto> Ecfs
        {
            get { return ecfs; }
            set { ecfs = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual IEnumerable<SatDto> Sats
        {
            get { return sats; }
            set { sats = value; }
        }

        [NullGuard(ValidationFlags.NonPublic)]
        public virtual string AssinaturaAplicativoComercial
        {
            get { return assinaturaAplicativoComercial; }
            set { assinaturaAplicativoComercial = value; }
        }
    }

    public class PontoDeVendaDtoNull : PontoDeVendaDto
    {
        private string assinaturaAplicativoComercial = string.Empty;

        public override IEnumerable<EcfDto> Ecfs
        {
            // Returns a new empty list on every read. The setter inherited from the base still
            // stores into the base field, but that value is never seen through this getter.
            get { return new List<EcfDtoNull>(); }
        }

        public override IEnumerable<SatDto> Sats
        {
            get { return new List<SatDtoNull>(); }
        }

        public override string AssinaturaAplicativoComercial
        {
            get { return assinaturaAplicativoComercial; }
            set { assinaturaAplicativoComercial = value; }
        }
    }
}
