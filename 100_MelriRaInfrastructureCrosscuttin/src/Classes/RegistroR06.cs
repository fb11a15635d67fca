/*
 * Holds one R06 record: fiscal-document counters, a denomination code and the final date and time
 * of issue. It is created empty by Criar and filled through its settable properties, then rendered
 * by Layout as a fixed-position line that starts with "R06". DataHoraFinalDeEmissao supplies both
 * the date, written year-month-day, and the time, written hours-minutes-seconds, at the end of the
 * line.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroR06 : Registro, IRegistroR06
    {
        public override string REG => "R06";
        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia => ArquivoTipo.TipoDeOcorrencia.Opcional;
        public string NumeroDeFabricacao { get; set; }
        public string MfAdicional { get; set; }
        public string ModeloDoEcf { get; set; }
        public string NumeroDoUsuario { get;  set; }
        public int COO { get;  set; }
        public int GNF { get;  set; }
        public int GRG { get;  set; }
        public int CDC { get;  set; }
        public DenominacaoRegistroR06 Denominacao { get;  set; }
        public DateTime DataHoraFinalDeEmissao { get;  set; }
        public string Marca { get;  set; }

        /// <summary>
        /// Joins the fields in a fixed order with no separators, so each field's position depends
        /// on the lengths of the fields before it. The denomination is written as the two-character
        /// text from RetornarDescricao. ModeloDoEcf goes through Formatos.Evidenciar with
        /// ChaveValida.
        /// </summary>
        public override string Layout()
        {
            return
                Formatos.FormatarAlfanumericoPafEcf(REG, 3, false) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDeFabricacao, 20, false) +
                Formatos.FormatarAlfanumericoPafEcf(MfAdicional, 1, false) +
                Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(ModeloDoEcf, 20, false), ChaveValida)+
                Formatos.FormatarNumericoPafEcf(NumeroDoUsuario, 2) +
                Formatos.FormatarNumericoPafEcf(COO, 9) +
                Formatos.FormatarNumericoPafEcf(GNF, 6) +
                Formatos.FormatarNumericoPafEcf(GRG, 6) +
                Formatos.FormatarNumericoPafEcf(CDC, 4) +
                Formatos.FormatarAlfanumericoPafEcf(Denominacao.RetornarDescricao(), 2, false) +
                HelperDate.FormatarData(DataHoraFinalDeEmissao, FormatoData.AaaaMmDd) +
                HelperTime.FormatarHora(DataHoraFinalDeEmissao, FormatoHora.HHmmss);
        }

        /// <summary>
        /// Returns an instance with every property at its default value, so the caller must set the
        /// properties before calling Layout.
        /// </summary>
        public static RegistroR06 Criar()
        {
            return new RegistroR06();
        }


        /// <summary>
        /// Returns null because no NFC-e version of this record is built.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
