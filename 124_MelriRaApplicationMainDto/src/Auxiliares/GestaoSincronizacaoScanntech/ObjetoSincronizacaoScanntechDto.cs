/*
 * Describes one Scanntech sync entry for display: id, date, PDV number, reference, cancel flag,
 * total, number, error text and sync flag. Four read-only properties derive screen text from the
 * stored values on each read. The two flags become SIM/NÃO, the entry type depends on whether
 * Referencia is empty, and Numero becomes a digit string or a dash. KnownType lets
 * ObjetoSincronizacaoScanntechDtoNull be serialized as this type.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech
{
    [KnownType(typeof(ObjetoSincronizacaoScanntechDtoNull))]
    public class ObjetoSincronizacaoScanntechDto
    {
        private String idField = String.Empty;
        public virtual String Id
        {
            get
            {
                return idField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::Id()' to null.");
                idField = value;
            }
        }

        public virtual Boolean Sincronizado { get; set; }

        public virtual DateTime Data { get; set; } = DateTime.MinValue;

        /// <summary>
        /// NumeroPdv is Int32 while Numero is Int64; both default to 0.
        /// </summary>
        public virtual Int32 NumeroPdv { get; set; }

        /// <summary>
        /// Referencia also serves as the type marker read by TipoToText: leaving it empty makes the
        /// entry a daily closing, and any text makes it a movement.
        /// </summary>
        private String referenciaField = String.Empty;
        public virtual String Referencia
        {
            get
            {
                return referenciaField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::Referencia()' to null.");
                referenciaField = value;
            }
        }

        /// <summary>
        /// Cancelada and Sincronizado each feed their own SIM/NÃO property through the same
        /// true/false mapping.
        /// </summary>
        public virtual Boolean Cancelada { get; set; }

        public virtual Decimal Total { get; set; }

        public virtual Int64 Numero { get; set; }

        private String mensagemErroField = String.Empty;
        public virtual String MensagemErro
        {
            get
            {
                return mensagemErroField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::MensagemErro()' to null.");
                mensagemErroField = value;
            }
        }

        public virtual String SincronizadoToText
        {
            get { return this.Sincronizado ? "SIM" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::SincronizadoToText()' is null.") : "NÃO" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::SincronizadoToText()' is null."); }
        }

        public virtual String CanceladaToText
        {
            get { return this.Cancelada ? "SIM" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::CanceladaToText()' is null.") : "NÃO" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::CanceladaToText()' is null."); }
        }

        public virtual String TipoToText
        {
            // The setter forbids null, so only an empty Referencia yields "Fechamento diário". A
            // whitespace-only value such as " " counts as filled and yields "Movimentação".
            get { return String.IsNullOrEmpty(this.Referencia) ? "Fechamento diário" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::TipoToText()' is null.") : "Movimentação" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::TipoToText()' is null."); }
        }

        public virtual String NumeroToText
        {
            // Non-positive numbers show as a dash: 0 or -5 gives "-", while 1234 gives "1234",
            // with no thousands separators.
            get { return this.Numero <= 0 ? "-" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::NumeroToText()' is null.") : $"{this.Numero}" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDto::NumeroToText()' is null."); }
        }
    }
}
