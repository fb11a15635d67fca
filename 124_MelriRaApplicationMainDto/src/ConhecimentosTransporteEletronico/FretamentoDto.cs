#region Diretivas

using MelriRa.Infrastructure.Crosscutting.Enum;

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    using System;
    using System.Runtime.Serialization;

    [KnownType(typeof (FretamentoDtoNull))]
    public class FretamentoDto
    {
        #region Propriedades

        public virtual TipoFretamentoCte TipoFretamento { get; set; } = TipoFretamentoCte.NaoEspecificado;

        public virtual DateTime DataHoraViagem { get; set; } = DateTime.Now;

        #endregion
    }

    public class FretamentoDtoNull : FretamentoDto
    {
        #region Propriedades

        public override TipoFretamentoCte TipoFretamento => TipoFretamentoCte.NaoEspecificado;

        /// <summary>
        /// Reads DateTime.Now on every access, so two reads can differ. The inherited setter still
        /// stores a value, but that value is never returned here.
        /// </summary>
        public override DateTime DataHoraViagem => DateTime.Now;

        #endregion
    }
}
