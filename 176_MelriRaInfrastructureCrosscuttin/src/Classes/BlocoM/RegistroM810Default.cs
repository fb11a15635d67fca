/*
 * Models an M810 detail line with NAT_REC, VL_REC, COD_CTA and DESC_COMPL. It has no children and
 * keeps the base Contador, so it adds only that base count to its M800 parent. Layout writes REG
 * "M810" and these fields, appends Formatos.Delimitador and trims the result.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoM;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoM
{
    public class RegistroM810Default : Registro, IRegistroM810, IRegistro
    {
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "M810"; }
        }

        public string NAT_REC { get; set; }
        public decimal VL_REC { get; set; }
        public string COD_CTA { get; set; }
        public string DESC_COMPL { get; set; }

        public override string Layout()
        {
            // NAT_REC is formatted with width 3, direction Esquerda, fill character '0' and a
            // final true. COD_CTA and DESC_COMPL are given widths 60 and 255.
            return (
              ""
              + REG.FormatarAlfanumericoEfdContribuicoes(4, true)
              + NAT_REC.FormatarAlfanumericoEfdContribuicoes(3, Direcao.Esquerda, '0', true)
              + VL_REC.FormatarNumericoEfdContribuicoes(0, 2, true)
              + COD_CTA.FormatarAlfanumericoEfdContribuicoes(60, true)
              + DESC_COMPL.FormatarAlfanumericoEfdContribuicoes(255, true)
              + Formatos.Delimitador).Trim();
        }
    }
}
