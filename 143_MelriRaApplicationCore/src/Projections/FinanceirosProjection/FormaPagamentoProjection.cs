/*
 * Maps FormaPagamento entities to FormaPagamentoDto and rebuilds entities through
 * FormaPagamentoFactory. The entity's runtime type decides which first-instalment fields are
 * filled: the days-based, the month-based or the dynamic-days reference. A null entity yields
 * FormaPagamentoDtoNull, and Morfar returns null for that null-object type, so the two directions
 * mirror each other. Any exception during projection is logged with the entity id and then
 * rethrown to the caller.
 */
using MelriRa.Application.Main.Dto.Financeiros.Formas;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.FormasPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection
{
    public static class FormaPagamentoProjection
    {
        public static FormaPagamentoDto ProjectedAsDto(this FormaPagamento formaPagamento)
        {
            try
            {
                // The IsMesReferenciaPrimeiroVencimento flag records whether the entity is the
                // month-based subtype, so Morfar can pass it back to the factory. The common
                // entity fields are completed by EntityProjection.
                var dto = !HelperObject.IsNull(formaPagamento)
                    ? EntityProjection.ProjectedAsDto(new FormaPagamentoDto
                    {
                        Id = formaPagamento.Id.ToString(),
                        Ativo = formaPagamento.Ativo,
                        DataInclusao = formaPagamento.DataInclusao,
                        Descricao = HelperString.ToStringEmptyWhenNull(formaPagamento.Descricao),
                        QuantidadeParcela = formaPagamento.QuantidadeParcela,
                        TaxaJuro = formaPagamento.TaxaJuro,
                        DiasIntervalo = formaPagamento.DiasIntervalo,
                        IsMesReferenciaPrimeiroVencimento = HelperObject.Is<MesReferenciaPrimeiraParcela>(formaPagamento),
                    }, formaPagamento) as FormaPagamentoDto
                    : new FormaPagamentoDtoNull();

                HelperObject.ToDo<DiasReferenciaPrimeiraParcela>(formaPagamento, dias =>
                    dto.DiasPrimeiraParcela = dias.DiasPrimeiraParcela);

                HelperObject.ToDo<MesReferenciaPrimeiraParcela>(formaPagamento, mes =>
                {
                    dto.MesPrimeiroVencimento = mes.MesPrimeiroVencimento;
                    dto.DiaPrimeiroVencimento = mes.DiaPrimeiroVencimento;
                });

                HelperObject.ToDo<DiasDinamicosReferenciaPrimeiraParcela>(formaPagamento, mes =>
                {
                    dto.Intervalo = mes.Intervalo;
                    dto.DiasPrimeiraParcela = mes.DiasPrimeiraParcela;
                });
                return dto;
            } catch(Exception)
            {
                // The logger factory is set to a trace-source factory just before logging the
                // entity id. The bare throw then rethrows the original exception with its stack
                // trace intact.
                LoggerFactory.SetCurrent(new Infrastructure.Crosscutting.NetFramework.Logging.TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError($"FormaPagamento ID: {formaPagamento.Id}");
                throw;
            }
        }

        public static IEnumerable<FormaPagamentoDto> ProjectedAsCollectionDto(this IEnumerable<FormaPagamento> formasPagamento)
        {
            var list = HelperIEnumerable.ToListEmptyWhenNull(formasPagamento);
            if (!list.Any())
            {
                // An empty list of the null-object type is returned. Through IEnumerable
                // covariance, callers see it as an empty FormaPagamentoDto sequence.
                IEnumerable<FormaPagamentoDto> result = new List<FormaPagamentoDtoNull>();
                return result;
            }
            // Select is deferred, so each entity is projected only when the result is enumerated,
            // and again on every enumeration.
            return list.Select(ProjectedAsDto);
        }

        public static FormaPagamento Morfar(this FormaPagamentoDto formaPagamentoDto)
        {
            // Every field the projection can fill is handed to the factory, including the subtype
            // flag and both first-due-date styles. Which of these matter for the resulting entity
            // is decided inside FormaPagamentoFactory.
            if(!HelperObject.Is<FormaPagamentoDtoNull>(formaPagamentoDto))
            {
                return FormaPagamentoFactory.Init()
                    .SetarDescricao(formaPagamentoDto.Descricao)
                    .SetarDiasPrimeiraParcela(formaPagamentoDto.DiasPrimeiraParcela)
                    .SetarQuantidadeParcela(formaPagamentoDto.QuantidadeParcela)
                    .SetarDiasIntervalo(formaPagamentoDto.DiasIntervalo)
                    .SetarTaxaJuro(formaPagamentoDto.TaxaJuro)
                    .SetarDiaPrimeiroVencimento(formaPagamentoDto.DiaPrimeiroVencimento)
                    .SetarMesPrimeiroVencimento(formaPagamentoDto.MesPrimeiroVencimento)
                    .SetarIsMesReferenciaPrimeiraParcela(formaPagamentoDto.IsMesReferenciaPrimeiroVencimento)
                    .SetarIntervalo(formaPagamentoDto.Intervalo)
                    .SetarId(formaPagamentoDto.Id)
                    .SetarAtivo(formaPagamentoDto.Ativo)
                    .SetarVersao(formaPagamentoDto.Versao)
                    .Criar();
            }
            return null;
        }
    }
}
