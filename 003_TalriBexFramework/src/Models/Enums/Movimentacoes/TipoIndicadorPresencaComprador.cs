/*
 * Buyer presence indicator with values 0 to 4 plus 9 for other remote operations; 5 to 8 are
 * unnamed, and each member carries a Portuguese display label.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.Movimentacoes
{
    public enum TipoIndicadorPresencaComprador
    {
        [Description("Não se aplica")]
        NaoSeAplica = 0,
        [Description("Operação presencial")]
        OperacaoPresencial = 1,
        /// <summary>
        /// This member and the next are spelled with a ç, so code must use that exact spelling to
        /// refer to them.
        /// </summary>
        [Description("Operação não presencial, pela Internet")]
        OperaçaoNaoPresencialPelaInternet = 2,
        [Description("Operação não presencial, Teleatendimento")]
        OperaçaoNaoPresencialTeleatendimento = 3,
        [Description("NFC-e em operação com entrega a domicílio")]
        NfceEmOperacaoComEntregaDomicilio = 4,
        [Description("Operação não presencial, outros")]
        OperacaoNaoPresencialOutros = 9,
    }
}
