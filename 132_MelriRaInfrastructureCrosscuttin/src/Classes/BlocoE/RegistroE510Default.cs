/*
 * Formats a single E510 line from five values, written in the fixed order of the Layout
 * statements. The record has no children and uses the inherited count.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE510Default : Registro, IRegistroE510
    {
        public int CFOP { get; set; }

        public int CST_IPI { get; set; }

        public decimal VL_CONT_IPI { get; set; }

        public decimal VL_BC_IPI { get; set; }

        public decimal VL_IPI { get; set; }

        public override MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia Ocorrencia => MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo.TipoDeOcorrencia.Opcional;

        public override string REG => "E510";

        public override string Layout()
        {
            string linha = string.Empty;

            linha += Formatos.FormatarAlfanumericoSpedFiscal(REG, 4, true, true);
            // CFOP uses the numeric formatter with 4, unlike CST_IPI, which uses the alphanumeric
            // formatter.
            linha += Formatos.FormatarNumericoSpedFiscal(CFOP, 4);
            // Formatted at width 2 with '0' as the fill character on the left.
            linha += Formatos.FormatarAlfanumericoSpedFiscal(CST_IPI, 2, Direcao.Esquerda, '0');
            // The three amounts share the formatter arguments (0, 2, true).
            linha += Formatos.FormatarNumericoSpedFiscal(VL_CONT_IPI, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_BC_IPI, 0, 2, true);
            linha += Formatos.FormatarNumericoSpedFiscal(VL_IPI, 0, 2, true);

            linha += Formatos.Delimitador;

            return linha.Trim();
        }
    }
}
