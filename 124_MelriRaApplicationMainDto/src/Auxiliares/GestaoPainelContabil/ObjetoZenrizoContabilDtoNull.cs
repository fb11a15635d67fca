/*
 * Gives a null-object form of ObjetoZenrizoContabilDto whose getters return fixed neutral values:
 * false, empty strings, zero, Desconhecido and the current time. Only getters are overridden, so
 * assigning a property still runs the base setter and stores the value (null still throws), but
 * reads here ignore it.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil
{
    public class ObjetoZenrizoContabilDtoNull : ObjetoZenrizoContabilDto
    {
        public override Boolean Sincronizado
        {
            get { return false; }
        }

        public override String Referencia
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDtoNull::Referencia()' is null."); }
        }

        public override Int64 Numero
        {
            get { return 0; }
        }

        public override DateTime Data
        {
            // Returns DateTime.Now on each read, so the value moves with the clock and two reads
            // can differ; it is not the MinValue default of the base class.
            get { return DateTime.Now; }
        }

        public override String Modelo
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDtoNull::Modelo()' is null."); }
        }

        public override String ChaveAcesso
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDtoNull::ChaveAcesso()' is null."); }
        }

        public override StatusObjetoZenrizoContabil StatusObjetoZenrizoContabil
        {
            get { return StatusObjetoZenrizoContabil.Desconhecido; }
        }

        /// <summary>
        /// Empty rather than "NÃO", so a null row shows blank sync text.
        /// </summary>
        public override String SincronizadoToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDtoNull::SincronizadoToText()' is null."); }
        }

        /// <summary>
        /// Blank, though the base RetornarModelo on the empty Modelo would give "NFS-e";
        /// StatusObjetoZenrizoContabilToText is not overridden and still goes through HelperEnum
        /// for Desconhecido.
        /// </summary>
        public override String ModeloToText
        {
            get { return String.Empty ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil.ObjetoZenrizoContabilDtoNull::ModeloToText()' is null."); }
        }
    }
}
