/*
 * Drives the closing stages of a sale in the fiscal document panel: totalizing, applying PBM
 * pharmacy results, adding the minimum consumption item and the promotional messages, and
 * cancelling with authorization. Totalizar decides whether totalization may run, settles any
 * Portal Drogaria transaction on a worker thread, and then hands off to ProcessarTotalizacao on
 * the main thread. ProcessarTotalizacao fills the totalization panel's messages, may force a
 * consumer to be chosen, adjusts subtotal or surcharge for freight and finally switches panels.
 * Cancellation asks for confirmation, checks permission and cancels in the background, then
 * reopens the affected tables or accounts. PodeTotalizar and PodeCancelar gate these actions on
 * panel state, the shared _itens collection and the selected left panel.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
    using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
    using MelriRa.Distributed.Wcf.Main.Contracts.ServidoresModulo;
    using MelriRa.Domain.Core;
    using MelriRa.Application.Core.Projections.AuxiliaresProjection;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
    using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.ModelDto;
    using MelriRa.Infrastructure.Crosscutting.Module;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Right;
    using MelriRa.Infrastructure.Crosscutting.ViewModel;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using Infraestrutura.Aggregates;
    using Infraestrutura.Models;
    using Interfaces;
    using Interfaces.EmissaoDocumentoFiscal;
    using MensagensPromocionais;
    using Mvvm;
    using Otus.Infraestrutura.Interfaces;
    using Otus.Infraestrutura.ViewModels.Restaurante;
    using Otus.Modulo.PontoDeVendas.Services;
    using Services;
    using Aggregates;
    using Base;
    using Mensagens.Dialogos;
    using MongoDB.Bson;
    using Panels;

    public partial class PainelDocumentoFiscal : PainelInformacao<PainelDocumentoFiscal, ItemDocumentoFiscal, InformacaoDocumentoFiscal>, IPainelDocumentoFiscal, IAtalhos, IMenuRibbon
    {
        /// <summary>
        ///     Finaliza a tarefa em segundo plano para abastecimento
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="runWorkerCompletedEventArgs"></param>
        private void BwAbastecimentoOnRunWorkerCompleted(object sender, RunWorkerCompletedEventArgs runWorkerCompletedEventArgs)
        {
            // Only a BackgroundWorker sender can be unsubscribed, so any other sender leaves the
            // handlers attached and the loader visible.
            var bgw = sender as BackgroundWorker;
            if (bgw == null)
            {
                return;
            }

            // Detaching both handlers lets the same worker be reused without running this
            // completion twice.
            bgw.DoWork -= BwAbastecimentoOnDoWork;
            bgw.RunWorkerCompleted -= BwAbastecimentoOnRunWorkerCompleted;

            LoaderProcessoService.EsconderLoader();

            // On error the emitter state is not checked again; the exception is only shown.
            if (runWorkerCompletedEventArgs.Error.IsNotNull())
            {
                HelperException.ShowLastException(runWorkerCompletedEventArgs.Error);
                return;
            }

            // Runs only after a successful fueling task, so the emitter state is refreshed with
            // the new data.
            _emissorService.VerificarEstado();
        }
        
        /// <summary>
        /// Awaits the status checks and any Portal Drogaria transaction; when a transaction runs,
        /// totalization itself is dispatched to the main thread from the continuation.
        /// </summary>
        async private Task Totalizar()
        {
            // Becomes true only when the offline check or the offline status query throws, which
            // triggers a second status query below.
            var online = false;
            try
            {
                // The boolean returned by the server call is discarded; the call is made only
                // inside the try, so a failure is caught below.
                _service.Canal<IPdvOfflineModuleService, bool>(service => service.VerificarAtivacaoPdvOffline());

                if (PdvEstadoOffline)
                {
                    await  _emissorService.To<Otus.Modulo.PontoDeVendas.Services.NfceService>()?.ConsultarStatusServicoAsync();
                }
            }
            catch (Exception)
            {
                online = true;
            }

            // Example: if the server call throws while the PDV is not in offline state, online is
            // true and the NFC-e service status is queried here instead.
            if (online && !PdvEstadoOffline)
            {
                await  _emissorService.To<Otus.Modulo.PontoDeVendas.Services.NfceService>()?.ConsultarStatusServicoAsync();
            }

            // Totalization needs an open shift, except in offline state, where the shift check is
            // skipped.
            if (DadosSistema.TurnoAberto || PdvEstadoOffline)
            {
                if (PreDocumentoFiscal.RetornoConsultaPbm?.TipoPbm == TipoPbm.PortalDrogaria)
                {
                    await Task.Run(() =>
                    {
                        // The first argument is true only when the PBM response carries a
                        // non-blank authorization number; all PBM fields are read with null
                        // propagation.
                        return _farmaciaService.EfetivarTransacao( !string.IsNullOrWhiteSpace(PreDocumentoFiscal.RetornoConsultaPbm?.NumeroAutorizacao), 
                            PreDocumentoFiscal.RetornoConsultaPbm?.Operadora, 
                            PreDocumentoFiscal.RetornoConsultaPbm?.CnpjEstabelecimento, 
                            1, 
                            PreDocumentoFiscal.RetornoConsultaPbm?.DadosComplementares,
                            0,
                            PreDocumentoFiscal);
                    }).ContinueWith(task =>
                    {
                        // A failed transaction shows the error and stops, so ProcessarTotalizacao
                        // is not reached and the sale stays untotalized.
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                            return;
                        }

                        // The receipt is stored before the items are recalculated so the
                        // totalization screen sees both.
                        PreDocumentoFiscal.SetarComprovantePortalDrogaria(task.Result.ReciboImpressao);

                        this.RecalcularItensPortalDrogaria(task.Result.ProdutosAutorizados);

                        // Totalization touches UI panels, so it is marshalled back to the main
                        // thread after the item changes.
                        ThreadPrincipal.Executar(ProcessarTotalizacao);
                    });
                }
                else
                {
                    ProcessarTotalizacao();
                }
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma("É necessário realizar a abertura do turno antes de fechar o documento fiscal");
            }
        }

        /// <summary>
        /// Order matters: the minimum consumption item is added first so the subtotal used by the
        /// later messages, consumer check and freight already includes it.
        /// </summary>
        private void ProcessarTotalizacao()
        {
            VerificarConsumacaoMinima();

            // Both free text lines come from the selected profile's configuration and go into one
            // message.
            Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(
                TextoLivreMensagemPromocional.Criar().ComLinha1(SessaoService.Sessao.Perfis.ItemSelecionado.Configuracao.MensagemPromocionalTextoLivreLinha1)
                    .ComLinha2(SessaoService.Sessao.Perfis.ItemSelecionado.Configuracao.MensagemPromocionalTextoLivreLinha2));

            Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(
                TributoMensagemPromocional.Criar().ComItensDocumentoFiscal(Lista.Itens));

            // The seller message is added only when at least one seller is set on the sale.
            if (Vendedores.Any())
            {
                Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(
                    VendedorMensagemPromocional.Criar().ComVendedores(Vendedores));
            }

            AdicionarSenhaPedido();
            AdicionarMensagemPbm();

            // Repeats while the consumer is invalid; each pass either opens the consumer search as
            // mandatory or breaks out, so an invalid consumer remains when neither rule applies.
            while (!PreDocumentoFiscal.Consumidor.Valido)
            {
                // Because && binds tighter than ||, this reads as (profile asks for a client,
                // subtotal reaches the configured amount and no consumer or only a generic
                // Consumidor is set) or the document has home delivery, which forces the search
                // regardless of amount.
                if (SessaoService.Sessao.Perfis.ItemSelecionado.Configuracao.SolicitarClienteAcimaValorEstipuladoDocumentoFiscal && Subtotal >= SessaoService.Sessao.Perfis.ItemSelecionado.Configuracao.ValorEstipuladoSolicitarClienteDocumentoFiscal  && ( Consumidor.IsNull() || Consumidor.Pessoa.Is<MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Consumidor>() ) ||
                    (Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.PossuiEntregaDomicilio ?? false))
                {
                    Seletor.Get<PainelBuscaConsumidor>().ObrigatorioIndicarConsumidor = true;
                    Seletor.Selecionar<PainelBuscaConsumidor, PainelDocumentoFiscal>();
                }
                else
                {
                    break;
                }
            }

            // Example: NFC-e with a pre-document subtotal of 100 and freight 15 gives Subtotal
            // 115.
            if (_emissorService.Is<INfceService>() || _emissorService.Is<IRegistroVendaService>())
            {
                Subtotal = PreDocumentoFiscal.SubTotal + base.PreDocumentoFiscal.ModalidadeFrete.Valor;
            }

            // For CF-e the freight is not summed into Subtotal but set as a surcharge on the
            // pre-document.
            if (_emissorService.Is<ICFeService>())
            {
                base.PreDocumentoFiscal.SetarAcrescimoDesconto(Acrescimo.Criar().ComValor(base.PreDocumentoFiscal.ModalidadeFrete.Valor));
            }

            // After a 500 ms delay the totalization panel is selected, plus the left totalization
            // panel for restaurant or hotel.
            base.DormirAsync(500, x =>
            {
                Seletor.Selecionar<PainelTotalizacaoBase>();

                if (DadosSistema.IsRestauranteOuHotel)
                {
                    SeletorEsquerdo.Selecionar<PainelEsquerdoTotalizacao>();
                }
            });
        }

        /// <summary>
        /// Tops up a restaurant or hotel sale that imported tables or accounts to the configured
        /// minimum consumption value by selling an extra item for the difference.
        /// </summary>
        private void VerificarConsumacaoMinima()
        {
            if (!Infraestrutura.Models.DadosSistema.IsRestauranteOuHotel)
            {
                return;
            }

            // Reads the pre-document of the panel instance returned by the selector, not
            // necessarily this instance.
            var numeroMesasContasImportadas = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal?.NumerosMesasContasClientesImportadas;

            if (numeroMesasContasImportadas == null || !numeroMesasContasImportadas.Any())
            {
                return;
            }

            //Verifica se está configurado o produto/serviço de consumação mínima
            if (HelperString.IsNullOrEmpty(
                Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ProdutoServicoConsumacaoMinima.Referencia))
            {
                return;
            }

            // The configured reference is used as the entity id in the lookup.
            var produtoServicoConsumacaoMinima = ProdutoServicoEmpresaRepositoryRead.FindOne(
                EntityBaseSpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServicoEmpresa>.PorId(
                    Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.ProdutoServicoConsumacaoMinima.Referencia));

            //Verifica se o produto/serviço existe
            if (produtoServicoConsumacaoMinima.IsNull())
            {
                return;
            }

            //Se o subtotal for maior que o produto/serviço skipa a validação
            if (PreDocumentoFiscal.SubTotal > produtoServicoConsumacaoMinima.Preco.PrecoVendaVigente)
            {
                return;
            }

            // Builds a document item from a local product wrapping the configured product, then
            // treats it as a product item.
            var itemDocumentoFiscalProduto = FluentFactory<ItemDocumentoFiscalFactory>.Init()
                .ComProdutoServicoLocal(FluentFactory<Aggregates.ProdutoServicoLocalFactory>.Init().ComProdutoServicoEmpresa(
                    produtoServicoConsumacaoMinima).Criar()).Criar().To<ItemDocumentoFiscalProduto>();

            // Para validar o produto como produto
            itemDocumentoFiscalProduto.ComEstoque(produtoServicoConsumacaoMinima.To<ProdutoEmpresa>().Estoque.Criar<int>(1));

            // Adiciona o valor que necessita para ficar com o subtotal igual ao produto/serviço
            itemDocumentoFiscalProduto.ComPrecoUnitario(produtoServicoConsumacaoMinima.Preco.PrecoVendaVigente - PreDocumentoFiscal.SubTotal);

            // Selling the item goes through the normal sale path, which raises the subtotal to the
            // minimum.
            this.Vender(itemDocumentoFiscalProduto);

            return;
        }

        /// <summary>
        /// Applies the Portal Drogaria response to the sale's items: per-item discount and
        /// pass-through value, then quantity corrections, reporting every mismatch in one dialog.
        /// </summary>
        private void RecalcularItensPortalDrogaria(IEnumerable<ProdutoAutorizado> produtos)
        {
            // A null or empty response leaves the items untouched.
            if (produtos.IsNull() || !produtos.Any())
            {
                return;
            }

            var divergencias = new List<string>();

            // Lista dos itens que forma retornados cancelados
            var produtosAutorizadosCancelados = produtos.Where(x => x.To<ProdutoAutorizadoPortalDrogaria>().Aceite.Equals(0))
                .ToListEmptyWhenNull();

            //------------------------------------
            // Aplicar o desconto e o repasse dos itens retornados
            //------------------------------------
            foreach (var itemDocumentoFiscal in PreDocumentoFiscal.Itens)
            {
                // Matches by barcode and takes the first response entry; items with no match keep
                // their price.
                var p = produtosAutorizadosCancelados.FirstOrDefault(x => x.CodigoBarras.Equals(itemDocumentoFiscal.ProdutoServicoLocal.Barras));

                if (!p.IsNull())
                {
                    // Example: item unit price 20 and returned unit price 14 give a discount of 6.
                    var desconto = itemDocumentoFiscal.PrecoUnitario - p.PrecoUnitario;

                    // Aplica o desconto na lista de itens que foram autorizados
                    if (_emissorService.Is<INfceService>() || _emissorService.Is<IRegistroVendaService>())
                    {
                        itemDocumentoFiscal.ComDesconto(desconto);
                    }
                    else
                    {
                        _emissorService.AplicarDesconto(itemDocumentoFiscal, desconto);
                    }

                    itemDocumentoFiscal.ComRepassePortalDrogaria(p.Repasse);
                }
            }
            
            //------------------------------------
            // Descobrir o que deve ser alterado de quantidade
            //------------------------------------
            foreach (var p in produtosAutorizadosCancelados)
            {
                // Only active items with the same barcode count; a null barcode never matches.
                var itensDoCodigoProduto = PreDocumentoFiscal.Itens.Where(x => x.ProdutoServicoLocal.Barras?.Equals(p.CodigoBarras) == true && x.Ativo).ToListEmptyWhenNull();

                var quantidadeDoPreDocumentoFiscal = itensDoCodigoProduto.Sum(x => x.Quantidade);

                // Example: two active lines of 2 each (sum 4) with 3 authorized: the second line
                // is cancelled and the first set to 3.
                if (!quantidadeDoPreDocumentoFiscal.Equals(p.Quantidade))
                {
                    // Starts at index 1 so the first matching line survives and carries the
                    // authorized quantity.
                    for (int i = 1; i < itensDoCodigoProduto.Count; i++)
                    {
                        itensDoCodigoProduto[i].Cancelar();
                    }

                    itensDoCodigoProduto.FirstOrDefault().ComQuantidade(p.Quantidade);

                    // Each mismatch adds one line holding the sent and authorized quantities and
                    // the barcode.
                    divergencias.Add(
                        $"Divergência entre a quantidade enviada '{quantidadeDoPreDocumentoFiscal}' e a quantidade autorizada '{p.Quantidade}' do produto {p.CodigoBarras}. \n");
                }
                
            }

            // Caso exista diverências elas são informadas ao usuário  
            if (divergencias.Any())
            {
                // All divergences are joined into a single text and shown once after every item is
                // processed.
                DialogoFactory.MostrarDialogoConfirma(HelperString.LinhasParaTexto(divergencias.ToArray()));
            }
        }

        /// <summary>
        /// Adiciona o número da senha do pedido
        /// </summary>
        private void AdicionarSenhaPedido()
        {
            if (!Infraestrutura.Models.DadosSistema.IsRestauranteOuHotel)
            {
                return;
            }

            try
            {
                //Verifica se já existe a mensagem de mesa/conta
                if (Seletor.Get<PainelTotalizacaoBase>().MensagensPromocionais.FirstOrDefault(x => x is MesaContaMensagemPromocional).IsNotNull())
                {
                    return;
                }

                if (PdvEstadoOffline)
                {
                    // Offline with a maximum password value of 0 returns silently; any other value
                    // warns that no password can be obtained.
                    if (Infraestrutura.Models.DadosSistema.ConfiguracaoDto.Saida.NumeroMaximoSenha.Valor == 0)
                    {
                        return;
                    }

                    DialogoFactory.MostrarDialogoConfirma("Atenção! Não será possível obter a senha. Verifique a conexão com o servidor!");
                }
                else
                {
                    //Busca a próxima senha
                    var senhaPedido = _service.Canal<IRestauranteModuleService, int>(x => x.ObterProximaSenha());

                    if (senhaPedido == 0)
                    {
                        return;
                    }

                    //Instancia a mensagem promocional de senha do pedido
                    Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(
                        Otus.Modulo.PontoDeVendas.ViewModels.MensagensPromocionais.SenhaPedidoMensagemPromocional.Criar().ComSenha(
                            senhaPedido));
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        /// <summary>
        /// Pharmacy only: shows the total PBM discount as a promotional message.
        /// </summary>
        private void AdicionarMensagemPbm()
        {
            if (!DadosSistema.IsFarmacia)
            {
                return;
            }

            // Skips when a PBM discount message is already present, so a repeated totalization
            // does not add a second one.
            if (Seletor.Get<PainelTotalizacaoBase>().MensagensPromocionais.FirstOrDefault(x => x is DescontoPbm).IsNotNull())
            {
                return;
            }

            // Sums discounts of active PBM items only; cancelled items are excluded.
            decimal descontoPbm = Lista.Itens.OfType<ItemDocumentoFiscalPbm>().Where(x=> x.Ativo).Sum(x => x.Desconto);
            
            // A zero or negative total adds no message.
            if(descontoPbm > 0)
                Seletor.Get<PainelTotalizacaoBase>().AdicionarMensagemPromocional(DescontoPbm.Criar().ComValor(descontoPbm));
        }

        /// <summary>
        /// True only with a positive subtotal, a valid document state, an empty _itens collection,
        /// no import in progress and none of the four add-on or component left panels selected.
        /// </summary>
        protected virtual bool PodeTotalizar()
        {
            return Subtotal > decimal.Zero
                   && EstadoDocumentoFiscalValido()
                   && !_itens.Any()
                   && !_importandoParaDocumentoFiscal
                   && SeletorEsquerdo.Painel.IsNot<PainelCardapioAdicionaisBase>()
                   && SeletorEsquerdo.Painel.IsNot<PainelComponentesPontoVenda>()
                   && SeletorEsquerdo.Painel.IsNot<PainelMenuRapidoAdicionaisPontoVenda>()
                   && SeletorEsquerdo.Painel.IsNot<PainelMenuRapidoComponentesPontoVenda>();
        }

        private void Cancelar()
        {
            // Open document asks to cancel the current sale; otherwise the last sale, with its
            // number when nonzero, e.g. number 1234 gives "Cancelar última venda?\n Número: 1234".
            var mensagemCancelarVenda = Estado.Is<DocumentoFiscalAberto>()
                                            ? "Cancelar venda?"
                                            : _emissorService.RetornarNumeroDocumento() != 0
                                                ? $"Cancelar última venda?\n Número: {_emissorService.RetornarNumeroDocumento()}"
                                                : "Cancelar última venda?";
            
            // Anything other than Yes leaves the sale untouched.
            if (DialogoFactory.MostrarDialogoSimNao(mensagemCancelarVenda) != MessageBoxResult.Yes)
            {
                return;
            }

            ExecutarCancelamento();
        }

        /// <summary>
        /// async void, so exceptions are handled in the continuation; _cancelando stays true until
        /// 2 seconds after the background work ends.
        /// </summary>
        private async void ExecutarCancelamento()
        {
            _cancelando = true;

            AutorizacaoDto autorizacao = null;

            // Permission check, reference gathering and the emitter cancellation run off the main
            // thread.
            await Task.Factory.StartNew(() =>
            {
                var itensMesaContaReferencia = new List<string>();

                autorizacao = SessaoService.VerificarPermissao<PontoDeVenda, PermitirCancelarDocumentoFiscal>();

                // Without authorization nothing is cancelled, yet the continuation still runs with
                // an empty list and false.
                if (autorizacao == null)
                {
                    // Both returns build the same anonymous shape, so the task has one result type
                    // for the continuation.
                    return new { ItensMesaContaReferencia = itensMesaContaReferencia, PossuiItensSemMesaContaReferencia = false };
                }

                // The authorization is recorded on the pre-document before it is cancelled.
                base.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);

                List<string> itensSemMesaContaReferencia = new List<string>();

                // References are gathered only for a restaurant or hotel document that is not
                // closed.
                if (Infraestrutura.Models.DadosSistema.IsRestauranteOuHotel && Estado.IsNot<DocumentoFiscalFechado>() && PreDocumentoFiscal.IsNotNull())
                {
                    itensMesaContaReferencia.AddRange(
                        PreDocumentoFiscal.Itens.Where(x => !string.IsNullOrEmpty(x.ItemMesaContaReferencia) && x.Ativo).ToListEmptyWhenNull()
                            .Select(y => y.ItemMesaContaReferencia));
                    
                    // Adds references of items that carry several table or account links, after
                    // those with a single link.
                    itensMesaContaReferencia.AddRange(
                        PreDocumentoFiscal.Itens.Where(x => (x.ItensMesaContaReferencia?.Any()) == true && x.Ativo).ToListEmptyWhenNull()
                            .SelectMany(y => y.ItensMesaContaReferencia));
                    
                    // Default or empty ObjectId values and duplicates are removed so each table or
                    // account item is reopened once.
                    itensMesaContaReferencia = itensMesaContaReferencia.Where(x => !x.IsObjectIdDefaultOrEmpty()).Distinct().ToListEmptyWhenNull();

                    // Active items with no single or multiple reference; only whether any exist is
                    // returned.
                    itensSemMesaContaReferencia = PreDocumentoFiscal.Itens.Where(x => string.IsNullOrEmpty(x.ItemMesaContaReferencia) && x.ItensMesaContaReferencia?.Any() != true && x.Ativo).ToListEmptyWhenNull()
                            .Select(x => x.ItemMesaContaReferencia).ToListEmptyWhenNull();
                }

                // The emitter is cancelled before the pre-document, using the authorization
                // projection.
                _emissorService.Cancelar(Estado, AutorizacaoProjection.Morfar(autorizacao));

                PreDocumentoFiscal?.Cancelar(_emissorService.Tipo, autorizacao);

                // The table or account view is shown on the main thread.
                ThreadPrincipal.Executar(this.ExibirProcMesaConta);

                return new {ItensMesaContaReferencia = itensMesaContaReferencia, PossuiItensSemMesaContaReferencia = itensSemMesaContaReferencia.Any()};
            }).ContinueWith(task =>
            {
                // The 2000 ms delay keeps _cancelando set briefly after completion.
                this.DormirSync(2000, () => _cancelando = false);

                // Runs before the fault check, so it happens even when cancellation failed.
                this.VerificarUsuarioVendedor();

                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                    return;
                }

                // Reopens the collected tables or accounts, passing the authorizing user's name
                // when there is one.
                this.ReabrirMesasContas(task.Result.ItensMesaContaReferencia, task.Result.PossuiItensSemMesaContaReferencia, autorizacao?.NomeUsuario);
            });
        }

        private bool PodeCancelar()
        {
            // At a fuel station, cancelling is refused unless the movement type is the lot
            // pre-sale coupon or the posto panel reports no communication with the posto service.
            if (DadosSistema.IsPostoCombustivel)
            {
                var tipoMovimentacao = _emissorService.Tipo;
                 
                // A missing posto panel counts as communicating, so it also leads to refusal for
                // other movement types.
                if (tipoMovimentacao != TipoMovimentacao.CupomTipoCaixaEmLoteNfpPreVenda &&
                     !(SeletorEsquerdo.Get<PainelEsquerdoPosto>()?.VerificarSemComunicacaoPostoService() ?? false))
                {
                    return false;
                }
            }

            // Otherwise only an open or closed document with an empty _itens collection can be
            // cancelled.
            return (Estado.Is<DocumentoFiscalAberto>() || Estado.Is<DocumentoFiscalFechado>()) && !_itens.Any();
        }
    }
}
