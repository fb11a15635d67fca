/*
 * Converts a FormaPagamento into a FormaPagamentoDigiWeb by copying its description, interval
 * days, installment count, interest rate, active flag and Id into a fluent builder. The company id
 * always comes from the first Matriz among the given emitentes.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Service.DigiWeb.Classes;

namespace MelriRa.Application.Core.Projections.DashboardProjection
{
    public static class FormaPagamentoProjection
    {
        public static FormaPagamentoDigiWeb Morfar(this FormaPagamento formaPagamento, IEnumerable<Emitente> empresas)
        {
            // This picks the first Matriz, not a company tied to the payment method. If no Matriz
            // is present, empresa is null and reading DigiWebExternalCode below throws.
            var empresa = empresas.FirstOrDefault(x => x is Matriz);

            return FormaPagamentoDigiWeb.Criar()
                .Comdescricao(formaPagamento.Descricao).Comdias_intervalo(formaPagamento.DiasIntervalo)
                .Comnumero_parcelas(formaPagamento.QuantidadeParcela).Comtaxa_juro(formaPagamento.TaxaJuro)
                .ComExternalCode(formaPagamento.Id.ToStringEmptyWhenDefault()).ComAtivo(formaPagamento.Ativo)
                .ComEmpresaId(empresa.DigiWebExternalCode);
        }
    }
}
