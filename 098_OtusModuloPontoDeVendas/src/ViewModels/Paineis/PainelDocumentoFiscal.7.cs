/*
 * Imports a restaurant table or account into the fiscal document, as one partial piece of the
 * panel class. Items are grouped first, and the document is opened if allowed. Products and
 * printers are then loaded in bulk, and each item is built and sold through the emitter service.
 * After that, the code applies whole-document cancellation, promotional messages, the consumer,
 * delivery freight, the discount and courier data to PreDocumentoFiscal. The consumer must be
 * indicated before the delivery block, because that block reads Consumidor to decide whether
 * courier data is recorded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        /// <summary>
        /// Being async void, callers cannot await it, and any exception not caught inside leaves
        /// the method after the finally block runs.
        /// </summary>
        public async void EmitirDocumentoFiscal(IEnumerable<ItemMesaContaDto> itens)
        {
            // Stays true for the whole import and is cleared in the finally block, so it resets
            // even if a step throws.
            _importandoParaDocumentoFiscal = true;

            try
            {
                //Propriedade utilizada para que seja possível trafegar itens que já foram vendidos
                var itensMesaContaDto = AgruparItensMesaConta(itens);
                //Deverá ser tratado registros de documento fiscal existente ou não
                if (PodeAbrir())
                {
                    // Opening happens before any item is sold, because ExecutarVenda below needs
                    // an open document.
                    ExecutarAbertura();
                }

                // ObjectId.Parse throws on a reference that is not a valid ObjectId; that happens
                // outside the per-item try, so the import stops there.
                var idList = itensMesaContaDto.Select(x => MongoDB.Bson.ObjectId.Parse(x.ProdutoServicoEmpresaReferencia));
                // All products are fetched in one query and matched per item below by comparing
                // the Id string with the item's reference.
                var produtoServicoEmpresaLista = await ProdutoServicoEmpresaRepositoryRead.AggregateIn(idList);

                // Both the item-level and the product-level printer references are collected and
                // de-duplicated so one query loads every printer that any item may need.
                var impressoraReferencaList =
                    itensMesaContaDto.Select(i => i.ImpressoraReferencia.TryParseReferencia())
                        .Union(itensMesaContaDto.Select(i => i.ImpressoraProdutoReferencia.TryParseReferencia()))
                        .Distinct();

                var impressoras = ImpressoraRepositoryRead.GetIn<MongoDB.Bson.ObjectId>(m => m.Id, impressoraReferencaList);

                foreach (var item in itensMesaContaDto)
                {
                    // The seller is resolved per item, so items of one table can be sold by
                    // different sellers.
                    var vendedorLocal = ObterVendedorItemMesaConta(item);

                    // A reference with no matching product yields null here, which is then passed
                    // on to the factory.
                    var produtoServicoEmpresa = produtoServicoEmpresaLista.FirstOrDefault(x => x.Id.ToString().Equals(item.ProdutoServicoEmpresaReferencia));

                    // The item's own printer wins; only when ImpressoraReferencia is empty is the
                    // product's default printer used.
                    var produtoServicoLocal = FluentFactory<ProdutoServicoLocalFactory>.Init()
                        .ComProdutoServicoEmpresa(produtoServicoEmpresa)
                        .ComImpressora(item.ImpressoraReferencia.IsNullOrEmpty() ? impressoras.FirstOrDefault(x => x.Id.Equals(item.ImpressoraProdutoReferencia.TryParseReferencia())) : impressoras.FirstOrDefault(x => x.Id.Equals(item.ImpressoraReferencia.TryParseReferencia())))
                        .ComComponentesRevemovidos(ComponenteProjection.MorfarCollection(item.ComponentesRemovidos))
                        .Criar();

                    ItemDocumentoFiscal itemDocumentoFiscal;

                    // Services take the table quantity directly, while products go through the
                    // restaurant composition, which may reject the item.
                    if (produtoServicoLocal.Is<ServicoLocal>())
                    {
                        produtoServicoLocal.SetarQuantidade(item.Quantidade);

                        // With an ECF emitter a zero unit price is replaced by 0.01; for example,
                        // a free side item priced 0 is sold at 0.01, while other emitters keep 0.
                        itemDocumentoFiscal = FluentFactory<ItemDocumentoFiscalFactory>.Init()
                                                                                            .ComProdutoServicoLocal(produtoServicoLocal)
                                                                                            .Criar()
                                                                                            .ComVendedor(vendedorLocal)
                                                                                            .ComPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto)
                                                                                            .ComPrecoItemMesaConta(_emissorService.Is<EcfService>() && item.ValorUnitario == decimal.Zero ? 0.01M : item.ValorUnitario)
                                                                                            .ComItemMesaContaReferencia(item.Id)
                                                                                            .ComItensMesaContaReferencia(item.ItensAgrupados.ToListEmptyWhenNull())
                                                                                            .ComDepartamentoReferencia(item.DepartamentoReferencia);
                    }
                    else
                    {
                        // A base item contributes quantity 0 to stock processing; for example, a
                        // base item with quantity 3 is sold with quantity 0 and sends 3 to
                        // production printing, and a normal item of 3 is sold as 3 with 0 printed.
                        var estoque = produtoServicoLocal.To<ProdutoLocal>()?.ProcessarComposicaoRestaurante(item.ItemBase ? 0 : item.Quantidade, Seletor);

                        // A null result, from stock processing or from the cast to ProdutoLocal,
                        // skips this item entirely without selling it.
                        if (estoque.IsNull()) continue;

                        itemDocumentoFiscal = (FluentFactory<ItemDocumentoFiscalFactory>.Init()
                                                                                            .ComProdutoServicoLocal(produtoServicoLocal)
                                                                                            .Criar()
                                                                                            .To<ItemDocumentoFiscalProduto>())
                                                                                            .ComEstoque(estoque)
                                                                                            .ComPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto)
                                                                                            .ComVendedor(vendedorLocal)
                                                                                            .ComPrecoItemMesaConta(_emissorService.Is<EcfService>() && item.ValorUnitario == decimal.Zero ? 0.01M : item.ValorUnitario)
                                                                                            .ComItemMesaContaReferencia(item.Id)
                                                                                            .ComItensMesaContaReferencia(item.ItensAgrupados.ToListEmptyWhenNull())
                                                                                            .ComDepartamentoReferencia(item.DepartamentoReferencia)
                                                                                            .ComQuantidade(item.ItemBase ? 0 : item.Quantidade)
                                                                                            .ComQuantidadeImprimirAmbienteProducao(item.ItemBase ? item.Quantidade : 0);
                    }

                    // Each item has its own try, so a failure shows the exception and the loop
                    // moves on to the next item.
                    try
                    {
                        ExecutarVenda(itemDocumentoFiscal);

                        // A cancelled item is still sold first, so it exists on the emitter and in
                        // the panel before being cancelled in both.
                        if (item.Cancelado)
                        {
                            _emissorService.CancelarItem(itemDocumentoFiscal.NumeroItem);
                            itemDocumentoFiscal.Cancelar();
                        }

                        // Additional items tied to this table item are sold after it, with the
                        // same seller.
                        await VenderAdicional(item, vendedorLocal);
                    }
                    catch (Exception ecf)
                    {
                        ecf.ShowLastException();
                    }
                }

                //Caso todos os itens tenha sido cancelados, cancela-se o documento fiscal também
                if (itensMesaContaDto.All(x => x.Cancelado))
                {
                    // All returns true when every item is cancelled, and also when the list is
                    // empty; the document is then cancelled and the messages, consumer, freight
                    // and discount steps are skipped.
                    ExecutarCancelamento();
                    return;
                }

                // The first item supplies the numbers for the promotional message, on the
                // assumption that all items share one table or account.
                var itemMesaContaDto = itensMesaContaDto.FirstOrDefault();
                Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(MensagensPromocionais.MesaContaMensagemPromocional.Criar()
                                                                                                                                    .ComCer(itemMesaContaDto.Cer)
                                                                                                                                    .ComCoo(itemMesaContaDto.Coo)
                                                                                                                                    .ComNumeroMesaConta(itemMesaContaDto.NumeroMesaConta)
                                                                                                                                    .ComNumeroSequencialEcf(itemMesaContaDto.NumeroSequencialEcf));

                // A self-service title adds a second message that shows the table number as the
                // order password.
                if (itensMesaContaDto.FirstOrDefault().TituloAutoAtendimento.ToLower().Contains("autoatendimento"))
                    Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(MensagensPromocionais.AutoAtendimentoPedidoMensagemPromocional.Criar().ComSenhaAutoAtendimento(itensMesaContaDto.FirstOrDefault().NumeroMesaConta));

                if (HelperObject.IsNotNull(itensMesaContaDto))
                {
                    // Only items with a CPF or a name count, grouped by CPF; for example, two
                    // items with CPF A and one with CPF B give two groups, and no consumer is set.
                    var consumidorList = itensMesaContaDto.Where(x => !x.PessoaCpf.IsNullOrEmpty() || !x.PessoaNome.IsNullOrEmpty())
                        .GroupBy(x => x.PessoaCpf)
                        .ToList();

                    // With exactly one group, the consumer data is taken from the first item of
                    // the whole list, not from the group.
                    if (consumidorList.Count == 1)
                    {
                        if (!itemMesaContaDto.PessoaId.IsObjectIdDefaultOrEmpty())
                        {
                            // A registered person is loaded from the repository, and the client
                            // DTO is refreshed through the person service before the consumer is
                            // indicated.
                            var pessoaCadastrada = _pessoaRepositoryRead.GetOneBy<MongoDB.Bson.ObjectId>(x => x.Id, itemMesaContaDto.PessoaId.TryParseReferencia());

                            var consumidorLocal = ConsumidorLocal.Criar()
                                .ComPessoa(pessoaCadastrada)
                                .ComFuncAtualizarClienteDto(() => _service.Canal<IPessoaModuleService, ClienteDto>(service => service.ObterClienteDto(pessoaCadastrada.Id.ToString())));

                            consumidorLocal.AtualizarClienteDto();

                            IndicarConsumidor(consumidorLocal);
                        }
                        else
                        {
                            // Without a registered id, an ad-hoc consumer is built, named "Cliente
                            // Consumidor" when no name was given, with the municipality and
                            // address of the selected company profile.
                            var consumidor = Consumidor.Criar()
                                .ComNome(string.IsNullOrEmpty(itensMesaContaDto.FirstOrDefault().PessoaNome) ? "Cliente Consumidor" : itensMesaContaDto.FirstOrDefault().PessoaNome)
                                .ComDocumento(itensMesaContaDto.FirstOrDefault().PessoaCpf)
                                .ComMunicipio(SessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Municipio.CodigoIbge)
                                .ComEndereco(SessaoService.Sessao.Perfis.ItemSelecionado.Empresa.EnderecoToText)
                                .Build();

                            IndicarConsumidor(ConsumidorLocal.Criar().ComPessoa(consumidor));
                        }
                    }
                }

                //Se existir pedido criado pelo delivery, então será eligível a taxa de entrega
                if (itensMesaContaDto.Any(item => item.CriadoPeloDelivery))
                {
                    // Delivery freight and courier data apply only to CF-e, NFC-e and sale-record
                    // emitters; other emitters ignore them.
                    if (_emissorService.Is<ICFeService>() || _emissorService.Is<INfceService>() || _emissorService.Is<IRegistroVendaService>())
                    {
                        //Obtém os Valores de entrega dos Delivery criados
                        var deliveries = await _service.Canal<IDeliveryModuleService, Task<IEnumerable<EntregaDeliveryDto>>>(service => service.ObterDeliveries(itensMesaContaDto.Where(item => item.CriadoPeloDelivery).Select(item => item.NumeroMesaConta).ToArray()));

                        //Apresentar Mensagem de notificação de taxa de entrega
                        decimal valorTaxaEntregaDeliveryList = 0;
                        // The operator is asked once per delivery that has freight, and only
                        // accepted values are summed; for example, deliveries with 5.00 and 7.00
                        // where only the first is accepted give 5.00.
                        foreach (var delivery in deliveries.Where(item => item.TotalFrete > 0))
                        {
                            if (DialogoFactory.MostrarDialogoSimNao(string.Format("Deseja adicionar o valor de entrega, referente ao Delivery nº {0}, ao total do documento fiscal?", delivery.Numero)) == MessageBoxResult.Yes)
                            {
                                valorTaxaEntregaDeliveryList += delivery.TotalFrete;
                            }
                        }

                        // Nothing is set when every prompt is declined or no delivery has freight.
                        if (valorTaxaEntregaDeliveryList > 0)
                        {
                            // The freight is recorded with code 1 and the accepted total.
                            PreDocumentoFiscal.SetarFrete(new CodigoDescricaoDto { Codigo = 1 }, valorTaxaEntregaDeliveryList);
                        }

                        //Define os dados do entregador do frete caso só haja um delivery
                        if (deliveries.Count() == 1 && deliveries.First().Entregador.IsExactlyObject<PessoaDto>() && Consumidor.IsNotNull() && !Consumidor.Documento.IsNullOrEmpty())
                        {
                            // Courier data is recorded only when there is a single delivery, its
                            // courier is exactly a PessoaDto, and the consumer indicated above has
                            // a document.
                            PreDocumentoFiscal.SetarDadosEntregador(DocumentosFiscaisEletronicos.IndicadorIntermediador.PlataformaDelivery, deliveries.First().Entregador.CpfCnpj, deliveries.First().Entregador.Nome, EnderecoProjection.Morfar(deliveries.First().Entregador.EnderecoPrincipal));
                        }
                    }
                }

                //Valor da taxa de entrega para delivery criado pelo [autoatendimento - Restaurante]
                if (itensMesaContaDto.Sum(item => item.Frete) > 0)
                {
                    // This freight comes from the items themselves, for self-service restaurant
                    // orders, and is handled apart from the delivery block.
                    if (_emissorService.Is<ICFeService>() || _emissorService.Is<INfceService>() || _emissorService.Is<IRegistroVendaService>())
                    {
                        decimal valorTaxaEntregaAutoAtendimentoRestaurante = 0;
                        // A single question covers the summed Frete of all items; for example,
                        // items with 3.00 and 2.00 give 5.00 when accepted and nothing when
                        // declined.
                        if (DialogoFactory.MostrarDialogoSimNao("Deseja adicionar o valor de entrega no total do documento fiscal?") == MessageBoxResult.Yes)
                        {
                            valorTaxaEntregaAutoAtendimentoRestaurante = itensMesaContaDto.Sum(item => item.Frete);
                        }

                        if (valorTaxaEntregaAutoAtendimentoRestaurante > 0)
                        {
                            PreDocumentoFiscal.SetarFrete(new CodigoDescricaoDto { Codigo = 1 }, valorTaxaEntregaAutoAtendimentoRestaurante);
                        }
                    }
                }

                //Valor do desconto desde o pedirmenu calculado no [autoatendimento - Restaurante]
                if (itensMesaContaDto.Sum(item => item.DescontoPedirMenu) > 0)
                {
                    if (_emissorService.Is<ICFeService>() || _emissorService.Is<INfceService>() || _emissorService.Is<IRegistroVendaService>())
                    {
                        // The summed menu discount is added to the document's current discount;
                        // for example, a current 2.00 plus 3.00 sets 5.00, and Math.Abs keeps the
                        // stored value non-negative.
                        var diferenca = itensMesaContaDto.Sum(item => item.DescontoPedirMenu);
                        if (diferenca > 0)
                        {
                            PreDocumentoFiscal.SetarAcrescimoDesconto(Desconto.Criar().ComValor(Math.Abs(PreDocumentoFiscal.Desconto + diferenca)));
                        }
                    }
                }

                //Caso existam mesas/contas do PedirMenu importadas, processa as informações do entregador
                if (PreDocumentoFiscal.NumerosMesasContasClientesPedirMenuImportadas?.Any() == true)
                {
                    // The continuation records courier data only when the call did not fault and
                    // returned a result; a failed call leaves the document unchanged, and the
                    // address is left null.
                    await _service.Canal<IRestauranteModuleService, Task<EntregadorDto>>(service => service.ObterDadosEntregador(PreDocumentoFiscal.NumerosMesasContasClientesPedirMenuImportadas)).ContinueWith(task =>
                    {
                        if (!task.IsFaulted && task.Result.IsNotNull())
                        {
                            PreDocumentoFiscal?.SetarDadosEntregador(DocumentosFiscaisEletronicos.IndicadorIntermediador.PlataformaDelivery, task.Result.Documento, task.Result.Nome, null);
                        }
                    });
                }
            }
            finally
            {
                // Clearing the flag here happens on every exit path, including the early return
                // after cancellation.
                _importandoParaDocumentoFiscal = false;
            }
        }
    }
}
