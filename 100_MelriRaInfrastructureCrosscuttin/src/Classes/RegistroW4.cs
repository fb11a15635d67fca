/*
 * Builds one W4 line from values fixed at construction. Every data property is get-only, and the
 * status letter is derived from Denegado and CCF rather than stored.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    public class RegistroW4 : Registro
    {
        public override string REG => "W4";
        public string OrigemRE { get; }
        /// <summary>
        /// Denegado takes priority over CCF: denied gives D whatever CCF is. Otherwise CCF 15 gives
        /// A, and CCF 0 or any negative value gives R.
        /// </summary>
        public string StatusRE => Denegado ? "D" : (CCF > 0 ? "A" : "R");
        public long CRE { get; }
        public long DAV { get; }
        public long PreVenda { get; }
        public long MesaContaCliente { get; }
        public long CCF { get; }
        public decimal ValorTotalRE { get; }
        public string NumeroFabricacaoECF { get; }
        public bool Denegado { get; }

        /// <summary>
        /// preVenda is the only optional argument and comes last, although Layout writes it before
        /// MesaContaCliente.
        /// </summary>
        public RegistroW4(string origemRe, long cre, long dav, long numeroMesaContaCliente, long ccf, decimal valorTotalRe,
            string numeroFabricacaoEcf, bool denegado, long preVenda = 0)
        {
            OrigemRE = origemRe;
            CRE = cre;
            DAV = dav;
            MesaContaCliente = numeroMesaContaCliente;
            PreVenda = preVenda;
            CCF = ccf;
            ValorTotalRE = valorTotalRe;
            NumeroFabricacaoECF = numeroFabricacaoEcf;
            Denegado = denegado;
        }
        
        /// <summary>
        /// The widths sum to 111: 2, 20, 1, 9, 13, 10, 13, 9, 14 and 20. StatusRE is recomputed on
        /// each call.
        /// </summary>
        public override string Layout()
        {
            return
                Formatos.FormatarAlfanumericoPafEcf(REG, 2, false) +
                Formatos.FormatarAlfanumericoPafEcf(OrigemRE, 20) +
                Formatos.FormatarAlfanumericoPafEcf(StatusRE, 1) +
                Formatos.FormatarNumericoPafEcf(CRE, 9) +
                Formatos.FormatarNumericoPafEcf(DAV, 13) +
                Formatos.FormatarNumericoPafEcf(PreVenda, 10) +
                Formatos.FormatarNumericoPafEcf(MesaContaCliente, 13) +
                Formatos.FormatarNumericoPafEcf(CCF, 9) +
                Formatos.FormatarNumericoPafEcf(ValorTotalRE, 14, 2, false) +
                Formatos.FormatarAlfanumericoPafEcf(NumeroFabricacaoECF, 20);
        }        
    }
}
