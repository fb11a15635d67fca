using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using System;
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosMobile
{
    public static class FormaPagamentoMobileProjection
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static FormaPagamentoDto ProjectedAsDto(this FormaPagamento formaPagamento)
        {
            try
            {

                FormaPagamentoDto dto;
                // The null branch produces a FormaPagamentoDtoNull instead of returning null, so
                // callers always receive a DTO object.
                if (formaPagamento.IsNull())
                {
                    dto = new FormaPagamentoDtoNull();
                }
                else
                {
                    dto = new FormaPagamentoDto();
                    dto.Id = formaPagamento.Id.ToString();
                    dto.Ativo = formaPagamento.Ativo;
                    dto.DataInclusao = formaPagamento.DataInclusao;
                    dto.Descricao = formaPagamento.Descricao;
                    dto.QuantidadeParcela = formaPagamento.QuantidadeParcela;
                    dto.TaxaJuro = formaPagamento.TaxaJuro;
                    dto.DiasIntervalo = formaPagamento.DiasIntervalo;
                    dto.IsMesReferenciaPrimeiroVencimento = formaPagamento.Is<MesReferenciaPrimeiraParcela>();

                }

                formaPagamento.ToDo<DiasReferenciaPrimeiraParcela>(dias => dto.DiasPrimeiraParcela = dias.DiasPrimeiraParcela);

                formaPagamento.ToDo<MesReferenciaPrimeiraParcela>(mes =>
                {
                    dto.MesPrimeiroVencimento = mes.MesPrimeiroVencimento;
                    dto.DiaPrimeiroVencimento = mes.DiaPrimeiroVencimento;
                });

                // This callback runs after the DiasReferenciaPrimeiraParcela one, so if both
                // apply, this one's DiasPrimeiraParcela is the value kept.
                formaPagamento.ToDo<DiasDinamicosReferenciaPrimeiraParcela>(mes =>
                {
                    dto.Intervalo = mes.Intervalo;
                    dto.DiasPrimeiraParcela = mes.DiasPrimeiraParcela;
                });
                return dto;
            }
            catch (Exception ex)
            {
                // Installs a TraceSource-based log factory before creating the logger, then logs
                // the Id. The bare throw rethrows the original exception with its stack trace
                // intact.
                MelriRa.Infrastructure.Crosscutting.Logging.LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());
                MelriRa.Infrastructure.Crosscutting.Logging.LoggerFactory.CreateLog().LogError(string.Format("FormaPagamento ID: {0}", formaPagamento.Id));
                throw;
            }

        }
    }
}
