/*
 * Flattens account movements into mobile DTOs holding text or simple values: id and date as
 * strings, history, editable amount, a credit flag, company name and account description.
 */
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    public static class MovimentoMobileProjection
    {
        public static MovimentoMobileDto ProjectedAsMobileDto(this Movimento movimento)
        {
            if (HelperObject.IsNull(movimento))
                return new MovimentoMobileDto();

            return new MovimentoMobileDto()
            {
                Id = movimento.Id.ToString(),
                Data = movimento.Data.ToString("dd/MM/yyyy HH:mm"),
                Historico = movimento.Historico,
                Valor = movimento.CreditoDebito.ValorEditavel,
                Credito = HelperObject.Is<Credito>(movimento.CreditoDebito),
                NomeEmpresa = movimento.NomeEmpresa,
                DescricaoConta = movimento.DescricaoConta
            };
        }

        public static IEnumerable<MovimentoMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<Movimento> movimentos)
        {
            var movimentosEncontrados = movimentos.ToListEmptyWhenNull();

            if (movimentosEncontrados.Any())
                return movimentosEncontrados.Select(ProjectedAsMobileDto);

            return Enumerable.Empty<MovimentoMobileDto>();
        }
    }
}
