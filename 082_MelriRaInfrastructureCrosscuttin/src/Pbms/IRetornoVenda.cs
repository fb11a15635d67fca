/*
 * Read-only result of a PBM sale: status and message, convênio CNPJ, NSU, authorized products, and
 * the receipt as a sequence of strings.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public interface IRetornoVenda
    {
        IEnumerable<String> ReciboImpressao { get; }
        IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; }
        Status Status { get; }
        String MensagemRetorno { get; }
        String CnpjConvenio { get; }
        String Nsu { get; }
    }
}
