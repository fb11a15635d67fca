/*
 * Runs actions on the selected or given movement in a generic list view model: it calls remote
 * module services through _service.Canal, refreshes the affected rows in Itens, and opens detail
 * or pricing views through Prism region navigation. Results from effectuation and status queries
 * are written back by first positioning Itens on the row whose Dto.Id matches the returned Id and
 * then updating that row. Every navigation passes a fresh GUID under "ID" together with the DTO to
 * show. Referenced movements are loaded by id and routed through the URL-based
 * VisualizarMovimentacaoReferenciada, which opens the entry view only for Servico or
 * GestaoEmpresarial types.
 */
using DevExpress.Data;
using DevExpress.Data.Selection;
using Otus.Documentos.Boleto.Infraestrutura.Crosscutting.FerramentasBoleto;
using Otus.Documentos.Boleto.Infraestrutura.Crosscutting.ProcessamentoBoleto;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Distributed.Wcf.Main.CrudBuildes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Modulo.Movimentacoes.Complementos.Views;
using Otus.Modulo.Movimentacoes.Base.Views;
using Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalCompra;
using Otus.Modulo.Movimentacoes.Base.Models;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Model.Documentos;
using System.Collections;
using System.Windows;
using Otus.Distributed.Wcf.Proxies.Main.Contracts;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Distributed.Wcf.Main.CrudModuleServices;
using MelriRa.Infrastructure.Crosscutting.Enum;
using DevExpress.XtraPrinting;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Model.NaturezasOperacao;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    /// <summary>
    /// Generic list whose rows carry MovimentacaoBaseDto; TService must implement
    /// IMovimentacaoService so the methods below can query, invalidate and annotate movements.
    /// </summary>
    public abstract class ListaMovimentacao<TViewModel, TService, TModulo, TOrigem> : ListaReferencia<MovimentacaoBaseDto, TViewModel, TService, TModulo>
        where TViewModel : ViewModelAtivoBase<MovimentacaoBaseDto>, MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelPrincipal, MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IViewModelSelecao, new()
        where TService : IMovimentacaoService<MovimentacaoBaseDto>
    {
        /// <summary>
        /// Opens the sale-price formation view only when the selected row is a NotaFiscalCompra
        /// with situation code 2 and a natureza that is a purchase, a purchase return, or one of
        /// codes 10, 6 or 9; otherwise it does nothing. The selected DTO is re-read for each test,
        /// so the null check must stay first to guard the property accesses that follow.
        /// </summary>
        private async Task IncluirComEntradaReferenciada()
        {
            if (!Itens.ObterDtoItemSelecionado().IsNull() &&
                Itens.ObterDtoItemSelecionado().Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalCompra &&
                Itens.ObterDtoItemSelecionado().Situacao.Codigo == 2 &&
                (Itens.ObterDtoItemSelecionado().NaturezaOperacao.IsCompra ||
                 Itens.ObterDtoItemSelecionado().NaturezaOperacao.TipoBaseNaturezaOperacao == TipoBaseNaturezaOperacao.DevolucaoCompra ||
                 Itens.ObterDtoItemSelecionado().NaturezaOperacao.Codigo == 10 ||
                 Itens.ObterDtoItemSelecionado().NaturezaOperacao.Codigo == 6 ||
                 Itens.ObterDtoItemSelecionado().NaturezaOperacao.Codigo == 9))
            {
                var movimentacaoDto = Itens.ObterDtoItemSelecionado();

                // Fetches the price-formation items for the movement through the purchase module
                // service; the target view receives this result as "dto", not the movement itself.
                var dto = await _service.Canal((ICompraModuleService service) => service.ObterItensFormacaoPrecoVendaAsync(movimentacaoDto.Id));

                var parametros = new NavigationParameters();
                // A new GUID is generated on every call, so repeated navigations never pass the
                // same ID.
                parametros.Add("ID", Guid.NewGuid().ToString());
                parametros.Add("dto", dto);

                // Navigation goes through ThreadPrincipal.Executar after the await, and the
                // navigation callback ignores its result.
                MelriRa.Infrastructure.Crosscutting.ViewModel.ThreadPrincipal.Executar(() => NavigationService.
                    Region.RequestNavigate(typeof(CompraFormacaoPrecoVendaView).Name, result => { }, parametros));
            }
        }

        /// <summary>
        /// Loads the business-management data of the selected row and opens
        /// GestaoEmpresarialPrincipalView with it and the current Resolucao. A selected row is
        /// required, since its Id is read without a null check, and here RequestNavigate is called
        /// directly rather than through ThreadPrincipal.
        /// </summary>
        private async Task IncluirTransferencia()
        {
            MovimentacaoGestaoEmpresarialDto dto = await ObterMovimentacaoGestaoEmpresarial(Itens.ObterDtoItemSelecionado().Id);

            var parametros = new NavigationParameters();
            parametros.Add("ID", Guid.NewGuid().ToString());
            parametros.Add("Dto", dto);
            parametros.Add("Resolucao", Resolucao);

            NavigationService.
                Region.RequestNavigate("GestaoEmpresarialPrincipalView", result => { }, parametros);
        }

        /// <summary>
        /// Sends all dtos to the module's EfetivarAsync in one call, then handles each returned
        /// movement in order: updates its row, checks boleto printing for it and shows a
        /// notification with its number and history note. When Itens is null every returned
        /// movement is skipped entirely, so no boleto check or notification happens either.
        /// </summary>
        public async Task Efetivar<TModuleService>(IEnumerable<MovimentacaoBaseDto> dtos) where TModuleService : ICrudMovimentacaoDocumentoFiscalEletronicoService<MovimentacaoDto>
        {
            var movimentacoes = await _service.Canal((TModuleService service) => service.EfetivarAsync(dtos));

            foreach (var retorno in movimentacoes)
            {
                if (Itens.IsNull())
                    continue;

                Itens.Posicionar(x => x.Dto.Id == retorno.Id);
                Itens.Atualizar(retorno);

                ImpressaoBoletoService.Init()
                        .ComBoletoProxyService(_boletoProxyService)
                        .VerificarImpressaoBoletos(retorno);

                Notificacao.MostrarNotificacao($"NF-e nº {retorno.Numero} - {retorno.Historico.Observacao}");
            }
        }
        /// <summary>
        /// Compares the situation before the query (dto) with the one returned (movimentacao) to
        /// decide a Shipay refund, then refreshes the matching row when the list exists. The refund
        /// is skipped if ObterShipayService returns null.
        /// </summary>
        public async Task ConsultarSituacao<TModuleService>(MovimentacaoBaseDto dto) where TModuleService : INotaFiscalEletronicaModuleService
        {
            MovimentacaoDto movimentacao = await _service.Canal((TModuleService service) => service.ConsultarSituacao(dto));

            if (DeveEstornarShipay(dto, movimentacao))
            {
                Otus.Infraestrutura.Models.DadosSistema.ObterShipayService()?.EstornarPagamentos(movimentacao);
            }

            if (Itens.IsNotNull())
            {
                Itens.Posicionar(x => x.Dto.Id == movimentacao.Id);
                Itens.Atualizar(movimentacao);
            }
        }

        public async Task RecriarXml<TModuleService>(MovimentacaoBaseDto dto) where TModuleService : INotaFiscalEletronicaModuleService
        {
            await _service.Canal((TModuleService service) => service.RecriarXml(dto));
        }

        /// <summary>
        /// True only for a Servico movement that reaches situation code 3 through this query, while
        /// the current company does not have EfetuaImpressaoNFSe set. Example: dto code 2, retorno
        /// code 3 and the flag false gives true; dto already at code 3 gives false.
        /// </summary>
        public static bool DeveEstornarShipay(MovimentacaoBaseDto dto, MovimentacaoDto retorno)
        {
            return dto.Tipo == MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Servico &&
                    dto.Situacao.Codigo != 3 && !DadosSistema.ObterEmpresaCorrente().EfetuaImpressaoNFSe &&
                    retorno.Situacao.Codigo == 3;
        }

        /// <summary>
        /// Invalidates the service invoice first, then reloads the movement so the history entry
        /// can copy its current user and number. The history text is a fixed heading line followed
        /// by the reason, and Protocolo receives the movement Numero.
        /// </summary>
        public async Task InutilizarServico(InutilizarMovimentacaoDto dto)
        {
            await _service.InutilizarNotaFiscalServico(dto);

            var movimentacaoDto = await _service.ObterMovimentacao(dto.Id);
            var historico = new HistoricoDto()
            {
                Observacao = $"INUTILIZAÇÃO DE NOTA\n{dto.Motivo}",
                Data = DateTime.Now,
                Movimentacao = movimentacaoDto,
                Usuario = movimentacaoDto.Usuario,
                Protocolo = movimentacaoDto.Numero
            };
            await _service.AdicionarHistoricoAsync(historico);
        }

        /// <summary>
        /// Routes a referenced object to a viewer by URL. A PackSingleDto is replaced by the
        /// movement fetched with its Id, returning early when that Id is not a GUID, and any URL
        /// containing Entrada or Saida is normalised to Entrada. Only Entrada has a case below, so
        /// other URLs do nothing, and an empty URL returns at once.
        /// </summary>
        public async void VisualizarMovimentacaoReferenciada(string url, object obj)
        {
            if (!url.IsNullOrEmpty())
            {
                // Matched by substring, so a URL such as "SaidaServico" also becomes Entrada.
                List<string> urlsMovimentacoesIgualmenteTratadas = new List<string>
                    {
                        "Entrada",
                        "Saida"
                    };

                if (obj is PackSingleDto)
                {
                    if (((PackSingleDto)obj).Id.IsGuid())
                    {

                        // The loaded movement replaces obj, so the later cast to
                        // MovimentacaoBaseDto applies to the fetched record rather than the pack.
                        obj = await _service.Canal((TService service) =>
                            service.ObterMovimentacaoBase(((PackSingleDto)obj).Id.ToString()));

                        url = "Entrada";
                    }
                    else
                    {
                        return;
                    }
                }
                else if (urlsMovimentacoesIgualmenteTratadas.Any(x => url.Contains(x)))
                {
                    url = "Entrada";
                }

                try
                {
                    switch (url)
                    {
                        case "Entrada":
                            VisualizarEntrada((MovimentacaoBaseDto)obj);
                            break;

                    }
                }
                catch (Exception)
                {

                }
            }
        }

        /// <summary>
        /// Opens CompraEntradaView with Visualizar and IgnorarTelaPesquisa set to true, but only
        /// for Servico and GestaoEmpresarial movements; every other type returns before any
        /// navigation. Only Servico also passes TipoEntidadeConsulta.
        /// </summary>
        private void VisualizarEntrada(MovimentacaoBaseDto movimentacaoReferenciada)
        {
            var parametros = new NavigationParameters();

            switch (movimentacaoReferenciada.Tipo)
            {
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Servico:
                    parametros.Add("TipoEntidadeConsulta", MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Servico);
                    break;
                case MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.GestaoEmpresarial:
                    break;
                default:
                    return;
            }

            // Both "ID" (a fresh GUID) and "Id" (the movement id) are passed; the keys differ only
            // by case and carry different values.
            parametros.Add("ID", Guid.NewGuid().ToString());
            parametros.Add("TipoNotaCompraCupom", false);
            parametros.Add("Id", movimentacaoReferenciada.Id);
            parametros.Add("Dto", movimentacaoReferenciada);
            parametros.Add("IgnorarTelaPesquisa", true);
            parametros.Add("Visualizar", true);

            ThreadPrincipal.Executar(() => NavigationService.Region.RequestNavigate(typeof(Movimentacoes.Entradas.Views.NotaFiscalCompra.CompraEntradaView).Name, result =>
            {
            }, parametros));
        }

        /// <summary>
        /// Accepts only Servico movements and throws for any other type. It loads the movement
        /// named by MovimentacaoReferenciada and passes it to the URL overload with "Saida" when
        /// its situation code is 4, else "Entrada". Both strings normalise to Entrada there, so the
        /// view opened depends only on the loaded movement's Tipo.
        /// </summary>
        public async void VisualizarMovimentacaoReferenciada(MovimentacaoBaseDto movimentacao)
        {
            if (movimentacao.Tipo != MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Servico)
            {
                throw new Exception($"Pop-up movimentação permitido apenas para {MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.Servico}");
            }

            var movimentacaoReferenciada = await _service.Canal((TService service) =>
                            service.ObterMovimentacaoBase(movimentacao.MovimentacaoReferenciada.ToString()));

            VisualizarMovimentacaoReferenciada(movimentacaoReferenciada.Situacao.Codigo == 4 ? "Saida" : "Entrada", movimentacaoReferenciada);
        }
    }
}
