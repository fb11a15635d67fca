/*
 * Builds the Sintegra record 60 line of subtype A, which gives one partial totalizer value for a
 * fiscal device serial number on an issue date. The SituacaoTributariaAliquota getter normalizes
 * the stored code before Layout writes it. Layout also reads DataDeEmissao, whose getter records a
 * missing date in the inherited Erros collection. The fields are concatenated at fixed widths and
 * padded with a 79-wide empty filler.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro60ADefault : Registro, IRegistro60A
    {
        public Registro60ADefault()
        {
        }

        public Registro60ADefault(IRegistro60A registro60A)
        {
            DataDeEmissao = registro60A.DataDeEmissao;
            SituacaoTributariaAliquota = registro60A.SituacaoTributariaAliquota;
            NumeroDeSerieDeFabricacao = registro60A.NumeroDeSerieDeFabricacao;
            ValorAcumuladoNoTotalizadorParcial = registro60A.ValorAcumuladoNoTotalizadorParcial;
        }

        /// <summary>
        /// Record 60 is shared by subtypes A, D and I. Subtipo is the one-character column written
        /// right after REG that tells them apart.
        /// </summary>
        public override string REG => "60";
        public string Subtipo => "A";

        private DateTime _dataDeEmissao;
        public DateTime DataDeEmissao
        {
            get
            {
                if (_dataDeEmissao.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data de emissão não foi informado.");
                return _dataDeEmissao;
            }
            set { _dataDeEmissao = value; }
        }

        public string NumeroDeSerieDeFabricacao { get; set; }

        private string _situacaoTributariaAliquota;
        public string SituacaoTributariaAliquota
        {
            get
            {
                // Codes with more than one digit take priority: if ApenasNumeros yields a
                // non-blank result longer than one character, that result is formatted into four
                // alphanumeric positions and the mapping below is skipped.
                var apenasNumeros = _situacaoTributariaAliquota.ApenasNumeros();
                if (!string.IsNullOrWhiteSpace(apenasNumeros) && (apenasNumeros.Length > 1))
                    return Formatos.FormatarAlfanumericoSintegra(apenasNumeros, 4, true);
                // This step is reached only when the digit check fails, including single-digit
                // codes. The raw value is upper-cased and trimmed before matching, so " can-t"
                // gives CANC and "s" gives ISS. A null raw value reaching this line throws at
                // ToUpper.
                switch (_situacaoTributariaAliquota.ToUpper().Trim())
                {
                    case "F1":
                        return "F";
                    case "I1":
                        return "I";
                    case "N1":
                        return "N";
                    case "CAN-T":
                    case "CAN-S":
                        return "CANC";
                    case "DT":
                        return "DESC";
                    case "S":
                        return "ISS";
                    default:
                        // Unmapped codes, for example a single digit 1, come back as the raw,
                        // untrimmed stored value; Layout then fits them to four positions.
                        return _situacaoTributariaAliquota;
                }
            }
            set => _situacaoTributariaAliquota = value;
        }

        public decimal ValorAcumuladoNoTotalizadorParcial { get; set; }

        /// <summary>
        /// The code from the getter is formatted to four positions a second time here. The
        /// totalizer value is given width 12 with 2 decimals.
        /// </summary>
        public override string Layout()
        {
            return string.Empty +
                   Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Subtipo, 1, true) +
                   Formatos.FormatarDataSintegra(DataDeEmissao) +
                   Formatos.FormatarAlfanumericoSintegra(NumeroDeSerieDeFabricacao, 20, true) +
                   Formatos.FormatarAlfanumericoSintegra(SituacaoTributariaAliquota, 4, true) +
                   Formatos.FormatarNumericoSintegra(ValorAcumuladoNoTotalizadorParcial, 12, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(string.Empty, 79, true);
        }
    }
}
