/*
 * Outgoing electronic invoice conversion that passes the NFe sequence type to its base class. One
 * constructor can also set a country code and the loading and dispatch places.
 */
using System.ComponentModel.Design;
using TalriBex.Framework.Models.Enums.Movimentacoes;
using TalriBex.Framework.Models.Movimentacoes.Base;
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Movimentacoes
{
    public class NotaFiscalEletronicaSaidaConversao : DocumentoFiscalEletronicoConversao
    {
        public int UfCodigoIbgePais { get; }
        public string LocalEmbarque { get; }
        public string LocalDespacho { get; }

        /// <summary>
        /// Leaves UfCodigoIbgePais at 0 and both location strings null, because the properties are
        /// getter-only.
        /// </summary>
        public NotaFiscalEletronicaSaidaConversao() : base(TipoSequenciaMovimentacao.SequenciaNFe)
        {
        }


        public NotaFiscalEletronicaSaidaConversao(int ufCodigoIbge, string localEmbarque, string localDespacho) : base(
            TipoSequenciaMovimentacao.SequenciaNFe)
        {
            // A code of 0 or less is replaced by 9999999, so 0 becomes 9999999 and 35 stays 35.
            // Each location goes through ToDefaultString with the fallback "Não informado".
            UfCodigoIbgePais = ufCodigoIbge > 0 ? ufCodigoIbge : 9999999;
            LocalEmbarque = localEmbarque.ToDefaultString("Não informado");
            LocalDespacho = localDespacho.ToDefaultString("Não informado");
        }
    }
}
