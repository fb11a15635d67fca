/*
 * Saves changes to an existing purchase invoice through the base update form. It then fetches the
 * sale-price formation items for DtoAtualizado and navigates to CompraFormacaoPrecoVendaView.
 * Unlike the add form, it has no region or null check and does not disable the close confirmation.
 * Exceptions are shown as a dialog.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Services.EntradasModule;
using MelriRa.Distributed.Wcf.Main.Contracts.EntradasModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Views;
using Otus.Modulo.Movimentacoes.Base.Forms;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Entradas.Forms;
using Otus.Modulo.Movimentacoes.Entradas.Views.NotaFiscalCompra;
using Otus.Modulo.Movimentacoes.TabelasSimples.Views.Produto;
using Prism.Regions;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalCompra
{
    public class NotaFiscalCompraFichaAtualizarViewModel :
        FichaAtualizarDocumentoFiscal<NotaFiscalCompraViewModel, ICompraModuleService>
    {
        private readonly IWService _service;
        public NotaFiscalCompraFichaAtualizarViewModel(IWService service,
            IAutenticacaoService autenticacaoService, INotificacao notificacao,
            IBoletoProxyService boletoProxyService)
            : base(service, autenticacaoService, notificacao, boletoProxyService)
        {
            // Used after the base save for the Canal call that fetches the price items.
            _service = service;
        }

        protected override async Task Efetivar()
        {
            var navigationService = NavigationService;
            try
            {
                await base.Efetivar();

                // DtoAtualizado.Id is read directly, so a null DTO throws here and ends in the
                // catch dialog.
                var retorno = await _service.Canal<ICompraModuleService, Task<FormacaoPrecovendaDto>>(
                    service => service.ObterItensFormacaoPrecoVendaAsync(DtoAtualizado.Id));

                FormacaoPrecovendaDto dto = retorno;

                // A new GUID per navigation goes under "ID", and the fetched items go under "dto".
                var parametros = new NavigationParameters { { "ID", Guid.NewGuid().ToString() }, { "dto", dto } };
                NavigationService.Region.RequestNavigate(
                    typeof(CompraFormacaoPrecoVendaView).Name, (result) =>
                    {
                    }, parametros);
            }
            catch (Exception e)
            {
                // Failures from the save, the fetch or the navigation all end here as a message
                // dialog.
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
        }

        protected override void CriarFormulario()
        {
            // Built with the same arguments as the add form, so search and navigation behave the
            // same in both.
            Formulario = new NotaFiscalCompraFormulario(ViewModel.MovimentacaoDto, Service,
                AutenticacaoService,
                (str, action) => { PesquisarProdutoServico(str, action);},
                (parameter, action) => Navegar(parameter, action),
                (parameters, s) => NavegarView(parameters, s),
                this);
        }
    }
}
