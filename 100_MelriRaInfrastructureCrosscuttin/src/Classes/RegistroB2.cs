/*
 * Holds one B2 record and writes it as a single fixed-layout line. The constructor fills eleven
 * public properties. REG and Ocorrencia tell the inherited Registro the record code and that the
 * record is optional. Layout joins the properties in a fixed order, passing each one to the
 * Formatos, HelperDate or HelperTime helpers along with its width. Every property has a public
 * setter, so Layout writes whatever values they hold when it is called, not just the constructor
 * values.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroB2 : Registro, IRegistroB2
    {
        /// <summary>
        /// Arguments are stored exactly as given, with no validation. CNPJ and CPF are kept as
        /// strings, so any leading zeros survive until Layout formats them.
        /// </summary>
        public RegistroB2(
            string cnpj, 
            int numeroDaBomba, 
            int numeroDoBico, 
            DateTime dataHoraDaSubstituicao, 
            string motivoDaSubstituicao, 
            string cnpjDaEmpresaQueEfetuouASubstituicao, 
            string cpfDoTecnicoQueEfetuouASubstituicao, 
            string numeroDosLacresRemovidos, 
            string numeroDosLacresAplicados, 
            decimal valorEncerranteAntesSubstituicao, 
            decimal valorEncerranteAposSubstituicao)
        {
            CNPJ = cnpj;
            NumeroDaBomba = numeroDaBomba;
            NumeroDoBico = numeroDoBico;
            DataHoraDaSubstituicao = dataHoraDaSubstituicao;
            MotivoDaSubstituicao = motivoDaSubstituicao;
            CNPJDaEmpresaQueEfetuouASubstituicao = cnpjDaEmpresaQueEfetuouASubstituicao;
            CPFDoTecnicoQueEfetuouASubstituicao = cpfDoTecnicoQueEfetuouASubstituicao;
            NumeroDosLacresRemovidos = numeroDosLacresRemovidos;
            NumeroDosLacresAplicados = numeroDosLacresAplicados;
            ValorEncerranteAntesSubstituicao = valorEncerranteAntesSubstituicao;
            ValorEncerranteAposSubstituicao = valorEncerranteAposSubstituicao;
        }

        public override string REG
        {
            get
            {
                return "B2";
            }
        }

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return ArquivoTipo.TipoDeOcorrencia.Opcional;
            }
        }

        public string CNPJ { get; set; }
        
        public Int32 NumeroDaBomba { get; set; }
        
        public Int32 NumeroDoBico { get; set; }
        
        public DateTime DataHoraDaSubstituicao { get; set; }
        
        public string MotivoDaSubstituicao { get; set; }
        
        public string CNPJDaEmpresaQueEfetuouASubstituicao { get; set; }

        public string CPFDoTecnicoQueEfetuouASubstituicao { get; set; }

        public string NumeroDosLacresRemovidos { get; set; }

        public string NumeroDosLacresAplicados { get; set; }

        public Decimal ValorEncerranteAntesSubstituicao { get; set; }

        public Decimal ValorEncerranteAposSubstituicao { get; set; }

        /// <summary>
        /// The order of the calls is the column order of the line. Reordering a call or changing a
        /// width shifts every column after it.
        /// </summary>
        public override string Layout()
        {
            // Widths passed are 2 for the code, 14 for each CNPJ, 3 each for pump and nozzle, 50
            // for the reason, 11 for the CPF, 15 for each seal list, and 15 with 3 decimals for
            // each encerrante value. DataHoraDaSubstituicao feeds two adjacent columns: first its
            // date as DdMmAaaa, then its time as HHmmss. Only the reason goes through
            // Formatos.Evidenciar together with the inherited ChaveValida.
            return Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarNumericoPafEcf(CNPJ, 14) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDaBomba, 3) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDoBico, 3) +
                HelperDate.FormatarData(DataHoraDaSubstituicao, Enum.FormatoData.DdMmAaaa) +
                HelperTime.FormatarHora(DataHoraDaSubstituicao, Enum.FormatoHora.HHmmss) +
                Formatos.Evidenciar(Formatos.FormatarAlfanumericoPafEcf(MotivoDaSubstituicao, 50, false), ChaveValida) +
                Formatos.FormatarNumericoPafEcf(CNPJDaEmpresaQueEfetuouASubstituicao, 14) +
                Formatos.FormatarNumericoPafEcf(CPFDoTecnicoQueEfetuouASubstituicao, 11) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDosLacresRemovidos, 15,false ) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroDosLacresAplicados, 15, false) +
                Formatos.FormatarNumericoPafEcf(ValorEncerranteAntesSubstituicao, 15, 3, false) +
                Formatos.FormatarNumericoPafEcf(ValorEncerranteAposSubstituicao, 15, 3, false);
        }

        /// <summary>
        /// B2 has no PAF-NFC-e counterpart, so callers get null here and must check for it.
        /// RegistroD2 is the one type shown that builds one.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
