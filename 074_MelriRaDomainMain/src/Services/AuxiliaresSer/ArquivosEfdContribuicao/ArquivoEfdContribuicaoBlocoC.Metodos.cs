/*
 * Builds parts of the block C records for the EFD Contribuições file: PIS/COFINS fields of a C396
 * item record, voided-number lookups, document filters and the per-ECF grouping of coupons that
 * feeds AdicionarRegistrosC470. AdicionarRegistrosC500 loads documents and R02 reduction records
 * once, then matches them per ECF and per reduction day. The other methods are small, stateless
 * helpers; only the lookups read through the shared _uow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Services.AuxiliaresSer.Comum;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoC;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces;
using MongoDB.Bson;
using CupomFiscalSaida = MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas.CupomFiscal;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosEfdContribuicao
{
    public partial class ArquivoEfdContribuicaoBlocoC
    {
        #region | Definição de COFINS e PIS para arquivo fiscal |

        private void DefinirPisCofins(IRegistroC396 registroC396, IItemDocumentoFiscal i)
        {
            // CST is always written, even when the item's PIS is not taxed; the value fields below
            // are set only inside the callback typed to IPISCOFINSTributado.
            registroC396.CST_PIS = TributacaoArquivoFiscal.CodigoCstPisCofins(i.PIS, false);

            i.PIS.ToDo<IPISCOFINSTributado>(pis =>
            {
                registroC396.VL_BC_PIS = pis.ValorBaseCalculo;
                registroC396.ALIQ_PIS = pis.Percentual;
                registroC396.VL_PIS = pis.Valor;
            });

            // COFINS follows the same pattern as PIS, with CST first and then the taxed fields.
            registroC396.CST_COFINS = TributacaoArquivoFiscal.CodigoCstPisCofins(i.COFINS, false);

            i.COFINS.ToDo<IPISCOFINSTributado>(cofins =>
            {
                registroC396.VL_BC_COFINS = cofins.ValorBaseCalculo;
                registroC396.ALIQ_COFINS = cofins.Percentual;
                registroC396.VL_COFINS = cofins.Valor;
            });
        }

        #endregion

        #region | Obter inutilizações no arquivo |

        private IEnumerable<Inutilizacao> ObterInutilizacoesVenda(ObjectId idEmitente, int modelo, DateTime dataInicial, DateTime dataFinal)
        {
            // Both date bounds are inclusive and compare full DateTime values, so a dataFinal at
            // midnight leaves out voided numbers later that day.
            return _uow
                .Repositorio<Inutilizacao>()
                .Find(x => x.EmpresaReferencia == idEmitente && x.Modelo == modelo)
                .Where(x => x.DataDeInutilizacao >= dataInicial && x.DataDeInutilizacao <= dataFinal);
        }

        #endregion

        #region | Obter NFC-e |

        private static bool NotaFiscalConsumidorEletronicaFilter(ObjectId idEmitente, DocumentoFiscal m)
        {
            return m.EmpresaReferencia == idEmitente && m.Modelo.Is<NotaFiscalVendaConsumidor>();
        }

        /// <summary>
        /// Cancelled movements are rejected first; the model code must then match the given string
        /// exactly, since string.Equals is ordinal and case-sensitive.
        /// </summary>
        private static bool CombinacaoModeloFilter(string modelo, Movimentacao m)
        {
            return m.Situacao.IsNot<Cancelado>() && m.To<DocumentoFiscal>().Modelo.Modelo.Equals(modelo);
        }

        private static bool NotasFiscaisValidasFilter(ObjectId idEmitente, NotaFiscalCompra m)
        {
            if (m.EmpresaReferencia != idEmitente)
                return false;

            // All returns true on an empty item list, so a purchase note with no items passes this
            // check.
            if (!m.Itens.All(x => x is NotaFiscalEntradaItem))
                return false;

            return m.Modelo.Is<NotaFiscalVendaConsumidor>() || m.Modelo.Is<CupomFiscalBilhetePassagem>() || m.Modelo.Is<CupomFiscal>() || m.Modelo.Is<CupomFiscalEletronico>();
        }

        private void AdicionarRegistrosC500(ObjectId idEmitente, ParametrosArquivoEfdContribuicao parametros, Computador computador)
        {
            // The period and the cancelled-status filters are applied in the query, and items are
            // loaded with "Itens" so that later code can read them without another fetch.
            var notas = _uow
                .Repositorio<Movimentacao>()
                .Find(x => x is DocumentoFiscal && x.DataMovimento >= parametros.DataInicial && x.DataMovimento <= parametros.DataFinal && !x.Situacao.Is<Cancelado>(), "Itens").ToList();

            var cupons = notas.OfType<CupomFiscalSaida>().ToList();

            // The R02 records are loaded once for the emitter, and each ECF then filters this
            // in-memory list by period and manufacturing number.
            var registroR02List = _uow
                .Repositorio<RegistroPafEcf>()
                .Find(x => x.EmpresaReferencia == idEmitente)
                .OfType<IRegistroR02>()
                .ToList();

            foreach (var ecf in computador.Ecfs)
            {
                var registrosR02 = registroR02List.Where(x => x.DataDoMovimento >= parametros.DataInicial && x.DataDoMovimento <= parametros.DataFinal && x.NumeroDeFabricacao == ecf.NumeroFabricacaoEcf);

                foreach (var registroR02 in registrosR02)
                {
                    // A coupon belongs to a reduction when it has the same calendar day (times are
                    // ignored) and the same fiscal equipment id.
                    var reducao = cupons.Where(x => x.DataMovimento.Date == registroR02.DataDoMovimento.Date && x.EquipamentoFiscalId == registroR02.EquipamentoFiscalId).ToList();

                    // Reductions with no matching coupons produce no records.
                    if (reducao.Count == 0)
                        continue;

                    AdicionarRegistrosC470(ecf, reducao, registroR02);
                }
            }
        }

        #endregion
    }
}
