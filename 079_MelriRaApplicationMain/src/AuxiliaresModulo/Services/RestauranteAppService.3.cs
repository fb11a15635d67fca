/*
 * Closes restaurant tables or tabs (mesas/contas) and builds their bill-check printout.
 * ObterRelatorioConferenciaMesaConta loads the items and sums unused credits. When a fabrication
 * number is given, it also stamps the items with fiscal counters and saves them along with the
 * PAF-ECF S registers before building the printable lines. Closing runs from FecharMesasContas
 * into FecharItensMesasContas, which close every open item with one timestamp and may move the
 * items of several tabs to one number. They save the items and then the S registers, and write
 * turnstile (catraca) files. The two ObterItensParaDocumentoFiscal variants wrap that closing path
 * and project the result to DTOs.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Integrations.Restaurantes;
using MelriRa.Application.Main.Dto.Ocorrencias;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Sat;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Espelhos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Veiculos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Caixas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosMobile;
using MelriRa.Infrastructure.Crosscutting.Dto.Tef;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Modals.Methods;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Info;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Info.Paf;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util.Ato17;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util.NotaFiscalDigitalSat;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util.NotaFiscalDigitalSat.Contratos.Conta;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Util.NotaFiscalDigitalSat.Infrastructure;
using MelriRa.Infrastructure.Crosscutting.Printer;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi;
using MelriRa.Infrastructure.Crosscutting.Service.Catracas.FactorySi.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MoreLinq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public partial class RestauranteAppService : IRestauranteAppService
    {
        public async Task<IEnumerable<string>> ObterRelatorioConferenciaMesaConta(long mesaConta, int cer, int coo, int numeroSequencialEcf, string numeroFabricacao, string idEmpresa)
        {
            // An empty item list ends the call here, before any credit lookup or write.
            var listaItens = await ObterItensParaImprimirConferenciaMesa(mesaConta, idEmpresa);

            if (!listaItens.Any())
                return Enumerable.Empty<string>();

            // If the credit query yields null, the credit total falls back to zero instead of
            // failing.
            var valorCreditosJaAdicionados = (await ObterMesaContaCreditoNaoUtilizado(new[] { mesaConta }, false, idEmpresa))?.Sum(x => x.Valor) ?? decimal.Zero;

            // Without a fabrication number nothing is stamped or saved, and only the printable
            // information is returned.
            if (string.IsNullOrWhiteSpace(numeroFabricacao))
                return RetornarInformacoesParaEmissaoDeConta(listaItens, valorCreditosJaAdicionados, idEmpresa);

            var itensAtualizados = listaItens.Select(a => a.PreencherInformacoesConferenciaMesaConta(cer, coo, numeroSequencialEcf, numeroFabricacao)).ToListEmptyWhenNull();
            // Items are saved before their S registers, so the registers are written from the
            // already updated items.
            await _itemMesaContaRepositoryWrite.UpdateAsync(itensAtualizados);
            await _registroPafEcfRepositoryWrite.SalvarRegistrosS(itensAtualizados);

            return RetornarInformacoesParaEmissaoDeConta(listaItens, valorCreditosJaAdicionados, idEmpresa);
        }

        /// <summary>
        /// Adds one print line per non-cancelled item, with its total truncated to two decimals.
        /// Each add-on total is multiplied by the item quantity, so 2 add-ons at 1.50 on an item of
        /// quantity 3 give 9.00. That add-on total is not truncated. The add-on list is built
        /// lazily and evaluated only when enumerated.
        /// </summary>
        private static void AdicionarItensSemAgrupamento(IEnumerable<ItemMesaContaDto> itens, Infrastructure.Crosscutting.Report.Models.ImpressoMesaContaCliente impressoMesaContaCliente)
        {
            foreach (var itemImpresso in itens.Where(a => !a.Cancelado))
                impressoMesaContaCliente.Itens.Add(new Infrastructure.Crosscutting.Report.Models.ImpressoMesaContaClienteItem
                {
                    Codigo = itemImpresso.Codigo,
                    Descricao = itemImpresso.Descricao,
                    Unitario = itemImpresso.ValorUnitario,
                    Quantidade = itemImpresso.Quantidade,
                    Total = (itemImpresso.Quantidade * itemImpresso.ValorUnitario).TruncarDuasCasasDecimais(),
                    DataHoraInclusao = itemImpresso.DataHora,
                    Adicionais = itemImpresso.Adicionais.Select(adicional => new Infrastructure.Crosscutting.Report.Models.ImpressoMesaContaClienteItemAdicional
                    {
                        Quantidade = adicional.Quantidade,
                        Total = adicional.Quantidade * adicional.PrecoUnitario * itemImpresso.Quantidade,
                        Descricao = adicional.DescricaoTela
                    })
                });
        }

        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensTransferidos(string idEmpresa)
        {
            // The specifications nest: company first, then items with an origin tab number filled,
            // then only open ones.
            var itensTransferidos = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaContaOrigemPreenchido(ItemMesaContaSpecification.PorEmpresa(idEmpresa)), SituacaoMesaConta.Aberta));

            return RestauranteProjection.ProjectedAsCollectionDto(itensTransferidos);
        }

        public async Task<IEnumerable<MesaContaAbertaDto>> ObterMesasContasAbertas(string idEmpresa)
        {
            // Finds open S2 registers of the company and converts each stored register to
            // RegistroS2 before projecting.
            var mesasContasAtivasS2 = await _registroPafEcfRepositoryRead.FindAsync(RegistroPafEcfSpecifications.PorSituacaoMesaContaCliente(RegistroPafEcfSpecifications.PorTipoRegistro<RegistroS2>(RegistroPafEcfSpecifications.PorEmpresa(idEmpresa)), SituacaoMesaConta.Aberta));

            return RestauranteProjection.ProjectedAsCollectionDto(mesasContasAtivasS2.Select(a => a.Registro.To<RegistroS2>()));
        }

        public async Task<IEnumerable<ItemMesaContaDto>> ObterItensParaDocumentoFiscal(IEnumerable<long> numeroMesasContas, string idEmpresa, long ccf, string numeroFabricacaoEcf, string nomeUsuario)
        {
            var itens = await FecharMesasContas(idEmpresa, ccf, numeroFabricacaoEcf, nomeUsuario, numeroMesasContas.ToArray());

            return RestauranteProjection.ProjectedAsCollectionDto(itens);
        }

        public async Task<IEnumerable<ItemMesaContaMobileDto>> ObterItensParaDocumentoFiscalMobile(IEnumerable<long> numeroMesasContas, string idEmpresa, string nomeUsuario)
        {
            // The mobile path has no ECF, so it passes CCF 0 and a null fabrication number. It
            // projects with empty printer and person lists.
            var itens = await FecharMesasContas(idEmpresa, 0, null, nomeUsuario, numeroMesasContas.ToArray());
            return RestauranteProjection.ProjectedAsCollectionMobileDto(itens, Enumerable.Empty<Impressora>(), Enumerable.Empty<Pessoa>());
        }

        public async Task<IEnumerable<ItemMesaConta>> FecharMesasContas(string idEmpresa, long ccf, string numeroFabricacaoEcf, string nomeUsuario, params long[] numeroMesasContas)
        {
            var log = new GerarLog();
            log.GravarLog("Chegou no fechar MesasContas. Mesas/contas: " + string.Join(", ", numeroMesasContas));
            var listaNumeroMesasContas = numeroMesasContas.ToListEmptyWhenNull();

            try
            {
                // This read is synchronous, and it returns only open items of the requested
                // numbers.
                var itens = _itemMesaContaRepositoryRead.Find(ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumerosMesaConta(ItemMesaContaSpecification.PorEmpresa(idEmpresa), listaNumeroMesasContas),SituacaoMesaConta.Aberta));
                // Requested numbers with no open items get an AlteracaoMesaConta turnstile file.
                // For example, with {5, 7} requested and open items only on 5, a file is written
                // for "7".
                foreach (var mesaConta in listaNumeroMesasContas.Except(itens.Select(x=> x.NumeroMesaConta).Distinct()))
                    CriarArquivoCatraca(mesaConta.ToString(), Evento.AlteracaoMesaConta);

                var itensFechados = await FecharItensMesasContas(itens, idEmpresa, nomeUsuario);
                // Runs only after the items are saved, and receives the original params array.
                AtenderRequisicaoExterna(idEmpresa, ccf, numeroFabricacaoEcf, numeroMesasContas);
                return itensFechados;
            }
            catch (Exception ex)
            {
                // Logs the innermost exception and rethrows with the original stack, so callers
                // still see the failure.
                log.GravarLog("Erro ao fechar mesa/conta: " + ex.GetLastException());
                throw;
            }
        }

        private async Task<IEnumerable<ItemMesaConta>> FecharItensMesasContas(IEnumerable<ItemMesaConta> itens, string idEmpresa, string nomeUsuario)
        {
            new GerarLog().GravarLog("Chegou no fechar ItensMesasContas.");
            var listaItens = itens.ToListEmptyWhenNull();
            var listaNumeroMesasContas = listaItens.Select(x => x.NumeroMesaConta).Distinct().ToListEmptyWhenNull();

            // When none of the numbers had open items, this throws after the turnstile files from
            // the caller are already written.
            if (!listaItens.Any())
                throw new Exception("Nenhum item localizado na mesa/conta!");

            // One timestamp is shared by every item closed in this call.
            var dataHoraFechamento = DateTime.Now;
            var itensAtualizados = listaItens.Select(item => item.FecharMesaConta(dataHoraFechamento)).ToListEmptyWhenNull();

            // Tabs are merged only when more than one distinct number is closed and the issuer's
            // point of sale has ECFs.
            if (listaNumeroMesasContas.Count > 1 && _pessoaRepositoryRead.GetById(idEmpresa.TryParseReferencia()).To<Emitente>().PontoDeVenda.Ecfs.Any())
            {
                itensAtualizados = listaItens.Select(item =>
                {
                    // Distinct keeps first-appearance order, so "last" is the number whose first
                    // item comes last. For example, items on 5, 5, 7 give [5, 7] and target 7. An
                    // occurrence is recorded for every item, including those already on 7.
                    AdicionarOcorrencia(idEmpresa, item.Id, item.NumeroMesa, listaNumeroMesasContas.Last(), nomeUsuario);
                    return item.AtualizarNumeroMesaContaItensTransferidos(listaNumeroMesasContas.Last());
                }).ToListEmptyWhenNull();
            }

            // Both saves get the same list, so the items and S registers carry the same closed
            // state.
            await _itemMesaContaRepositoryWrite.UpdateAsync(itensAtualizados);

            await _registroPafEcfRepositoryWrite.SalvarRegistrosS(itensAtualizados);

            // Groups by the origin number when it is set, else by the current number. Items on
            // table 4 with origin 0 and origin 9 yield files "4" and "9". The input sequence is
            // enumerated again here.
            foreach (var mesa in itens.GroupBy(x => x.NumeroMesaContaOrigem.Equals(0) ? x.NumeroMesaConta : x.NumeroMesaContaOrigem))
                CriarArquivoCatraca(mesa.Key.ToString(), Evento.TransferenciaMesaConta);

            return itensAtualizados;
        }
    }
}
