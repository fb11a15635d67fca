/*
 * Cost center data in a hierarchy, where each center holds its own unique code, its predecessor's
 * code, an accounting code and a description. Derived flags and the ToText label are computed from
 * these values on every read.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.CentrosCusto
{
    /// <summary>
    /// KnownType lets a DataContract serializer accept a CentroCustoDtoNull wherever a
    /// CentroCustoDto is declared.
    /// </summary>
    [KnownType(typeof(CentroCustoDtoNull))]
    public class CentroCustoDto : EntityDto
    {
        string descricao = string.Empty;
        string codigoUnicoAntecessor = string.Empty;
        string codigoUnico = string.Empty;
        string codigoContabil = string.Empty;

        #region Propriedades

        public virtual string Descricao { get => descricao; set => descricao = value; }

        public virtual string CodigoUnicoAntecessor { get => codigoUnicoAntecessor; set => codigoUnicoAntecessor = value; }

        public virtual string CodigoUnico { get => codigoUnico; set => codigoUnico = value; }

        public virtual string CodigoContabil { get => codigoContabil; set => codigoContabil = value; }

        public virtual bool AlertarNaoPermitidoParcelaManual { get; set; }

        /// <summary>
        /// A center whose predecessor code is null or empty counts as top-level. The property is
        /// not virtual, so CentroCustoDtoNull also reports true.
        /// </summary>
        public bool IsPrincipal => string.IsNullOrEmpty(CodigoUnicoAntecessor);

        public virtual bool IsUltimoNivel { get; set; }

        public virtual bool IsUltimoNivelAlertarPermitidoManual => !AlertarNaoPermitidoParcelaManual && IsUltimoNivel;

        public override string ToText => string.Format("{0} - {1}", CodigoUnico, Descricao);

        #endregion
    }
}
