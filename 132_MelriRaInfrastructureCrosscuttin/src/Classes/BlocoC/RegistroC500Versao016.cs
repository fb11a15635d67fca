using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoC
{
    /// <summary>
    /// Registro C500 Versão 016: Nota fiscal/conta de energia elétrica (código 06), Nota Fiscal de Serviço de Comunicação (código 21) e Nota Fiscal de Serviço de Telecomunicação (código 22).
    /// Neste registro devem ser informadas as notas fiscais modelo 06, 21 e 22.
    /// A nota fiscal de entrada, modelo 01 ou 1-A, emitida por contribuinte do ICMS, no caso em que locais de entrega diferentes dos 
    /// indicados no cabeçalho da referida nota necessitem ser informados, para efeito de apropriação de créditos do ICMS, esses locais, 
    /// também devem ser informados no registro C500.
    /// </summary>
    public class RegistroC500Versao016 : RegistroC500Versao014
    {
        /// <summary>
        /// Escreve o Layout
        /// </summary>
        /// <returns></returns>
        public override string Layout()
        {
            // This extends version 014's line, so fields are appended in order, default fields
            // first, then the 014 fields, then these. Inserting a field anywhere shifts every
            // later position in every derived version.
            return (base.Layout() + string.Empty +
                Formatos.FormatarAlfanumericoSpedFiscal(COD_MOD_DOC_REF, 0, true, false) +
                Formatos.FormatarAlfanumericoSpedFiscal(HASH_DOC_REF, 32, true) +
                Formatos.FormatarAlfanumericoSpedFiscal(SER_DOC_REF, 4, true) +
                Formatos.FormatarNumericoSpedFiscal(NUM_DOC_REF, 0, 9, true) +
                Formatos.FormatarDataSpedFiscal(MES_DOC_REF, FormatoData.MmAaaa) +
                Formatos.FormatarNumericoSpedFiscal(ENER_INJET, 0, 2, true) +
                Formatos.FormatarNumericoSpedFiscal(OUTRAS_DED, 0, 2, true) +
                Formatos.Delimitador).Trim();
        }
    }
}
