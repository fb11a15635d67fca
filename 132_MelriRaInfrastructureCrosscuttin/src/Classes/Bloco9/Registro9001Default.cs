/*
 * Writes the opening line of block 9. The movement indicator is fixed rather than derived from
 * children or counts.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attributes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco9;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco9
{
    public class Registro9001Default : Registro, IRegistro9001
    {
        /// <summary>
        /// Get-only and fixed at BlocoComDadosInformados, unlike Registro1001's IND_MOV, which is
        /// computed from Contador. A subclass must override it to report a different value.
        /// </summary>
        public virtual IndicadorDeMovimento IND_MOV { get; } = IndicadorDeMovimento.BlocoComDadosInformados;

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override String REG { get; } = "9001";

        /// <summary>
        /// The enum is written as its underlying integer with the invariant culture in a
        /// one-character field. The line is then delimited and trimmed like the other records.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty +
                    Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true) +
                    Formatos.FormatarAlfanumericoSpedFiscal(((int)IND_MOV).ToString(System.Globalization.CultureInfo.InvariantCulture), 1, true) +
                    Formatos.Delimitador).Trim();
        }
    }
}
