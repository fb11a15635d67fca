/*
 * Null-object form of ObjetoSincronizacaoScanntechDto. Every property, Id included, is overridden
 * with a getter that returns a fixed neutral value, and all four derived text properties return
 * empty text. Only getters are overridden, so assignments still reach the base setters and fields
 * (null still throws), yet reads never show them.
 */
using System;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech
{
    public class ObjetoSincronizacaoScanntechDtoNull : ObjetoSincronizacaoScanntechDto
    {
        public override String Id
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDtoNull::Id()' is null."); }
        }

        public override Boolean Sincronizado
        {
            get { return false; }
        }

        public override DateTime Data
        {
            // Returns the current clock time on each read, not DateTime.MinValue, so any
            // comparison by Data treats this object as happening now.
            get { return DateTime.Now; }
        }

        public override Int32 NumeroPdv
        {
            get { return 0; }
        }

        public override String Referencia
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDtoNull::Referencia()' is null."); }
        }

        public override Boolean Cancelada
        {
            get { return false; }
        }

        public override Decimal Total
        {
            get { return 0m; }
        }

        public override Int64 Numero
        {
            get { return 0; }
        }

        public override String MensagemErro
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDtoNull::MensagemErro()' is null."); }
        }

        public override String SincronizadoToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDtoNull::SincronizadoToText()' is null."); }
        }

        public override String CanceladaToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDtoNull::CanceladaToText()' is null."); }
        }

        /// <summary>
        /// Empty, whereas the base logic with an empty Referencia would give "Fechamento diário".
        /// </summary>
        public override String TipoToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDtoNull::TipoToText()' is null."); }
        }

        /// <summary>
        /// Empty rather than the "-" the base returns for Numero 0, so null rows show no number at
        /// all.
        /// </summary>
        public override String NumeroToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoSincronizacaoScanntech.ObjetoSincronizacaoScanntechDtoNull::NumeroToText()' is null."); }
        }
    }
}
