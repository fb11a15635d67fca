/*
 * Handles the table and account side of the restaurant module. It cancels table items before
 * finalization, builds kitchen order items, and lists tables pending closing. It closes items,
 * splitting a partially selected quantity into a separate item first. It stores, consumes, reopens
 * and removes table credits, and spreads a freight value over a closed table's items in proportion
 * to their gross totals. It also loads printed items for the mobile view and registers delivery
 * people. Every operation reads entities through read repositories, changes them through domain
 * methods, and persists them through the matching write repositories.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Interfaces.ModuloAuxiliaresRepository;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core.Messaging;
using MelriRa.Infrastructure.Crosscutting.DFe.Components;
using MelriRa.Infrastructure.Crosscutting.Espeficicacoes.Restaurante;
using System;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{

    public partial class RestauranteAppService : IRestauranteAppService
    {
        /// <summary>
        /// Cancels the referenced items grouped by table number, then marks that table's unused
        /// credits as used, and finally persists the items and their PAF-ECF records.
        /// </summary>
        public async Task SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(IEnumerable<string> itensMesasContasReferencias, string nomeUsuarioAutorizouCancelamento, IUsuarioIdentity usuarioIdentity)
        {
            var itens = _itemMesaContaRepositoryRead.GetIn(x => x.Id, itensMesasContasReferencias.Select(x => x.TryParseReferencia()));

            foreach (var itensGroup in itens.GroupBy(x => x.NumeroMesaConta))
            {
                // A table is skipped only when every one of its loaded items is already cancelled.
                // If any item is still open, the cancel call runs on all items of that table,
                // including the ones already cancelled.
                if (!itensGroup.All(x => x.Cancelado))
                {
                    foreach (var itemGroup in itensGroup)
                    {
                        itemGroup.SetarCanceladoDocumentoFiscalAntesFinalizacaoSemRetornoItensMesaConta(nomeUsuarioAutorizouCancelamento);
                    }
                }
            }

            // Passing true makes the credit lookup flag each unused credit of these tables as used
            // and write it back; the returned DTOs are not needed here.
            var mesasContas = await ObterMesaContaCreditoNaoUtilizado(itens.Select(x => x.NumeroMesaConta).Distinct(), true, usuarioIdentity.IdEmpresa);
            await _itemMesaContaRepositoryWrite.UpdateAsync(itens);
            // Runs after the item update so the PAF-ECF records are saved from the items in their
            // cancelled state.
            await _registroPafEcfRepositoryWrite.SalvarRegistrosS(itens);
        }

        /// <summary>
        /// Each DTO becomes one ItemPedidoRestaurante through the fluent factory. The
        /// production-environment id of the product goes to the product printer reference, and the
        /// menu environment id goes to the printer reference.
        /// </summary>
        public void GerarPedidoPainelPedidoRestaurante(IEnumerable<ItemPedidoRestauranteDto> itensPedido, IUsuarioIdentity usuarioIdentity)
        {
            var itensPedidoSalvar = new List<ItemPedidoRestaurante>();

            foreach (var u in itensPedido)
            {
                itensPedidoSalvar.Add(FluentFactory<ItemPedidoRestauranteFactory>.Init().SetarCodigo(u.Codigo).SetarDescricao(u.Descricao)
                                                                                                                .SetarEmpresaReferencia(u.EmpresaReferencia.TryParseReferencia())
                                                                                                                .SetarImpressoraProdutoReferencia(u.AmbienteProducaoProduto.Id.TryParseReferencia())
                                                                                                                .SetarImpressoraReferencia(u.AmbienteProducaoCardapio.Id.TryParseReferencia())
                                                                                                                .SetarNumeroMesa(u.NumeroMesa)
                                                                                                                .SetarNumeroMesaConta(u.NumeroMesaConta)
                                                                                                                .SetarObservacoes(u.Observacoes)
                                                                                                                .SetarPessoaNome(u.PessoaNome)
                                                                                                                .SetarQuantidade(u.Quantidade)
                                                                                                                .SetarUnidade(u.Unidade)
                                                                                                                .SetarValorUnitario(u.ValorUnitario)
                                                                                                                .SetarDelivery(u.Delivery)
                                                                                                                .SetarComponentesRemovidos(u.ComponentesRemovidos)
                                                                                                                .SetarSenha(u.Senha)
                                                                                                                .SetarTituloAutoAtendimento(u.TituloAutoAtendimento)
                                                                                                                .Criar<ItemPedidoRestaurante>());

            }

            _itemPedidoRestauranteRepositoryWrite.UpdateAsync(itensPedidoSalvar);
            // Notifies listeners, keyed by the user's company, that the order items changed.
            _eventPublisher.Publish(new AtualizarItensPedidosRequest(usuarioIdentity.IdEmpresa));

        }

        /// <summary>
        /// Returns each table number once, even when the table has several items pending closing.
        /// </summary>
        public IEnumerable<long> ObterNumerosMesasPendentesFechamento(string idEmpresa)
        {
            var numerosMesasSituacaoPendenteFechamento = _itemMesaContaRepositoryRead.Find(ItemMesaContaSpecification.PorSituacaoPendenteFechamento(EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa))).Select(x => x.NumeroMesaConta).Distinct();
            return numerosMesasSituacaoPendenteFechamento;
        }

        /// <summary>
        /// Splitting must happen first, because the closing overload receives exactly the items to
        /// close, including any newly split ones.
        /// </summary>
        public async Task<IEnumerable<ItemMesaContaDto>> FecharItensMesasContas(IEnumerable<ItemMesaContaParcialDto> itensMesasContasParciais, string idEmpresa, string nomeUsuario)
        {
            var itensMesaContaImportar = await GerarItensMesaContaImportacaoParcialQuantidade(itensMesasContasParciais);
            var itensMesasContasFechados = await FecharItensMesasContas(itensMesaContaImportar, idEmpresa, nomeUsuario);

            return RestauranteProjection.ProjectedAsCollectionDto(itensMesasContasFechados);
        }

        /// <summary>
        /// Em uma possibilidade o usuário resolve selecionar apenas alguns itens para cada produto, quando isso acontecer, esse método vai fazer a
        /// marração das quantidade que devem ser importadas parcialmente para a NFC-e
        /// </summary>
        /// <param name="itensMesasContasParciais"></param>
        private async Task<IEnumerable<ItemMesaConta>> GerarItensMesaContaImportacaoParcialQuantidade(IEnumerable<ItemMesaContaParcialDto> itensMesasContasParciais)
        {
            // O objetivo deste metodo é rateiar a quantidade de cada item passada por parametro que tem um valor na propriedade Importar
            var itensMesaConta = _itemMesaContaRepositoryRead.GetIn(x => x.Id, itensMesasContasParciais.Select(i => HelperObjectId.TryParseReferencia(i.ItemMesaContaReferencia)));

            // itensMesaContaImportar collects the items to close. itensMesaContaSalvar collects
            // only the items touched by a split, which need persisting.
            var itensMesaContaImportar = new List<ItemMesaConta>();
            var itensMesaContaSalvar = new List<ItemMesaConta>();
            foreach (var itemMesaConta in itensMesaConta)
            {

                // The DTO is matched by comparing its reference string with the entity id rendered
                // as a string.
                var itemMesaContaDto = itensMesasContasParciais.FirstOrDefault(i => i.ItemMesaContaReferencia.Equals(itemMesaConta.Id.ToString()));
                if (itemMesaConta.ItemBase)
                {
                    // For a base item, a selected quantity of 0 is treated as 1, so a base item is
                    // always imported with at least one unit.
                    if (itemMesaContaDto.Quantidade.Equals(0))
                    {
                        itemMesaContaDto.Quantidade = 1;
                    }
                }

                // Example: an item holding 3 units with 3 selected is imported whole and nothing
                // is saved. With 2 selected, the else branch runs instead.
                if (itemMesaContaDto.Quantidade.Equals(itemMesaConta.Quantidade))
                {
                    itensMesaContaImportar.Add(itemMesaConta);
                }
                else
                {
                    // Asks the entity for a new item carrying the selected quantity. That new item
                    // is imported, and both it and the original are queued for saving.
                    var item = itemMesaConta.GerarItemMesaContaImportacaoParcialQuantidade(itemMesaContaDto.Quantidade);
                    itensMesaContaImportar.Add(item);

                    itensMesaContaSalvar.Add(item);
                    itensMesaContaSalvar.Add(itemMesaConta);

                }

            }

            // Writes happen only when at least one split occurred; whole-quantity selections leave
            // the database untouched.
            if (itensMesaContaSalvar.Any())
            {
                await _itemMesaContaRepositoryWrite.UpdateAsync(itensMesaContaSalvar);
                await _registroPafEcfRepositoryWrite.SalvarRegistrosS(itensMesaContaSalvar);
            }

            return itensMesaContaImportar;
        }

        public async Task SalvarMesaContaCredito(MesaContaCreditoDto mesaContaCreditoDto, string idEmpresa, string nomeUsuario)
        {
            // Maps the DTO to a credit entity stamped with the company and user names given.
            var mesaContaCredito = RestauranteProjection.Morfar(mesaContaCreditoDto, idEmpresa, nomeUsuario);
            await SalvarMesaContaCredito(mesaContaCredito);
        }

        private async Task SalvarMesaContaCredito(MesaContaCredito mesaContaCredito)
        {
            // A null mapping result saves nothing and raises no error.
            if (HelperObject.IsNull(mesaContaCredito))
            {
                return;
            }

            await _mesaContaCreditoRepositoryWrite.UpdateAsync(mesaContaCredito);
        }

        /// <summary>
        /// Finds the company's unused credits for the given tables. When setarComoUtilizados is
        /// true, each credit is marked used and written back before projection, so the returned
        /// DTOs already show the used state. With false, this is a read-only query.
        /// </summary>
        public async Task<IEnumerable<MesaContaCreditoDto>> ObterMesaContaCreditoNaoUtilizado(IEnumerable<long> numerosMesasContas, bool setarComoUtilizados, string idEmpresa)
        {
            var credito = await _mesaContaCreditoRepositoryRead.FindAsync(MesaContaCreditoSpecification.PorCreditoNaoUtilizado(MesaContaCreditoSpecification.PorNumerosMesaConta(EntityBaseEmpresaSpecification<MesaContaCredito>.PorEmpresa(idEmpresa), numerosMesasContas)));
            if (setarComoUtilizados)
            {
                foreach (var cred in credito)
                {
                    cred.SetarCreditoUtilizado();
                }
                _mesaContaCreditoRepositoryWrite.Update(credito);
            }

            return RestauranteProjection.ProjectedAsCollectionDto(credito);
        }

        /// <summary>
        /// Limits the search to used credits of one table within the given dates, then orders them
        /// newest first by DataHora before projecting them as reversal items.
        /// </summary>
        public async Task<IEnumerable<ItemEstornarMesaContaCreditoDto>> ObterMesaContaCreditoUtilizadoPorPeriodoENumeroMesaConta(long numeroMesaConta, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            var credito = await _mesaContaCreditoRepositoryRead.FindAsync
                (MesaContaCreditoSpecification.PorCreditoUtilizado
                (MesaContaCreditoSpecification.PorPeriodo
                (MesaContaCreditoSpecification.PorNumeroMesaConta
                (EntityBaseEmpresaSpecification<MesaContaCredito>.PorEmpresa(idEmpresa), numeroMesaConta), dataInicial, dataFinal)));

            return RestauranteProjection.ProjectedAsItemEstornarMesaContaCreditoCollectionDto(credito.OrderByDescending(x => x.DataHora));
        }

        /// <summary>
        /// Reverses the used state of the referenced credits so they can be consumed again, then
        /// writes them all in one update.
        /// </summary>
        public void ReabrirCreditosMesasContas(IEnumerable<string> referenciasMesaContaCredito, string idEmpresa)
        {
            var mesaContaCred = _mesaContaCreditoRepositoryRead.GetIn(x => x.Id, referenciasMesaContaCredito.Select(x => HelperObjectId.TryParseReferencia(x)));
            foreach (var mc in mesaContaCred)
            {
                mc.SetarCreditoNaoUtilizado();
            }
            _mesaContaCreditoRepositoryWrite.Update(mesaContaCred);
        }

        /// <summary>
        /// A reference that loads no credit is ignored instead of failing.
        /// </summary>
        public void RemoverMesaContaCredito(string referencia)
        {
            var mesaContaCredito = _mesaContaCreditoRepositoryRead.GetById(HelperObjectId.TryParseReferencia(referencia));
            if (HelperObject.IsNotNull(mesaContaCredito))
            {
                _mesaContaCreditoRepositoryWrite.Delete(mesaContaCredito);
            }
        }

        public void RatearFreteComItensMesaConta(string idEmpresa, long numero, decimal totalFrete)
        {
            // A zero or negative freight leaves the items unchanged.
            if (totalFrete <= 0)
                return;

            // Only items of this table in the Fechada situation receive freight. If none exist,
            // nothing is written.
            var itens = _itemMesaContaRepositoryRead.Find(ItemMesaContaSpecification.PorSituacao(
                                                          ItemMesaContaSpecification.PorNumeroMesaConta(
                                                          EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa),
                                                          numero), SituacaoMesaConta.Fechada));
            if (!itens.Any())
                return;

            RatearFrete(itens, totalFrete);

            _itemMesaContaRepositoryWrite.Update(itens);
        }

        /// <summary>
        /// Spreads valorFrete across the items in proportion to each item's TotalBruto, rounded to
        /// two decimals. The last item takes whatever is left, so the parts add up exactly to
        /// valorFrete.
        /// </summary>
        public void RatearFrete(IEnumerable<ItemMesaConta> itens, decimal valorFrete)
        {
            // A null sequence becomes an empty list, so the sum is 0 and the method returns at the
            // zero check.
            var itensContagem = HelperIEnumerable.ToListEmptyWhenNull(itens);

            var totalBruto = itensContagem.Sum(i => i.TotalBruto);

            // Also prevents the division below when every gross total is 0; in that case the items
            // keep their current freight.
            if (totalBruto == 0)
                return;

            var freteRateado = 0m;
            for (var i = 0; i < itensContagem.Count; i++)
            {
                if (i == itensContagem.Count - 1)
                {
                    // Example: a freight of 10 over three items of gross 1 each gives 3.33 and
                    // 3.33 to the first two. The last item then gets 10 - 6.66 = 3.34.
                    itensContagem[i].SetarFrete(valorFrete - freteRateado);
                }
                else
                {
                    itensContagem[i].SetarFrete(HelperDecimal.ArredondarParaDuasCasasDecimais((itensContagem[i].TotalBruto / totalBruto) * valorFrete));
                    // Accumulates the value read back from Frete, meaning the rounded amount
                    // actually stored, so the remainder stays exact.
                    freteRateado += itensContagem[i].Frete;
                }
            }
        }

        /// <summary>
        /// Loads the closed, already printed items for one PedirMenu number.
        /// </summary>
        public async Task<MesaContaMobileDto> ObterPorNumeroMesaContaPedirMenuJaImpresso(long numeroMesaContaPedirMenu, string idEmpresa)
        {
            var itens = await _itemMesaContaRepositoryRead.FindAsync(ItemMesaContaSpecification.PorJaImpresso(
                ItemMesaContaSpecification.PorSituacao(ItemMesaContaSpecification.PorNumeroMesaContaPedirMenu(
                EntityBaseEmpresaSpecification<ItemMesaConta>.PorEmpresa(idEmpresa), numeroMesaContaPedirMenu), SituacaoMesaConta.Fechada)));

            // The printer and waiter references are made distinct so that each printer and each
            // person is fetched once. Those entities are then passed to the mobile projection
            // alongside the items.
            var idsImpressorasDosItens = itens.Select(x => x.ImpressoraReferencia).Distinct();
            var impressorasDosItens = _impressoraRepositoryRead.GetIn(x => x.Id, idsImpressorasDosItens);
            var idsGarcomDosItens = itens.Select(x => x.GarcomReferencia).Distinct();
            var garconsDosItens = _pessoaRepositoryRead.GetIn(x => x.Id, idsGarcomDosItens);

            var mesaContaMobile = new MesaContaMobileDto()
            {
                Itens = RestauranteProjection.ProjectedAsCollectionMobileDto(itens, impressorasDosItens, garconsDosItens)
            };
            return mesaContaMobile;
        }

        /// <summary>
        /// Registra este entregador para vincula suas entregas
        /// </summary>
        /// <param name="entregador"></param>
        public async Task RegistrarEntregador(string idEmpresa, EntregadorDto entregador)
        {
            // Adds a new delivery-person record on every call, linking the company, the PedirMenu
            // number, and the delivery person's document and name.
            await _itemMesaContaEntregadorRepositoryWrite.AddAsync(
                new ItemMesaContaEntregador(idEmpresa.TryParseReferencia()
                , entregador.NumeroMesaContaPedirMenu
                , entregador.Documento
                , entregador.Nome));
        }
    }
}
