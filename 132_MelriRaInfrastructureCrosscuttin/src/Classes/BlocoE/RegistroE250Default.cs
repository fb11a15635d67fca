/*
 * Builds an E250 line with the same field sequence as E116 but with different types. The code and
 * process number are nullable integers, and the text fields are given a width of 255 instead of 0.
 * Each null optional value is written as an empty field so the positions of the later fields stay
 * fixed.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using System;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE250Default : Registro, IRegistroE250
    {
        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "E250";

        public int CodOr { get; set; }

        public decimal VlOr { get; set; }

        public DateTime DtVcto { get; set; }

        /// <summary>
        /// Nullable, unlike COD_REC in E116, which is a string.
        /// </summary>
        public int? CodRec { get; set; }

        public int? NumProc { get; set; }

        public OrigemDoProcesso? IndProc { get; set; }

        public string Proc { get; set; }

        public string TxtCompl { get; set; }

        public DateTime MesRef { get; set; }

        public override string Layout()
        {
            string linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            // The integer is formatted at width 3 with '0' as the fill character on the left.
            linha += Formatos.FormatarAlfanumericoSpedFiscal(CodOr, 3, Direcao.Esquerda, '0');
            linha += Formatos.FormatarNumericoSpedFiscal(VlOr, 0, 2, true);
            linha += Formatos.FormatarDataSpedFiscal(DtVcto);
            // With a value, the integer is formatted at width 255. When null, an empty string at
            // width 1 is written instead, keeping the field slot.
            linha += CodRec.HasValue ? Formatos.FormatarAlfanumericoSpedFiscal(CodRec, 255) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true);
            // The same null handling as CodRec, but with width 15 when a value is present.
            linha += NumProc.HasValue ? Formatos.FormatarAlfanumericoSpedFiscal(NumProc, 15) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true);
            linha += IndProc.HasValue ? Formatos.FormatarAlfanumericoSpedFiscal((int)IndProc.Value, 1) : Formatos.FormatarAlfanumericoSpedFiscal(string.Empty, 1, true, true);
            linha += Formatos.FormatarAlfanumericoSpedFiscal(Proc, 255, true, true);
            linha += Formatos.FormatarAlfanumericoSpedFiscal(TxtCompl, 255, true, true);
            // Only the month and year are written for MesRef.
            linha += Formatos.FormatarDataSpedFiscal(MesRef, FormatoData.MmAaaa);

            linha += Formatos.Delimitador;

            return linha.Trim();
        }
    }
}
