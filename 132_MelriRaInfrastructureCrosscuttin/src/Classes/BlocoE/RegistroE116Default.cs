/*
 * Builds the single text line for an E116 record. Layout formats each property in a fixed order,
 * appends the delimiter and trims the result, so the order of the statements is the order of the
 * fields in the output. The record is marked optional and has no child records.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using System;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE116Default : Registro, IRegistroE116
    {
        public int COD_OR { get; set; }

        public decimal VL_OR { get; set; }

        public DateTime DT_VCTO { get; set; }

        public string COD_REC { get; set; }

        public string NUM_PROC { get; set; }

        public OrigemDoProcesso? IND_PROC { get; set; }

        public string PROC { get; set; }

        public string TXT_COMPL { get; set; }

        public DateTime MES_REF { get; set; }

        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "E116";

        public override string Layout()
        {
            string linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            // The integer is formatted at width 3 with '0' as the fill character on the left.
            linha += Formatos.FormatarAlfanumericoSpedFiscal(COD_OR, 3, Direcao.Esquerda, '0');
            linha += Formatos.FormatarNumericoSpedFiscal(VL_OR, 0, 2, true);
            linha += Formatos.FormatarDataSpedFiscal(DT_VCTO);
            // A width of 0 is passed here, as for PROC and TXT_COMPL, while NUM_PROC is given 15.
            linha += Formatos.FormatarAlfanumericoSpedFiscal(COD_REC, 0, true, true);
            linha += Formatos.FormatarAlfanumericoSpedFiscal(NUM_PROC, 15, true, true);
            // When IND_PROC is null, an empty field is written so the following fields keep their
            // positions. Otherwise the enum's integer value is written at width 1.
            linha += IND_PROC.HasValue ? Formatos.FormatarAlfanumericoSpedFiscal((int)IND_PROC.Value, 1) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true);
            linha += Formatos.FormatarAlfanumericoSpedFiscal(PROC, 0, true, true);
            linha += Formatos.FormatarAlfanumericoSpedFiscal(TXT_COMPL, 0, true, true);
            // Only the month and year of MES_REF are written (FormatoData.MmAaaa). DT_VCTO uses
            // the default date format.
            linha += Formatos.FormatarDataSpedFiscal(MES_REF, FormatoData.MmAaaa);

            // The delimiter is appended after the last field. Trim then removes surrounding
            // whitespace from the whole line.
            linha += Formatos.Delimitador;

            return linha.Trim();
        }
    }
}
