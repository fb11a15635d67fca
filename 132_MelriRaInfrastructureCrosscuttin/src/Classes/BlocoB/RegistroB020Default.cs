/*
 * Represents one B020 document record: party, document and ISS value fields written in a fixed
 * order, plus a list of B025 breakdown records beneath it. Callers create a B025 with
 * CriarRegistroB025, fill it and pass it to AdicionarRegistroB025; only then does it count toward
 * Contador, which B001 sums into the block total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoB;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoB
{
    public class RegistroB020Default : NetFramework.File.Registro, IRegistroB020
    {
        public override string REG => "B020";

        /// <summary>
        /// Marked optional, unlike B001, which leaves Ocorrencia to the base class.
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Opcional;

        public TipoDeOperacao IND_OPER { get; set; }
        public EmitenteDoDocumentoFiscal IND_EMIT { get; set; }
        public string COD_PART { get; set; }
        public string COD_MOD { get; set; }
        public SituacaoDoDocumentoFiscal COD_SIT { get; set; }
        public string SER { get; set; }
        public long NUM_DOC { get; set; }
        public string CHV_NFE { get; set; }
        public DateTime? DT_DOC { get; set; }
        public int? COD_MUN_SERV { get; set; }
        public decimal? VL_CONT { get; set; }
        public decimal? VL_MAT_TERC { get; set; }
        public decimal? VL_SUB { get; set; }
        public decimal? VL_ISNT_ISS { get; set; }
        public decimal? VL_DED_BC { get; set; }
        public decimal? VL_BC_ISS { get; set; }
        public decimal? VL_BC_ISS_RT { get; set; }
        public decimal? VL_ISS_RT { get; set; }
        public decimal? VL_ISS { get; set; }
        public string COD_INF_OBS { get; set; }
        public List<IRegistroB025> RegistroB025 { get; set; }


        public RegistroB020Default()
        {
            // Starts empty so AdicionarRegistroB025 can be called right away.
            RegistroB025 = new List<IRegistroB025>();
        }

        public IRegistroB025 CriarRegistroB025()
        {
            return new RegistroB025Default();
        }

        public void AdicionarRegistroB025(IRegistroB025 registroB025)
        {
            RegistroB025.Add(registroB025);
        }

        /// <summary>
        /// Field order in the output follows the order of these lines, so a new field must be
        /// inserted at its exact position.
        /// </summary>
        public override string Layout()
        {
            var line = "";
            line += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4);
            line += Formatos.FormatarAlfanumericoSpedFiscal((int) IND_OPER, 1);
            line += Formatos.FormatarAlfanumericoSpedFiscal((int) IND_EMIT, 1);
            line += Formatos.FormatarAlfanumericoSpedFiscal(COD_PART, 60);
            line += Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD, 2);
            // The situation enum is written as its number padded on the left with zeros to two
            // characters, so a value of 2 gives 02.
            line += Formatos.FormatarAlfanumericoSpedFiscal((int) COD_SIT, 2, Direcao.Esquerda, '0');
            line += Formatos.FormatarAlfanumericoSpedFiscal(SER, 3);
            line += Formatos.FormatarAlfanumericoSpedFiscal(NUM_DOC, 9);
            line += Formatos.FormatarAlfanumericoSpedFiscal(CHV_NFE, 44);
            line += Formatos.FormatarDataSpedFiscal(DT_DOC);
            line += Formatos.FormatarNumericoSpedFiscal(COD_MUN_SERV, 7);
            // Each value field from here on uses the same formatter arguments; a new value field
            // should use them too so it matches.
            line += Formatos.FormatarNumericoSpedFiscal(VL_CONT, 0, 2, true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_MAT_TERC, 0, 2, true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_SUB, 0, 2, true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISNT_ISS, 0, 2, true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_DED_BC, 0, 2, true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_BC_ISS, 0, 2, true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_BC_ISS_RT, 0, 2, true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISS_RT, 0, 2, true);
            line += Formatos.FormatarNumericoSpedFiscal(VL_ISS, 0, 2, true);
            // The delimiter is appended once, after the last field only.
            line += Formatos.FormatarAlfanumericoSpedFiscal(COD_INF_OBS, 6) + Formatos.Delimitador;

            return line.Trim();
        }

        /// <summary>
        /// Own count plus every B025 child's count; a null list adds 0.
        /// </summary>
        public override int Contador => base.Contador + (RegistroB025?.Sum(r => r.Contador) ?? 0);
    }
}
