/*
 * Incoming electronic invoice conversion. It only passes the NFe sequence type to its base class.
 */
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class NotaFiscalEletronicaEntradaConversao : DocumentoFiscalEletronicoConversao
    {
        public NotaFiscalEletronicaEntradaConversao():base(TipoSequenciaMovimentacao.SequenciaNFe)
        {

        }
    }
}
