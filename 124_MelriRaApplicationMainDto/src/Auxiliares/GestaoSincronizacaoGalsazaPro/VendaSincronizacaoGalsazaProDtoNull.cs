/*
 * Null-object form of VendaSincronizacaoGalsazaProDto whose getters return false, zero, empty text
 * and the current time. Only getters are overridden, so setters still store values in the base
 * fields, and these getters ignore them.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro
{
    /// <summary>
    /// Id is not overridden, so it reads the base field: empty unless a caller assigns it, in which
    /// case the assigned value shows.
    /// </summary>
    public class VendaSincronizacaoGalsazaProDtoNull : VendaSincronizacaoGalsazaProDto
    {
        public override Boolean Sincronizado
        {
            get { return false; }
        }

        public override Int64 Numero
        {
            get { return 0; }
        }

        public override DateTime Data
        {
            // DateTime.Now is read anew each time, so this value changes between reads.
            get { return DateTime.Now; }
        }

        public override String TipoToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDtoNull::TipoToText()' is null."); }
        }

        public override Decimal Total
        {
            get { return 0m; }
        }

        public override Boolean Cancelada
        {
            get { return false; }
        }

        public override String MensagemErro
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDtoNull::MensagemErro()' is null."); }
        }

        /// <summary>
        /// Blank instead of "NÃO", so a null row shows no flag text; CanceladaToText below does the
        /// same.
        /// </summary>
        public override String SincronizadoToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDtoNull::SincronizadoToText()' is null."); }
        }

        public override String CanceladaToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoGalsazaPro.VendaSincronizacaoGalsazaProDtoNull::CanceladaToText()' is null."); }
        }
    }
}
