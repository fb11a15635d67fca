/*
 * Holds one sale row for the GalsazaPro sync screen: identity, number, date, type text, total,
 * cancel flag, error message and sync flag. Strings reject null and start empty. Two derived
 * properties turn the flags into SIM/NÃO text. All properties are virtual so that
 * VendaSincronizacaoGalsazaProDtoNull, named by KnownType for data-contract serialization, can
 * override them.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro
{
    [KnownType(typeof(VendaSincronizacaoGalsazaProDtoNull))]
    public class VendaSincronizacaoGalsazaProDto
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
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDto::Id()' to null.");
                idField = value;
            }
        }

        public virtual Boolean Sincronizado { get; set; }

        public virtual Int64 Numero { get; set; }

        public virtual DateTime Data { get; set; } = DateTime.MinValue;

        private String tipoField = String.Empty;
        /// <summary>
        /// Unlike the other ...ToText properties, TipoToText is stored, not computed: whatever text
        /// the caller assigns is returned unchanged.
        /// </summary>
        public virtual String TipoToText
        {
            get
            {
                return tipoField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDto::TipoToText()' to null.");
                tipoField = value;
            }
        }

        /// <summary>
        /// Decimal keeps exact decimal fractions such as 10.10; the total defaults to 0.
        /// </summary>
        public virtual Decimal Total { get; set; }

        /// <summary>
        /// Cancelada is independent of Sincronizado, so a sale can be both cancelled and synced,
        /// and each flag has its own text property.
        /// </summary>
        public virtual Boolean Cancelada { get; set; }

        private String mensagemErroField = String.Empty;
        /// <summary>
        /// MensagemErro starts empty; assigning an empty string, not null, is the way to clear it.
        /// </summary>
        public virtual String MensagemErro
        {
            get
            {
                return mensagemErroField;
            }
            set
            {
                if (value == null) throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDto::MensagemErro()' to null.");
                mensagemErroField = value;
            }
        }

        public virtual String SincronizadoToText
        {
            get { return this.Sincronizado ? "SIM" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDto::SincronizadoToText()' is null.") : "NÃO" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDto::SincronizadoToText()' is null."); }
        }

        public virtual String CanceladaToText
        {
            // Computed from Cancelada on each read: true gives "SIM" and false gives "NÃO".
            get { return this.Cancelada ? "SIM" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDto::CanceladaToText()' is null.") : "NÃO" ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDto::CanceladaToText()' is null."); }
        }
    }
}
