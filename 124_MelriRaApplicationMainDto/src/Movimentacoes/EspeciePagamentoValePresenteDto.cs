/*
 * Gift-voucher payment type holding the voucher ids as a sequence. It starts empty, so enumerating
 * it without a null check is valid until the setter assigns null.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    public class EspeciePagamentoValePresenteDto : EspeciePagamentoDto
    {
        IEnumerable<string> _valePresenteId = Enumerable.Empty<string>();

        public IEnumerable<string> ValePresenteId
        {
            get { return _valePresenteId; }
            set { _valePresenteId = value; }
        }
    }
}
