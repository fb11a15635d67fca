using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// Registro C500 Versão 014: Nota fiscal/conta de energia elétrica (código 06), Nota Fiscal de Serviço de Comunicação (código 21) e Nota Fiscal de Serviço de Telecomunicação (código 22).
    ///
    /// Neste registro devem ser informadas as notas fiscais modelo 06, 21 e 22.
    ///
    /// A nota fiscal de entrada, modelo 01 ou 1-A, emitida por contribuinte do ICMS, no caso em que locais de entrega diferentes dos 
    /// indicados no cabeçalho da referida nota necessitem ser informados, para efeito de apropriação de créditos do ICMS, esses locais, 
    /// também devem ser informados no registro C500.
    /// </summary>
    public class RegistroC500Versao014 : RegistroC500Default
    {
        /// <summary>
        /// Escreve o Layout
        /// </summary>
        /// <returns></returns>
        public override string Layout()
        {
            // The base line is taken already trimmed, and this layout's new fields come after it.
            // Trim only removes outer whitespace, so if the base output ends with a delimiter, the
            // new fields follow it directly.
            return (base.Layout() + string.Empty +
                   Formatos.FormatarAlfanumericoSpedFiscal(CHV_DOCe, 44, true, false) +
                   Formatos.FormatarAlfanumericoSpedFiscal(FIN_DOCe, 1, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(CHV_DOCe_REF, 44, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(IND_DEST, 1, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(COD_MUN_DEST, 7, true) +
                   Formatos.FormatarAlfanumericoSpedFiscal(COD_CTA, 255, true) +
                   Formatos.Delimitador).Trim();
        }
    }
}
