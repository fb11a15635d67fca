/*
 * Substitution tax base modes 0 to 5. Unlike in ModalidadeBaseCalculo, MVA is 4 and Pauta 5 here,
 * so values cannot be cast between the two enums; two aliases reuse 4 and 0.
 */
using System.ComponentModel;

namespace TalriBex.Framework.Models.Enums.ProdutoEServicoEmpresa
{
    public enum ModalidadeBaseCalculoSt
    {
        [Description("Preço tabelado ou máximo sugerido")]
        PrecoTabeladoOuMaximoSugerido = 0,
        [Description("Lista negativa")]
        ListaNegativa = 1,
        [Description("Lista positiva")]
        ListaPositiva = 2,
        [Description("Lista neutra")]
        ListaNeutra = 3,
        [Description("Margem de valor agregado (MVA)")]
        MargemValorAgregado = 4,
        [Description("Pauta")]
        Pauta = 5,
        PERCENTUAL_MARGEM_VALOR_ADICIONADO = MargemValorAgregado,
        PrecoTabeladoMaximo = PrecoTabeladoOuMaximoSugerido,
    }
}
