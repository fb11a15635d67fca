/*
 * Saves a new purchase invoice through the base add form. After that it fetches the sale-price
 * formation items for the saved document and navigates the current region to
 * CompraFormacaoPrecoVendaView with them. This step is skipped in the stock conferences region, or
 * when no saved DTO is available. Any exception from the save, the fetch or the navigation is
 * shown in a message dialog rather than rethrown.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.InputModel.EntradasModule;
using MelriRa.Application.Main.Services.EntradasModule;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.TabelasSimples;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Views;
using Otus.Modulo.Movimentacoes.Base.Forms;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Entradas.Forms;
using Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalCompra;
using Otus.Modulo.Movimentacoes.TabelasSimples.ViewModels.Produto;
using Otus.Modulo.Movimentacoes.TabelasSimples.Views.Produto;
using Prism.Regions;
using ProdutoServicoEmpresaDto = MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra
{
    public class NotaFiscalCompraFichaAdicionarViewModel :
        FichaAdicionarDocumentoFiscal<NotaFiscalCompraViewModel, ICompraModuleService>
    {
        /// <summary>
        /// Kept so that Efetivar can open a Canal to ICompraModuleService after the base save.
        /// </summary>
        private readonly IWService _service;
        public NotaFiscalCompraFichaAdicionarViewModel(IWService service,
            IAutenticacaoService autenticacaoService, INotificacao notificacao,
            IBoletoProxyService boletoProxyService)
            : base(service, autenticacaoService, notificacao, boletoProxyService)
        {
            _service = service;
        }

        protected override async Task Efetivar()
        {

            // Taken before the base save runs. The region check below reads this instance.
            var navigationService = NavigationService;
            try
            {
                await base.Efetivar();

                if (!navigationService.Region.Name.Equals(Constant.Regioes.ModuloConferenciasEstoqueRegion))
                {
                    // With no saved DTO there is no Id to fetch price items for, so the method
                    // ends here.
                    if (HelperObject.IsNull(DtoAtualizado))
                        return;

                    var retorno = await _service.Canal<ICompraModuleService, Task<FormacaoPrecovendaDto>>(
                        service => service.ObterItensFormacaoPrecoVendaAsync(DtoAtualizado.Id));

                    FormacaoPrecovendaDto dto = retorno;

                    // Each navigation gets a new GUID under "ID", and the fetched items travel
                    // under "dto".
                    var parametros = new NavigationParameters {{"ID", Guid.NewGuid().ToString()}, {"dto", dto}};
                    // Turns off the close confirmation before the saved form is navigated away
                    // from.
                    DisableConfirmOnClose();
                    // The navigation result callback is empty, so the outcome of the navigation is
                    // not checked.
                    NavigationService.Region.RequestNavigate(
                        typeof(CompraFormacaoPrecoVendaView).Name, (result) =>
                        {
                        }, parametros);
                }

            }
            catch (Exception e)
            {
                // Catches failures from the base save as well as from the fetch, and shows only
                // the exception message.
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
        }

        protected override void CriarFormulario()
        {
            // Product search and navigation requests from the form are routed back through this
            // view model's methods.
            Formulario = new NotaFiscalCompraFormulario(ViewModel.MovimentacaoDto, Service,
                AutenticacaoService,
                (str, action) => { PesquisarProdutoServico(str, action);},
                (parameter, action) => Navegar(parameter, action),
                (parameters, s) => NavegarView(parameters, s),
                this);
        }
    }
}
