/*
 * Read-only result of a PBM query: status and message, authorization number, convênio and store
 * CNPJs, authorized products, the PBM type, operator, extra data, and whether adding further
 * products is barred.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms
{
    public interface IRetornoConsulta
    {
        Status Status { get; }
        String MensagemRetorno { get; }
        String NumeroAutorizacao { get; }
        String CnpjConvenio { get; }
        IEnumerable<ProdutoAutorizado> ProdutosAutorizados { get; }
        TipoPbm TipoPbm { get; }
        Boolean NaoPermiteAdicionarProdutos { get; }
        String Operadora { get; }
        String CnpjEstabelecimento { get; }
        String DadosComplementares { get; }

    }
}
