using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Infraestrutura.Services
{
    public static class BoletoEmissaoService
    {
        public static void ValidarEmissao(
            IEnumerable<RecebimentoDto> recebimentos)
        {
            var documentosSemNossoNumero = recebimentos
                .ToListEmptyWhenNull()
                .Where(x => x.SemNossoNumeroParaEmissaoConvencional)
                .ToList();

            if (!documentosSemNossoNumero.Any())
                return;

            // The names are joined with ", ", so two flagged documents produce one message listing
            // both.
            throw new Exception(
                $"Nenhum boleto foi emitido para {string.Join(", ", documentosSemNossoNumero.Select(x => x.ToDocumentoOrdem))} enquanto a conta utilizava a plataforma DePagar. " +
                $"Como a conta passou a emitir boletos de forma convencional, inative e gere novamente as parcelas indicadas para emitir o boleto.");
        }
    }
}
