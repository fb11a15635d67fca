/*
 * Turns sales data from outside the register into items of the fiscal document being built in this
 * panel: add-ons of a table/tab item, and whole delivery orders (PedidoIfoodDto). For an order,
 * EmitirDocumentoFiscal sets the consumer, opens the document if allowed, resolves each order line
 * to a registered product through menu, quick-menu or EAN lookups, and sells it through
 * ExecutarVenda and the emitter service (_emissorService). It then adds the delivery fee, the net
 * surcharge or discount, NFC-e delivery data, payments and observations to PreDocumentoFiscal. The
 * _importandoParaDocumentoFiscal flag stays true for the whole import and is cleared in a finally
 * block.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Auxiliares.Cardapios;
using MelriRa.Application.Main.Dto.Auxiliares.ContaCorrente;
using MelriRa.Application.Main.Dto.Auxiliares.MenusRapido;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Auxiliares.Taxas;
using MelriRa.Application.Main.Dto.Auxiliares.Vendedores;
using MelriRa.Application.Main.Dto.CadastrosBasicoDto.Pessoas.Consumidores;
using MelriRa.Application.Main.Dto.ComercialDto.TiposCondicaoPagamento;
using MelriRa.Application.Main.Dto.FiscalDto.DocumentosFiscais;
using MelriRa.Application.Main.Dto.FiscalDto.DocumentosFiscais.Modelos.FP.NFCe;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Queries;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.FluxoCaixaAgg.ContaCorrente;
using MelriRa.Domain.Main.ORMaps.CadastrosBasicoOrMap.Agregates.CondicaoPagamentosOrMap.Agregate.TipoCondicaoPagamentosOrMaps;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MongoDB.Bson;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.Util;
using Otus.Modulo.PontoDeVendas.ViewModels.Forms;
using Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.Comandos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>,
                                                 IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        /// <summary>
        /// Sells every add-on of a table/tab item as its own fiscal item, tied to the same seller
        /// and department as the parent item.
        /// </summary>
        public async Task VenderAdicional(ItemMesaContaDto itemMesaContaDto, VendedorLocal vendedorLocal)
        {
            // Parsing each reference as an ObjectId lets every add-on product be loaded in one
            // batch query, not one query per add-on.
            var adicionais = itemMesaContaDto.Adicionais.Select(x => ObjectId.Parse(x.ProdutoEmpresaReferencia));
            var produtoServicoEmpresaLista = await ProdutoServicoEmpresaRepositoryRead.AggregateIn(adicionais);
            foreach (var itemAdicional in itemMesaContaDto.Adicionais)
            {
                // Matches by the string form of the Id, because the add-on keeps its product
                // reference as text.
                var produtoServicoEmpresa = produtoServicoEmpresaLista.FirstOrDefault(x => x.Id.ToString().Equals(itemAdicional.ProdutoEmpresaReferencia));
                var produtoServicoLocal = ProdutoServicoLocalFactory.Init().ComProdutoServicoEmpresa(produtoServicoEmpresa).Criar();
                // Add-on quantity scales with the parent item, e.g. 2 add-ons per item on an item
                // sold 3 times gives 6.
                var quantidadeAdicional = itemAdicional.Quantidade * itemMesaContaDto.Quantidade;
                var estoque = produtoServicoLocal.To<ProdutoLocal>()?.ProcessarComposicaoRestaurante(quantidadeAdicional, Seletor);
                // A null stock result skips the add-on without any message. This happens when the
                // product is not a ProdutoLocal (the ?. yields null) or when composition
                // processing returns null.
                if (estoque.IsNull())
                {
                    continue;
                }
                // The item price comes from the table/tab add-on, not from the product register.
                // For an ECF emitter, a zero-priced add-on is registered at 0.01 instead of 0.
                var itemDocumentoFiscal = ItemDocumentoFiscalFactory.Init().ComProdutoServicoLocal(produtoServicoLocal).Criar()
                                                                                .To<ItemDocumentoFiscalProduto>()
                                                                                .ComEstoque(estoque)
                                                                                .ComPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto)
                                                                                .ComVendedor(vendedorLocal)
                                                                                .ComPrecoItemMesaConta(
                                                                                        _emissorService.Is<EcfService>() &&
                                                                                        itemAdicional.PrecoUnitario == 0
                                                                                            ? 0.01m
                                                                                            : itemAdicional.PrecoUnitario
                                                                                                    )
                                                                                .ComDepartamentoReferencia(itemMesaContaDto.DepartamentoReferencia);
                ExecutarVenda(itemDocumentoFiscal);
                // A cancelled parent item still has its add-ons sold first and then cancelled, in
                // the emitter by item number and on the local item. Cancelling requires the
                // NumeroItem that ExecutarVenda assigned.
                if (itemMesaContaDto.Cancelado)
                {
                    _emissorService.CancelarItem(itemDocumentoFiscal.NumeroItem);
                    itemDocumentoFiscal.Cancelar();
                }
            }
        }

        /// <summary>
        /// Imports a whole delivery order into the open fiscal document. Failures while selling a
        /// single line are shown and skipped; the rest of the order continues.
        /// </summary>
        public async void EmitirDocumentoFiscal(PedidoIfoodDto pedidoIfoodDto)
        {
            // Marks that an import is running. The finally block resets it even if the import
            // throws.
            _importandoParaDocumentoFiscal = true;
            try
            {
                // The delivery address is resolved once and used twice: for the consumer here and
                // for the NFC-e delivery data at the end.
                var enderecoEntrega = ObterEnderecoEntregaIfood(pedidoIfoodDto);
                // A consumer is only set when the order has a customer name.
                if (!string.IsNullOrEmpty(pedidoIfoodDto.NomeCliente))
                {
                    var consumidorEnvio = Consumidor.Criar()
                                                    .ComNome(pedidoIfoodDto.NomeCliente)
                                                    .ComDocumento(pedidoIfoodDto.DocumentoCliente);
                    if (enderecoEntrega.IsNotNull())
                    {
                        consumidorEnvio.ComEndereco(enderecoEntrega);
                    }
                    else
                    {
                        // Without a usable structured address, the consumer gets the municipality
                        // IBGE code of the selected company and the order address as free text.
                        consumidorEnvio.ComMunicipio(SessaoService.Sessao.Perfis.ItemSelecionado.Empresa.Municipio.CodigoIbge)
                                       .ComEndereco(pedidoIfoodDto.Entrega.Endereco.ToText);
                    }
                    IndicarConsumidor(ConsumidorLocal.Criar().ComPessoa(consumidorEnvio.Build()));
                }

                if (PodeAbrir())
                {
                    ExecutarAbertura();
                }
                // Order lines reference either a menu item or a quick-menu item, so both
                // catalogues are searched with the same parsed references.
                var cardapioSpecificationItem = CardapioSpecification.PorItensCardapio(EntitySpecification<Cardapio>.All(), pedidoIfoodDto.Itens.Select(item => item.ItemReferencia.TryParseReferencia()));
                var cardapios = CardapioRepositoryRead.Find(cardapioSpecificationItem);
                var itensCardapio = cardapios.SelectMany(cardapio => cardapio.ItensCardapio);

                var menuSpecificationItem = MenuRapidoSpecification.PorItensMenu(EntitySpecification<MenuRapido>.All(), pedidoIfoodDto.Itens.Select(item => item.ItemReferencia.TryParseReferencia()));
                var cardapiosRapidos = MenuRapidoRepositoryRead.Find(menuSpecificationItem);
                var itensMenu = cardapiosRapidos.SelectMany(cardapio => cardapio.ItensMenuRapido);

                var produtoIds = itensCardapio.Select(x => x.ProdutoEmpresaReferencia)
                                        .Concat(itensMenu.Select(x => x.ProdutoEmpresaReferencia));

                // All candidate products from both catalogues are loaded in one batch before the
                // loop.
                var produtoServicoEmpresaLista = await ProdutoServicoEmpresaRepositoryRead.AggregateIn(produtoIds);
                var departamento               = DadosSistema.ObterDepartamentoVenda();

                var itensNaoLocalizados = new List<string>();

                foreach (var item in pedidoIfoodDto.Itens)
                {
                    var itemCardapio = itensCardapio.FirstOrDefault(cardapio => cardapio.Id.Equals(item.ItemReferencia.TryParseReferencia()));
                    var itemMenuRapido = itensMenu.FirstOrDefault(menu => menu.Id.Equals(item.ItemReferencia.TryParseReferencia()));
                    
                    // A quick-menu match takes precedence over a menu match. With neither,
                    // ObjectId.Empty is used, which leaves the EAN lookup below to find the
                    // product.
                    var produtoEmpresaReferencia = itemMenuRapido?.ProdutoEmpresaReferencia ?? itemCardapio?.ProdutoEmpresaReferencia ?? ObjectId.Empty;

                    var produtoServicoEmpresa = produtoServicoEmpresaLista.FirstOrDefault(produtoServicoEmpresa => produtoServicoEmpresa.Id.Equals(produtoEmpresaReferencia))
                                                ?? ObterProdutoIfoodPorCodigo(item.Ean);

                    // Lines that cannot be resolved are collected by description and reported
                    // together after the loop, not sold.
                    if (produtoServicoEmpresa.IsNull())
                    {
                        itensNaoLocalizados.Add(item.Descricao);

                        continue;
                    }

                    // The price is recomputed only when the unit conversion changed the quantity.
                    // For example, 500 converted to 0.5 with Total 30 and TotalAdicionais 5 gives
                    // (30 - 5) / 0.5 = 50. If the conversion gives a quantity of zero or less,
                    // item.Preco is kept, which avoids dividing by zero.
                    var quantidade = ConverterQuantidadeIfood(item.Quantidade, item.Unidade);
                    var preco = quantidade.Equals(item.Quantidade) || quantidade <= decimal.Zero ? item.Preco
                              : (item.Total - item.TotalAdicionais) / quantidade;
                    var produtoServicoLocal = ProdutoServicoLocalFactory.Init().ComProdutoServicoEmpresa(produtoServicoEmpresa).Criar();
                    ItemDocumentoFiscal itemDocumentoFiscal;
                    // Services take the quantity directly and carry no stock. Products go through
                    // restaurant composition, which sets the stock to sell.
                    if (produtoServicoLocal.Is<ServicoLocal>())
                    {
                        produtoServicoLocal.SetarQuantidade(quantidade);
                        itemDocumentoFiscal = ItemDocumentoFiscalFactory.Init().ComProdutoServicoLocal(produtoServicoLocal).Criar()
                            .ComPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto)
                            .ComPrecoItemMesaConta(preco)
                            .ComDepartamentoReferencia(departamento.DepartamentoVendaReferencia);
                    }
                    else
                    {
                        var estoque = produtoServicoLocal.To<ProdutoLocal>()?.ProcessarComposicaoRestaurante(quantidade, Seletor);
                        // A product whose composition yields no stock is reported as not found,
                        // like an unresolved line.
                        if (estoque.IsNull())
                        {
                            itensNaoLocalizados.Add(item.Descricao);

                            continue;
                        }
                        itemDocumentoFiscal = ItemDocumentoFiscalFactory.Init().ComProdutoServicoLocal(produtoServicoLocal).Criar()
                                                                        .To<ItemDocumentoFiscalProduto>()
                                                                        .ComEstoque(estoque)
                                                                        .ComPermitirVenderAcimaDoLimiteDeDesconto(PermitirVenderAcimaDoLimiteDeDesconto)
                                                                        .ComPrecoItemMesaConta(preco)
                                                                        .ComDepartamentoReferencia(departamento.DepartamentoVendaReferencia);
                    }

                    // Each line is sold inside its own try, so an exception from one line is shown
                    // and the loop moves on to the next line.
                    try
                    {
                        ExecutarVenda(itemDocumentoFiscal);

                        // A line discount is applied both in the emitter and on the local item, so
                        // the two stay consistent.
                        if (item.Desconto > decimal.Zero)
                        {
                            _emissorService.AplicarDesconto(itemDocumentoFiscal, item.Desconto);
                            itemDocumentoFiscal.ComDesconto(item.Desconto);
                        }

                        // The line's add-ons are sold right after it, through the VenderAdicional
                        // overload that takes the order line.
                        await VenderAdicional(item);
                    }
                    catch (Exception e)
                    {
                        HelperException.ShowLastException(e);
                    }
                }

                if (itensNaoLocalizados.Any())
                {
                    // Lists every skipped line as "- description", one per line.
                    DialogoFactory.MostrarDialogoConfirma($"Produtos não localizados no cadastro e não lançados no documento:{Environment.NewLine}{string.Join(Environment.NewLine, itensNaoLocalizados.Select(x => $"- {x}"))}");
                }

                // The delivery fee is offered only for NFC-e, sales-record and CF-e emitters. It
                // is added as freight, with code 1 and the Emitente modality, only after the user
                // confirms.
                if (pedidoIfoodDto.TaxaEntrega > decimal.Zero)
                {
                    if (_emissorService.Is<INfceService>() || _emissorService.Is<IRegistroVendaService>()
                        || _emissorService.Is<ICFeService>())
                    {
                        var msg = DialogoFactory.MostrarDialogoSimNao("Deseja adicionar o valor da taxa de entrega ao total do documento fiscal?");
                        if (msg == MessageBoxResult.Yes)
                        {
                            PreDocumentoFiscal.SetarFrete(new CodigoDescricaoDto { Codigo = 1, Descricao = ModalidadeFrete.Emitente.RetornarDescricao() }, pedidoIfoodDto.TaxaEntrega);
                        }
                    }
                }

                // Order-level discounts and surcharges are netted into one adjustment. Line
                // discounts are excluded because they were already applied per item. For example,
                // Descontos 10 with 4 on the lines leaves 6; with Acrescimos 2 the result is 2 - 6
                // = -4, which applies a discount of 4. Acrescimos 9 would give a surcharge of 3,
                // and exactly 0 sets nothing.
                var totalDescontosItens = pedidoIfoodDto.Itens.Sum(x => x.Desconto);

                var descontoFaturaGeral = pedidoIfoodDto.Descontos - totalDescontosItens;

                var valorDescontoAcrescimoAplicar = pedidoIfoodDto.Acrescimos - descontoFaturaGeral;

                if (valorDescontoAcrescimoAplicar < decimal.Zero)
                {
                    PreDocumentoFiscal.SetarAcrescimoDesconto(Desconto.Criar().ComValor(Math.Abs(valorDescontoAcrescimoAplicar)));
                }
                else if (valorDescontoAcrescimoAplicar > decimal.Zero)
                {
                    PreDocumentoFiscal.SetarAcrescimoDesconto(Acrescimo.Criar().ComValor(valorDescontoAcrescimoAplicar));
                }

                // NFC-e delivery data is set after the consumer is set, because it checks that the
                // consumer is valid.
                SetarInformacoesNfcePedidoIfood(pedidoIfoodDto, enderecoEntrega);
                PreDocumentoFiscal.SetarPagamentosIfood(pedidoIfoodDto.Pagamentos.MetodosPagamento);
                PreDocumentoFiscal.SetarObservacaoFormaPagamento(pedidoIfoodDto.Pagamentos.ToText);

                // The same order-number text goes to the document observation, the promotional
                // message of the totals panel and the observation panel.
                var msgEspecialIfood = $"Pedido iFood: {pedidoIfoodDto.Numero}";

                PreDocumentoFiscal.SetarObservacao(msgEspecialIfood);
                PreDocumentoFiscal.SetarMovimentacaoReferenciada(pedidoIfoodDto);
                Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(ObservacaoMensagemPromocional.Criar()
                                                                                                               .ComObservacao(msgEspecialIfood));

                Seletor.Get<PainelObservacao>().Reload(msgEspecialIfood);
            }
            finally
            {
                _importandoParaDocumentoFiscal = false;
            }
        }

        /// <summary>
        /// Builds a structured address from the order, or returns null. This happens when street,
        /// district, city or state is blank, when the CEP has no digits, when no municipality
        /// matches the name and state, or when the EnderecoNacional constructor throws.
        /// </summary>
        private static EnderecoNacional ObterEnderecoEntregaIfood(PedidoIfoodDto pedidoIfoodDto)
        {
            var enderecoIfood = pedidoIfoodDto.Entrega.Endereco;
            // Only the digits of the CEP are kept, so a CEP made only of punctuation counts as
            // empty.
            var cep = enderecoIfood.Cep.ApenasNumeros();
            if (string.IsNullOrWhiteSpace(enderecoIfood.Logradouro) || string.IsNullOrWhiteSpace(enderecoIfood.Bairro)
                || string.IsNullOrWhiteSpace(enderecoIfood.Municipio) || string.IsNullOrWhiteSpace(enderecoIfood.Uf)
                || string.IsNullOrEmpty(cep))
            {
                return null;
            }

            var municipio = MunicipioValueObjectService.ObterMunicipioPorNomeESiglaUF(enderecoIfood.Municipio, enderecoIfood.Uf);
            if (municipio.IsNull())
            {
                return null;
            }
            try
            {
                // A missing number is written as "S/N".
                return new EnderecoNacional(enderecoIfood.Logradouro,
                                                            string.IsNullOrWhiteSpace(enderecoIfood.Numero) ? "S/N" : enderecoIfood.Numero,
                                                            enderecoIfood.Complemento, enderecoIfood.Bairro, cep,
                                                            municipio);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fills the NFC-e presence, intermediary and delivery-person data. It does this only for
        /// an NFC-e emitter, a delivery-type order, a resolved address and a consumer marked valid;
        /// otherwise it leaves the document unchanged.
        /// </summary>
        private void SetarInformacoesNfcePedidoIfood(PedidoIfoodDto pedidoIfoodDto, EnderecoNacional enderecoEntrega)
        {
            if (_emissorService.IsNot<INfceService>() || pedidoIfoodDto.Tipo != TipoPedidoIfood.Delivery || enderecoEntrega.IsNull()
                || PreDocumentoFiscal.Consumidor?.Valido != true)
            {
                return;
            }

            PreDocumentoFiscal.SetarIndicadorPresencaComprador(procPresenca: 4);

            // The merchant id comes from the output configuration. Any missing link in the ?.
            // chain gives null, and then no intermediary data is set.
            var merchantId = DadosSistema.ConfiguracaoDto?.Saida.Ifood.MerchantId.Valor;

            if (!string.IsNullOrWhiteSpace(merchantId))
            {
                // Informação do intermediador da transação
                PreDocumentoFiscal.SetarDadosIntermediadorTransacao(indIntermed: IndicadorIntermediador.Terceiro, "14380200000121", merchantId);
            }

            // When the order says "IFOOD" delivers, only the courier name from the order is
            // recorded, with an empty document. Otherwise a registered person is chosen through
            // SelecionarEntregadorPedidoIfood, and their CPF/CNPJ, name and main address are used.
            if ("IFOOD".Equals(pedidoIfoodDto.Entrega.ResponsavelEntrega))
            {
                if (!string.IsNullOrWhiteSpace(pedidoIfoodDto.NomeEntregador))
                {
                    // Informação do entregador intermediação da transação
                    PreDocumentoFiscal.SetarDadosEntregador(indIntermed: IndicadorIntermediador.OperacaoSemIntermediador, string.Empty, pedidoIfoodDto.NomeEntregador);
                }
            }
            else
            {
                var pessoaEntrega = SelecionarEntregadorPedidoIfood(pedidoIfoodDto);
                if (pessoaEntrega.IsNotNull())
                {
                    // Informação do entregador intermediação da transação
                    PreDocumentoFiscal.SetarDadosEntregador(indIntermed: IndicadorIntermediador.OperacaoSemIntermediador, pessoaEntrega.CpfCnpj, pessoaEntrega.Nome, pessoaEntrega.Carteira?.EnderecoPrincipal);
                }
            }
        }
    }
}
