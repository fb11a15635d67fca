/*
 * Updates a movimentação as an electronic invoice. A Yes to the transmit question runs an optional
 * stock-balance check, then Efetivar and the boleto printing check; a No falls back to the base
 * class's ordinary save. The stock check runs only when the form is a
 * NotaFiscalEletronicaSaidaFormulario and the system forbids negative stock for the form's
 * movimentação type. It also runs before the loader appears and before Efetivar.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalEletronicaSaida;
using System;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract class FichaAtualizarDocumentoFiscalEletronico<TViewModel, TService> : FichaAtualizarMovimentacao<TViewModel, TService>
        where TViewModel : class, IViewModelMovimentacao, new()
        where TService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        private readonly IBoletoProxyService _boletoProxyService;
        /// <summary>
        /// Kept from the constructor so Gravar can open the IValidacaoEstoqueModuleService channel.
        /// </summary>
        private readonly MelriRa.Infrastructure.Crosscutting.Interfaces.IWService _service;

        protected FichaAtualizarDocumentoFiscalEletronico(
            MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, 
            IAutenticacaoService autenticacaoService, 
            MelriRa.Infrastructure.Crosscutting.Interfaces.INotificacao notificacao, 
            IBoletoProxyService boletoProxyService
        )
            : base(service, autenticacaoService, notificacao)
        {
            _boletoProxyService = boletoProxyService;
            _service = service;
        }

        protected override async Task Gravar()
        {
            try
            {
                if (DialogoFactory.MostrarDialogoSimNao("Deseja transmitir a nota fiscal eletrônica?") == MessageBoxResult.Yes)
                {
                    // The null-conditional chain yields null when the converted form or its Dto is
                    // null, and the next condition then falls back to TipoMovimentacao.Nulo.
                    var tipoMovimentacao = HelperObject
                        .To<NotaFiscalEletronicaSaidaFormulario>(Formulario)?
                        .Dto?.Tipo;

                    // Both conditions must hold: negative stock is not allowed for this type, and
                    // the form is the NFe output form. Otherwise no validation call is made.
                    if (!DadosSistema.RetornarPermitirEstoqueNegativoPorTipoMovimentacao(tipoMovimentacao ?? TipoMovimentacao.Nulo) && HelperObject.Is<NotaFiscalEletronicaSaidaFormulario>(Formulario))
                    {
                        var item = HelperObject
                            .To<NotaFiscalEletronicaSaidaFormulario>(Formulario)?
                            .Dto?.Itens;

                        // This call runs before Efetivar, so if it throws, the catch shows the
                        // message and the document is neither efetivated nor checked for boletos.
                        _service.Canal<IValidacaoEstoqueModuleService>(service =>
                            service.ValidarQuantidadeSaldoEstoqueNfe(item.ToListEmptyWhenNull()));
                    }

                    LoaderProcessoService.MostrarLoader("Efetivando...");

                    await Efetivar();

                    ImpressaoBoletoService
                        .Init()
                        .ComBoletoProxyService(_boletoProxyService)
                        .VerificarImpressaoBoletos(DtoAtualizado);

                    return;
                }
                
                await base.Gravar();
            }
            catch (Exception exception)
            {
                DialogoFactory.MostrarDialogoConfirma(exception.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
