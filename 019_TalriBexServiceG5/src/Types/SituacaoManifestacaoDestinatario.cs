/*
 * Five recipient-manifestation states valued 0 to 4; SemManisfestacaoDoDestinatario is 0 and
 * therefore the default. The Descriptions give the display text.
 */
using System.ComponentModel;

namespace TalriBex.ServiceG5.Types
{
    public enum SituacaoManifestacaoDestinatario
    {
        [Description("Sem manifestação")]
        SemManisfestacaoDoDestinatario,
        [Description("Confirmar operação")]
        ConfirmadaOperacao,
        [Description("Operação desconhecida")]
        Desconhecida,
        [Description("Operação não realizada")]
        OperacaoNaoRealizada,
        [Description("Ciência da operação")]
        CienciaDaOperacao
    }
}
