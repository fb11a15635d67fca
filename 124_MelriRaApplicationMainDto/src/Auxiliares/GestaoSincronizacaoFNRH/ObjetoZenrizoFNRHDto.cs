/*
 * Carries one FNRH synchronization record between layers. It holds two identifiers (Id and
 * IdFNRH), a reference, a number, a period with start and end dates, the remote status text, an
 * error message and a sync flag. The class only stores values; SincronizadoToText is its one
 * derived property. All properties are virtual so the subtype named in KnownType can override
 * them.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH
{
    /// <summary>
    /// KnownType names ObjetoZenrizoFNRHDtoNull so DataContractSerializer can carry it in place of
    /// this type. Every string starts empty, and the setters reject null.
    /// </summary>
    [KnownType(typeof(ObjetoZenrizoFNRHDtoNull))]
    public class ObjetoZenrizoFNRHDto
    {
        /// <summary>
        /// Id and IdFNRH are separate strings; nothing here links or checks one against the other.
        /// </summary>
        private String idField = String.Empty;
        public virtual String Id
        {
            get
            {
                return idField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH.ObjetoZenrizoFNRHDto::Id()' to null.");
                idField = value;
            }
        }

        /// <summary>
        /// Defaults to false, so a newly built record reads as "NÃO" until it is set.
        /// </summary>
        public virtual Boolean Sincronizado { get; set; }

        private String referenciaField = String.Empty;
        public virtual String Referencia
        {
            get
            {
                return referenciaField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH.ObjetoZenrizoFNRHDto::Referencia()' to null.");
                referenciaField = value;
            }
        }

        /// <summary>
        /// Both period bounds default to DateTime.MinValue and are independent. Nothing here checks
        /// that PeriodoFim is not before PeriodoInicio, so callers must keep that order.
        /// </summary>
        public virtual DateTime PeriodoInicio { get; set; } = DateTime.MinValue;

        public virtual DateTime PeriodoFim { get; set; } = DateTime.MinValue;

        public virtual Int64 Numero { get; set; }

        private String idFNRHField = String.Empty;
        public virtual String IdFNRH
        {
            get
            {
                return idFNRHField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH.ObjetoZenrizoFNRHDto::IdFNRH()' to null.");
                idFNRHField = value;
            }
        }

        private String statusFNRHField = String.Empty;
        /// <summary>
        /// StatusFNRH is free text, not an enum, so no description lookup applies; it is stored
        /// exactly as assigned.
        /// </summary>
        public virtual String StatusFNRH
        {
            get
            {
                return statusFNRHField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH.ObjetoZenrizoFNRHDto::StatusFNRH()' to null.");
                statusFNRHField = value;
            }
        }

        private String erroField = String.Empty;
        /// <summary>
        /// Erro starts empty and, like the other strings, can be cleared only with an empty string,
        /// never null.
        /// </summary>
        public virtual String Erro
        {
            get
            {
                return erroField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH.ObjetoZenrizoFNRHDto::Erro()' to null.");
                erroField = value;
            }
        }

        public virtual String SincronizadoToText
        {
            // Derived on each read from Sincronizado: true gives "SIM" and false gives "NÃO".
            get { return this.Sincronizado ? "SIM" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH.ObjetoZenrizoFNRHDto::SincronizadoToText()' is null.") : "NÃO" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoFNRH.ObjetoZenrizoFNRHDto::SincronizadoToText()' is null."); }
        }
    }
}
