/*
 * Builds two report lists for the signed-in user's company. The first reads fiscal equipment
 * records of types R02 and R03 in a date range, optionally limited to one manufacturing number. It
 * turns each R02 into a daily summary whose discount, cancellation and tax-class amounts are
 * summed from the R03 rows that share its manufacturing number, movement date and CRZ. The second
 * lists concluded purchase invoices that match a date filter selected by code, with each invoice's
 * number, party name, date and tax totals. The two methods are independent and read through
 * repository fields of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesAuxiliares;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class MovimentacaoRelatorioAppService : IMovimentacaoRelatorioAppService
    {
        public IEnumerable<ApuracaoSintegraDto> ObterApuracoesSintegra(DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity, string numeroFabricacao = null)
        {
            // The start date is cut to midnight with Date, so records from any hour of the first
            // day are included.
            var filterDataMovimento = RegistroPafEcfSpecifications.PorDataMovimento(RegistroPafEcfSpecifications.PorEmpresa(usuarioIdentity.IdEmpresa),
                    dataInicial.Date, dataFinal.ToFinalDia());

            // Only R02 and R03 record types are requested. They are joined with OR here and then
            // ANDed with the company and date filter.
            var filterTipoRegistro = RegistroPafEcfSpecifications.Or(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR02>(),
                RegistroPafEcfSpecifications.PorTipoRegistro<RegistroR03>());

            var specification = RegistroPafEcfSpecifications.And(filterDataMovimento, filterTipoRegistro);

            // A null or empty manufacturing number leaves the filter open to every piece of
            // equipment.
            if (!string.IsNullOrEmpty(numeroFabricacao))
            {
                specification = RegistroPafEcfSpecifications.PorNumeroFabricacao(specification, numeroFabricacao);
            }

            // One query loads both record types, which are then split apart in memory below.
            var resultado = _registroPafEcfRepositoryRead.ObterRegistrosPafEcf<RegistroPafEcf>(specification);

            // Each R02 becomes exactly one output row. R03 rows with no matching R02 never appear
            // in the result.
            var registrosR02 = resultado.Where(x => x.Registro is RegistroR02)
                .Select(x => x.Registro).OfType<RegistroR02>().ToListEmptyWhenNull();

            var registrosR03 = resultado.Where(x => x.Registro is RegistroR03)
                .Select(x => x.Registro).OfType<RegistroR03>().ToListEmptyWhenNull();

            return registrosR02.Select(registroR02 =>
            {
                var apuracao = new ApuracaoSintegraDto
                {
                    Data = registroR02.DataDoMovimento,
                    NumeroEcf = registroR02.NumeroDeOrdemSequencialDeEquipamento,
                    ValorVendaBruta = registroR02.VendaBrutaDiaria,
                    Crz = registroR02.CRZ,
                    ValorDesconto =
                        registrosR03.Where(
                                x =>
                                    x.NumeroDeFabricacao.Equals(registroR02.NumeroDeFabricacao) &&
                                    x.DataDoMovimento.Equals(registroR02.DataDoMovimento) &&
                                    x.CRZ.Equals(registroR02.CRZ))
                            .Where(x => x.TotalizadorParcial.Equals("DT") || x.TotalizadorParcial.Equals("DS"))
                            .Sum(x => x.ValorAcumulado),
                    ValorCancelamento = registrosR03.Where(x => x.NumeroDeFabricacao.Equals(registroR02.NumeroDeFabricacao) &&
                                                                x.DataDoMovimento.Equals(registroR02.DataDoMovimento) &&
                                                                x.CRZ.Equals(registroR02.CRZ))
                        .Where(x => x.TotalizadorParcial.Equals("Can-T") || x.TotalizadorParcial.Equals("Can-S"))
                        .Sum(x => x.ValorAcumulado),
                    ValorBaseIcms = registrosR03.Where(x => x.NumeroDeFabricacao.Equals(registroR02.NumeroDeFabricacao) &&
                                                            x.DataDoMovimento.Equals(registroR02.DataDoMovimento) &&
                                                            x.CRZ.Equals(registroR02.CRZ))
                        .Where(x => x.TotalizadorParcial.RemoverNumeros().Equals("T"))
                        .Sum(x => x.ValorAcumulado),
                    ValorIcmsSubstituicao = registrosR03.Where(x => x.NumeroDeFabricacao.Equals(registroR02.NumeroDeFabricacao) &&
                                                                    x.DataDoMovimento.Equals(registroR02.DataDoMovimento) &&
                                                                    x.CRZ.Equals(registroR02.CRZ))
                        .Where(x => x.TotalizadorParcial.RemoverNumeros().Equals("F"))
                        .Sum(x => x.ValorAcumulado),
                    ValorIsento = registrosR03.Where(x => x.NumeroDeFabricacao.Equals(registroR02.NumeroDeFabricacao) &&
                                                          x.DataDoMovimento.Equals(registroR02.DataDoMovimento) &&
                                                          x.CRZ.Equals(registroR02.CRZ))
                        .Where(x => x.TotalizadorParcial.RemoverNumeros().Equals("I"))
                        .Sum(x => x.ValorAcumulado),
                    ValorNaoTributado = registrosR03.Where(x => x.NumeroDeFabricacao.Equals(registroR02.NumeroDeFabricacao) &&
                                                                x.DataDoMovimento.Equals(registroR02.DataDoMovimento) &&
                                                                x.CRZ.Equals(registroR02.CRZ))
                        .Where(x => x.TotalizadorParcial.RemoverNumeros().Equals("N"))
                        .Sum(x => x.ValorAcumulado)
                };

                // Net sales subtract only the discount and cancellation amounts, not the tax-class
                // amounts. For example, a gross of 1000 with a discount of 50 and a cancellation
                // of 20 gives 930.
                apuracao.ValorVendaLiquida = apuracao.ValorVendaBruta - apuracao.ValorDesconto - apuracao.ValorCancelamento;

                return apuracao;
            }).ToListEmptyWhenNull();
        }

        public IEnumerable<RelacaoNotaEntradaDto> ObterRelacaoNotasEntrada(int codigoTipoFiltro, DateTime dataInicial, DateTime dataFinal, IUsuarioIdentity usuarioIdentity)
        {
            // The numeric code chooses which kind of date filter is applied to dataInicial and
            // dataFinal.
            TipoFiltroData tipoFiltroData = TiposFiltroData.ObterPorCodigo(codigoTipoFiltro);

            // The filters are nested from the inside out: company, then concluded status, then the
            // NotaFiscalCompra type, then the date rule.
            var filter = MovimentacaoSpecification.PorData(
                             MovimentacaoSpecification.PorTipo<NotaFiscalCompra>(
                                 MovimentacaoSpecification.PorSituacaoConcluido(MovimentacaoSpecification.PorEmpresa(usuarioIdentity.IdEmpresa))),
                             tipoFiltroData, dataInicial, dataFinal);

            // OfType narrows the results to NotaFiscalCompra so that its total fields can be read.
            // The party name is passed through RemoverCaracteresNaoImprimiveis before it is placed
            // in the report row.
            return _movimentacaoRepositoryRead.Find(filter).OfType<NotaFiscalCompra>().Select(movimentacao => new RelacaoNotaEntradaDto
            {
                Numero = movimentacao.Numero,
                Destinatario = movimentacao.Pessoa.Nome.RemoverCaracteresNaoImprimiveis(),
                Data = movimentacao.DataHoraEmissao,
                ValorBaseIcms = movimentacao.TotalBaseCalculoIcms,
                ValorIcms = movimentacao.TotalIcms,
                ValorBaseIcmsSt = movimentacao.TotalBaseCalculoSubstituicaoTributaria,
                ValorIcmsSt = movimentacao.TotalSubstituicaoTributaria,
                ValorTotal = movimentacao.Total
            }).ToList();
        }
    }
}
