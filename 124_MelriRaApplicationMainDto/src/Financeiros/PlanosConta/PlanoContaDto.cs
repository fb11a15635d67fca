/*
 * PlanoContaDto describes an entry identified by CodigoUnico and linked to a parent entry through
 * CodigoUnicoAntecessor, with contabil codes, a type, a last-level flag and an alert flag. Two
 * flags are derived from stored values rather than set, and ToText builds a display label.
 * PlanoContaDtoNull overrides the stored and derived getters to return constants. The KnownType
 * attribute lets a data contract serializer accept that subclass where PlanoContaDto is declared.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.PlanosConta
{
    [KnownType(typeof(PlanoContaDtoNull))]
    public class PlanoContaDto : EntityDto
    {
        public virtual string Descricao { get => descricao; set => descricao = value; }
        public virtual string CodigoContabil { get => codigoContabil; set => codigoContabil = value; }
        public virtual string CodigoUnicoAntecessor { get => codigoUnicoAntecessor; set => codigoUnicoAntecessor = value; }
        public virtual string CodigoUnico { get => codigoUnico; set => codigoUnico = value; }        
        public virtual TipoPlanoConta Tipo { get; set; }
        /// <summary>
        /// Derived, not stored: an entry with a null or empty predecessor code is top level, and
        /// any non-empty predecessor code gives false.
        /// </summary>
        public virtual bool IsPrincipal { get => string.IsNullOrEmpty(CodigoUnicoAntecessor); }
        public virtual bool IsUltimoNivel { get; set; }
        /// <summary>
        /// Reads true unless a caller sets it false, and the null subclass also reports true.
        /// </summary>
        public virtual bool VisivelDre { get; set; } = true;
        public virtual string CodigoHistoricoContabil { get => codigoHistoricoContabil; set => codigoHistoricoContabil = value; }
        public virtual string DescricaoHistoricoContabil { get => descricaoHistoricoContabil; set => descricaoHistoricoContabil = value; }
        public virtual bool AlertarNaoPermitidoParcelaManual { get; set; }
        /// <summary>
        /// True only for a last-level entry whose alert flag is off; for example IsUltimoNivel true
        /// with AlertarNaoPermitidoParcelaManual true gives false. The null subclass does not
        /// override this property, so it evaluates to false there.
        /// </summary>
        public virtual bool IsUltimoNivelAlertarPermitidoManual { get => !AlertarNaoPermitidoParcelaManual && IsUltimoNivel; }
        /// <summary>
        /// Joins code and description with " - "; for example CodigoUnico "1.01" and Descricao
        /// "Caixa" give "1.01 - Caixa".
        /// </summary>
        public override string ToText { get => string.Format("{0} - {1}", this.CodigoUnico, this.Descricao); }

        string codigoContabil = string.Empty;
        string codigoUnicoAntecessor = string.Empty;
        string codigoUnico = string.Empty;
        string codigoHistoricoContabil = string.Empty;
        string descricaoHistoricoContabil = string.Empty;
        string descricao = string.Empty;
    }

    /// <summary>
    /// Every overridden getter returns a constant, so assigned values are stored by the base
    /// setters but never read back.
    /// </summary>
    public class PlanoContaDtoNull : PlanoContaDto
    {
        public override string Id { get { return string.Empty; } }
        public override bool Ativo { get { return default; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
        public override string Descricao { get { return string.Empty; } }
        public override string CodigoContabil { get { return string.Empty; } }
        public override string CodigoUnicoAntecessor { get { return string.Empty; } }
        public override string CodigoUnico { get { return string.Empty; } }
        public override TipoPlanoConta Tipo { get { return default; } }
        public override bool VisivelDre { get { return true; } }
        /// <summary>
        /// Pinned to false, whereas the base rule would give true for the empty
        /// CodigoUnicoAntecessor this class reports.
        /// </summary>
        public override bool IsPrincipal { get { return default; } }
        public override bool IsUltimoNivel { get { return default; } }
        public override bool AlertarNaoPermitidoParcelaManual { get { return default; } }
        public override string CodigoHistoricoContabil { get { return string.Empty; } }
        public override string DescricaoHistoricoContabil { get { return string.Empty; } }       
    }
}
