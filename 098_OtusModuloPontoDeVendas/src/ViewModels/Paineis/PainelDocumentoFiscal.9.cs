/*
 * Imports a saved sales movement into the fiscal document open at the point of sale, item by item.
 * EmitirDocumentoFiscal first passes two gates: a server-side stock check and an overdue-client
 * check that can require a permission. It then sets the consumer, opens the document when it can
 * be opened, and sets the salesperson. It loads the company product records and fuel dispensing
 * records in batches, then builds each fiscal item through factories and sends it to the emitter
 * service. The _importandoParaDocumentoFiscal flag stays set for the whole import and is cleared
 * in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MongoDB.Bson;
using MelriRa.Application.Core;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.FaturamentosCadastros;
using MelriRa.Application.Core.Projections.CadastrosProjection.FaturamentosCadastros.DadosFiscaisProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.SaidaProjection;
using MelriRa.Application.Core.Projections.OperacionaisProjections.NotasFiscaisProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Abstracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.ServicosModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Bases;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ServicosTipo;
using MelriRa.Domain.Main.Projections.CadastrosProjection.FaturamentosCadastros;
using MelriRa.Domain.Main.Projections.CadastrosProjection.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Helpers;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using static Otus.Infraestrutura.Models.DadosSistema;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos.ServicosProjection;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.SaidaProjection.Documentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal
    {
        /// <summary>
        /// Returns before touching the document or the import flag when either validation fails.
        /// The items are emitted one by one, and a failure on one item is shown to the operator
        /// without stopping the loop.
        /// </summary>
        public async void EmitirDocumentoFiscal(MovimentacaoDto movimentacao)
        {
            if (!ValidarQuantidadeEstoque(movimentacao)) return;

            if (!ValidarClienteValorAtraso(movimentacao)) return;

            _importandoParaDocumentoFiscal = true;

            try
            {
                // With conjugated emission on, every item is imported, services included; with it
                // off, service items are dropped. For example, three products and one service with
                // the setting off give three items.
                var itens = ((ConfiguracaoDto.Saida.EmiteDocumentoFiscalConjugado.Valor)
                                ? movimentacao.Itens
                                : movimentacao.Itens.Where(a => a.ProdutoServico.Tipo != TipoProdutoServico.Servico).ToList());

                // Reached when the movement has no items, or has only services while conjugated
                // emission is off. The finally block still clears the import flag after this
                // return.
                if (!itens.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma($@"{movimentacao.TipoText} não possui itens para importar", false);
                    RecuperarFoco();
                    return;
                }

                // The consumer gets a function that fetches the full client DTO from the person
                // service. AtualizarClienteDto calls it at once, so the client data is loaded
                // before IndicarConsumidor uses it.
                var consumidorLocal = ConsumidorLocal.Criar()
                                                     .ComPessoa(movimentacao.Pessoa)
                                                     .ComFuncAtualizarClienteDto(() => _service.Canal<IPessoaModuleService, ClienteDto>(a => a.ObterClienteDto(movimentacao.Pessoa.Id)));

                consumidorLocal.AtualizarClienteDto();

                IndicarConsumidor(consumidorLocal);

                // When PodeAbrir returns false, the import goes on without calling
                // ExecutarAbertura. The import stops only when an opening was attempted and
                // failed.
                if (PodeAbrir() && !ExecutarAbertura(false))
                {
                    return;
                }

                // A null projection means the movement names no salesperson, and the current
                // seller is left as it is.
                var morfarVendedor = PessoaProjection.Morfar(movimentacao.VendedorResponsavel, false);

                if (morfarVendedor != null)
                {
                    IndicarVendedor(VendedorLocal.Criar().ComPessoa(morfarVendedor));
                }

                // Loads all company product records in one query. A reference that is not a valid
                // ObjectId makes ObjectId.Parse throw. No catch handles that here, so only the
                // finally block runs.
                var morfarProdutosServicos = await this.ProdutoServicoEmpresaRepositoryRead.AggregateIn(itens.Select(x => ObjectId.Parse(x.ProdutoServicoEmpresaReferencia)));

                var produtosServicosEmpresa = morfarProdutosServicos;

                // Starts as an empty list, so the per-item lookup below returns null when no
                // dispensing data was fetched.
                IEnumerable<IAbastecimento> abastecimentos = new List<IAbastecimento>();
                // Select keeps one reference per item, including items without a dispensing
                // reference. Because itens already passed the empty check, the fuel service call
                // below runs on each import that gets this far.
                var idsAbastecimentos = itens.Select(i => i.AbastecimentoReferencia);
                if (idsAbastecimentos.Any())
                {
                    var morfar = await _service.Canal<IPostoCombustivelModuleService, Task<IEnumerable<AbastecimentoDto>>>(x => x.ObterAbastecimentosDto(idsAbastecimentos));
                    abastecimentos = AbastecimentoProjection.MorfarCollection(morfar);
                }

                var itensRemovidosImportacao = new List<string>();

                foreach (var item in itens)
                {
                    var vendedorIndidoNoItem = ObterVendedorIndicadoNoItem(item);

                    // Null when the repository did not return a record for this item's reference.
                    var produtoServicoEmpresa = produtosServicosEmpresa.FirstOrDefault(x => x.Id.Equals(ObjectId.Parse(item.ProdutoServicoEmpresaReferencia)));
                    var abastecimento = abastecimentos.FirstOrDefault(x => x.Id.Equals(item.AbastecimentoReferencia));

                    var produtoServicoLocal = FluentFactory<ProdutoServicoLocalFactory>.Init()
                                                                                       .ComSeletor(Seletor)
                                                                                       .ComItemDto(item)
                                                                                       .ComProdutoServicoEmpresa(produtoServicoEmpresa)
                                                                                       .Criar();

                    // Starts as the item's own stock. It may be replaced below by the controlled
                    // stock the operator enters.
                    var estoque = item.Estoque;

                    // Skips product items with normal stock that may not be sold fractionally and
                    // whose quantity has a fractional part. For example, 2.5 % 1 = 0.5 skips the
                    // item and records its description, while 3 % 1 = 0 lets it through.
                    if (produtoServicoLocal.Is<ProdutoLocal>() && produtoServicoLocal.To<ProdutoLocal>().Estoque.IsNormal && !produtoServicoLocal.To<ProdutoLocal>().Estoque.PermiteVendaFracionada && item.Quantidade % 1 != 0)
                    {
                        itensRemovidosImportacao.Add($@"{produtoServicoLocal.Descricao}");
                    }
                    else
                    {
                        produtoServicoLocal.ToDo<ProdutoLocal>(produtoLocal =>
                        {
                            // Applies when the company product uses non-normal (controlled) stock
                            // but the item carries only a plain EstoqueDto. The operator is
                            // prompted, a controlled stock is created for the item quantity, and
                            // the sold controlled stock replaces estoque for the fiscal item.
                            if (produtoServicoEmpresa is ProdutoEmpresa produtoEmpresa && !produtoEmpresa.Estoque.IsNormal && item.Estoque.IsExactlyObject<EstoqueDto>())
                            {
                                DialogoFactory.MostrarDialogoConfirma($@"Informe o estoque vendido para o item {item.ProdutoServico.Descricao}", false);
                                produtoLocal.CriarEstoqueControlado(item.Quantidade);

                                estoque = produtoLocal.ObterEstoqueControladoVendido().ProjectedAsDto();
                            }
                        });

                        // The fiscal item combines the local product or service, the resolved
                        // stock and any fuel dispensing record. It then receives the
                        // discount-limit permission, the department and the item-level salesperson
                        // (null when none is indicated).
                        var itemDocumentoFiscal = FluentFactory<ItemDocumentoFiscalFactory>.Init()
                                                                                           .ComProdutoServicoLocal(produtoServicoLocal)
                                                                                           .ComEstoque(estoque)
                                                                                           .ComAbastecimento(abastecimento)
                                                                                           .Criar()
                                                                                           .ComPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto)
                                                                                           .ComDepartamentoReferencia(item.DepartamentoReferencia)
                                                                                           .ComVendedor(vendedorIndidoNoItem);

                        try
                        {
                            // Stock is checked only for quotes, only for product items, and only
                            // when negative stock is not allowed. Any exception from here to the
                            // end of the block is caught below, so only this item is affected.
                            if (movimentacao.Tipo == TipoMovimentacao.Orcamento && itemDocumentoFiscal is ItemDocumentoFiscalProduto && !ConfiguracaoDto.Saida.PermitirEstoqueNegativo.Valor)
                            {
                                ((ItemDocumentoFiscalProduto)itemDocumentoFiscal).VerificarEstoque(Seletor);
                            }

                            // The item is sold first. The discount, surcharge and cancellation
                            // steps after it act on the already-sold item through the emitter
                            // service.
                            ExecutarVenda(itemDocumentoFiscal);

                            #region Desconto/Acrescimo
                            // Discount wins over surcharge: an item with discount 5 and other
                            // expenses 2 gets only the 5 discount. Each adjustment goes both to
                            // the emitter and to the item model so the two stay in step.
                            if (item.TotalDesconto > decimal.Zero)
                            {
                                _emissorService.AplicarDesconto(itemDocumentoFiscal, item.TotalDesconto);

                                itemDocumentoFiscal.ComDesconto(item.TotalDesconto);
                            }
                            else if (item.TotalOutrasDespesas > decimal.Zero)
                            {
                                _emissorService.AplicarAcrescimo(itemDocumentoFiscal, item.TotalOutrasDespesas);

                                itemDocumentoFiscal.ComAcrescimo(item.TotalOutrasDespesas);
                            }
                            #endregion Desconto/Acrescimo

                            #region Cancelamento no Item

                            // Cancelled items are still sold and then cancelled by their item
                            // number, so they stay in the document as cancelled lines.
                            if (item.Cancelado)
                            {
                                _emissorService.CancelarItem(itemDocumentoFiscal.NumeroItem);

                                itemDocumentoFiscal.Cancelar();
                            }
                            #endregion

                            #region Dados Fiscais Importados

                            itemDocumentoFiscal.CalcularValorIcmsDesonerado(PreDocumentoFiscal);
                            #endregion
                        }
                        catch (Exception e)
                        {
                            // Shows the error with the item's description, and the loop continues
                            // with the next item.
                            HelperException.ShowLastException(e, string.Concat("Item: ", produtoServicoEmpresa.ProdutoServico.Descricao, "."), false);
                        }
                    }
                }

                // With more than one skipped product the plural text is used; with exactly one,
                // the singular text.
                if (itensRemovidosImportacao.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma(itensRemovidosImportacao.Count > 1
                                                              ? $@"Atenção! Os seguintes produtos não foram importados, pois estão configurados para não serem vendidos fracionados:
 {HelperString.LinhasParaTexto(itensRemovidosImportacao.ToArray())}"
                                                              : $@"Atenção! O produto não foi importado, pois está configurado para não ser vendido fracionado:
 {HelperString.LinhasParaTexto(itensRemovidosImportacao.ToArray())}", false);
                }

                if (DadosSistema.IsPaf)
                {
                    // When every imported item is cancelled, the movement is referenced and the
                    // whole document is cancelled. The return also skips the promotional message,
                    // freight and payment steps.
                    if (itens.All(x => x.Cancelado))
                    {
                        PreDocumentoFiscal.SetarMovimentacaoReferenciada(movimentacao);

                        ExecutarCancelamento();

                        return;
                    }

                    // Adds a promotional message carrying the movement number, chosen by movement
                    // type. Entrada adds nothing. InutilizacaoDav returns before the movement is
                    // referenced, and any other type just continues.
                    switch (movimentacao.Tipo)
                    {
                        case TipoMovimentacao.Dav:
                        case TipoMovimentacao.Pedido:
                        case TipoMovimentacao.Orcamento:
                            Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(MensagensPromocionais.DavMensagemPromocional.Criar().ComNumero(movimentacao.Numero));
                            break;
                        case TipoMovimentacao.DavOS:
                            Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(MensagensPromocionais.DavOsMensagemPromocional.Criar().ComNumero(movimentacao.Numero));
                            break;
                        case TipoMovimentacao.PreVenda:
                            Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(MensagensPromocionais.PreVendaMensagemPromocional.Criar().ComNumero(movimentacao.Numero));
                            break;

                        case TipoMovimentacao.Entrada:
                            break;

                        case TipoMovimentacao.InutilizacaoDav:
                            return;
                    }
                }

                PreDocumentoFiscal.SetarMovimentacaoReferenciada(movimentacao);

                // Freight and deliverer data are handled only for orders, or movements from the
                // menu, when the emitter is an NFC-e, sales-register or CF-e service.
                if (movimentacao.Tipo == TipoMovimentacao.Pedido || movimentacao.OrigemPedirMenu)
                {
                    if (_emissorService.Is<INfceService>() || _emissorService.Is<IRegistroVendaService>() || _emissorService.Is<ICFeService>())
                    {
                        if (movimentacao.TotalFrete > decimal.Zero)
                        {
                            // The operator decides whether freight goes into the document total.
                            // The delivery lookup below runs whatever the answer.
                            if (DialogoFactory.MostrarDialogoSimNao("Deseja adicionar o valor de frete ao total do documento fiscal?", false) == MessageBoxResult.Yes)
                            {
                                PreDocumentoFiscal.SetarFrete(movimentacao.ModalidadeFrete, movimentacao.TotalFrete);
                            }

                            var entregas = await _service.Canal<IDeliveryModuleService, Task<IEnumerable<EntregaDeliveryDto>>>(service => service.ObterDeliveries(new[] { movimentacao.Numero }));

                            // Deliverer data is set only when the first delivery has an actual
                            // PessoaDto as deliverer and the client is not the system's default
                            // consumer.
                            if (entregas.Any() && entregas.First().Entregador.IsExactlyObject<PessoaDto>() && movimentacao.Pessoa.Id != DadosSistema.IdClienteConsumidor)
                            {
                                PreDocumentoFiscal.SetarDadosEntregador(IndicadorIntermediador.IntermediadorOuMarketPlace,
                                                                        entregas.First().Entregador.CpfCnpj,
                                                                        entregas.First().Entregador.Nome,
                                                                        EnderecoProjection.Morfar(entregas.First().Entregador.EnderecoPrincipal, false));
                            }
                        }
                    }
                }

                if (!string.IsNullOrEmpty(movimentacao.ResumoFormaPagamentoToText))
                {
                    // The price-table line is omitted when the movement carries the null-object
                    // price table.
                    var textoTabelaPreco = movimentacao.TabelaPreco.IsExactlyObject<TabelaPrecoDtoNull>() ? string.Empty : $@"Tabela de preço: {movimentacao.TabelaPreco.Descricao}
";

                    PreDocumentoFiscal.SetarObservacaoFormaPagamento($@"{textoTabelaPreco}Resumo forma de pgto: {movimentacao.ResumoFormaPagamentoToText}
Resumo espécie pgto: {movimentacao.ResumoEspeciePagamentoToText?.RemoverQuebraDeLinha()}");
                }
            }
            finally
            {
                // Runs on every exit from the try, including the early returns and exceptions, so
                // the flag never stays set after an import.
                _importandoParaDocumentoFiscal = false;
            }
        }

        /// <summary>
        /// Validation happens only for auxiliary documents with stock validation on save. The
        /// service call returns nothing, so a failed check shows up as an exception, which is shown
        /// to the operator and turned into false.
        /// </summary>
        private bool ValidarQuantidadeEstoque(MovimentacaoDto dto)
        {
            try
            {
                if (!dto.IsDocumentoAuxiliar || !ConfiguracaoDto.Saida.ValidarEstoqueAoFaturar.Valor)
                {
                    return true;
                }

                _service.Canal<IMovimentacaoSaidaModuleService>(service=>service.ValidarQuantidadeEstoque(new List<string>{dto.Id}));
                
                return true;
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e,"",false);
                return false;
            }
        }

        private bool ValidarClienteValorAtraso(MovimentacaoDto dto)
        {
            // Skipped for non-auxiliary documents, for the system's reserved consumer, and when
            // the overdue alert setting is off.
            if (!dto.IsDocumentoAuxiliar || dto.Pessoa.ConsumidorReservadoSistema || !ConfiguracaoDto.Saida.AlertarClienteInadimplente.Valor) return true;

            var cliente = _service.Canal<IPessoaModuleService, ClienteDto>(service => service.ObterClienteDto(dto.Pessoa.Id));

            // A client with zero or negative overdue value passes without any prompt.
            if (cliente.ValorEmAtraso <= decimal.Zero) return true;

            // The operator must acknowledge the overdue warning. Any answer other than OK blocks
            // the import.
            if (DialogoFactory.MostrarDialogoConfirmaInformacaoOculta(cliente.AvisoValorEmAtraso, "Situação 1. Verifique!", false) != MessageBoxResult.OK)
            {
                return false;
            }

            // Permission to sell to a client in default is checked. A granted authorization is
            // recorded on the pre-document when one exists, and a null result blocks the import.
            var autorizado = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<Module.PontoDeVenda, Right.PermitirVenderParaInadimplente>();

            if (autorizado.IsNotNull())
            {
                this.PreDocumentoFiscal?.AdicionarAutorizacao(autorizado);
            }

            return autorizado != null;
        }

        /// <summary>
        /// The item's salesperson falls back to its technician. It returns null when neither
        /// projects to a person.
        /// </summary>
        private static VendedorLocal ObterVendedorIndicadoNoItem(ItemDto item)
        {
            var vendedorIndicado = PessoaProjection.Morfar(item.VendedorResponsavel, false);

            if (vendedorIndicado.IsNull())
            {
                vendedorIndicado = PessoaProjection.Morfar(item.TecnicoResponsavel, false);
            }
            if (vendedorIndicado.IsNull()) return null;
            return VendedorLocal.Criar().ComPessoa(vendedorIndicado);
        }

        /// <summary>
        /// The waiter comes from the table-account item's reference. Null is returned when the
        /// reference is empty or no person is found, and an invalid ObjectId makes Parse throw.
        /// </summary>
        private VendedorLocal ObterVendedorItemMesaConta(ItemMesaContaDto itemMesaContaDto)
        {
            if (string.IsNullOrEmpty(itemMesaContaDto.GarcomReferencia)) return null;

            var garcomMesaConta = _pessoaRepositoryRead.GetById(ObjectId.Parse(itemMesaContaDto.GarcomReferencia));

            if (garcomMesaConta.IsNull()) return null;

            return VendedorLocal.Criar().ComPessoa(garcomMesaConta);
        }
    }
}
