/*
 * Tells whether the buyer was present and, if not, how the sale was made, with labels in
 * Description attributes.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum IndicadorPresencaComprador
    {
        [Description("Não se aplica")]
        NaoSeAplica = 0,
        [Description("Operação presencial")]
        OperacaoPresencial = 1,
        [Description("Operação não presencial, pela Internet")]
        OperaçaoNaoPresencialPelaInternet = 2,
        [Description("Operação não presencial, Teleatendimento")]
        OperaçaoNaoPresencialTeleatendimento = 3,
        [Description("NFC-e em operação com entrega a domicílio")]
        NfceEmOperacaoComEntregaDomicilio = 4,
        /// <summary>
        /// The values jump from 4 to 9, so 5 to 8 name no member when cast from a number.
        /// </summary>
        [Description("Operação não presencial, outros")]
        OperacaoNaoPresencialOutros = 9
    }
}
