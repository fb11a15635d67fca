/*
 * Builds the editing form for a service invoice on top of the generic outgoing-movement form,
 * assembling its tabs once in the constructor. The tab set depends on
 * Saida.TransmitirNotaFiscalServico. With the flag off, a general-information tab lets the user
 * import DAV-OS movements, and the import result is pushed to every tab that accepts referenced
 * movements. The form also reacts to customer changes by locking payment options, and it re-totals
 * payments after each recalculation.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.ModuloSaida;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Abas;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Pagamentos;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Totalizacoes;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.NotaFiscalServico
{
    public class NotaFiscalServicoFormulario : MovimentacaoSaidaFormulario<NotaFiscalServicoViewModel, DocumentoFiscalTotalizacaoServicoViewModel>
    {
        public NotaFiscalServicoFormulario(MovimentacaoDto dto, IWService service, IAutenticacaoService autenticacaoService,
            Action<string, Action<ProdutoServicoEmpresaDto>> pesquisarProdutoServico, Action<ISelecaoCommandParameter, Action> navegarEstoque,
            NavigationBase navegarView)
            : base(dto, service, autenticacaoService, pesquisarProdutoServico, navegarEstoque, navegarView)
        {
            // Tabs are built after the base constructor, so PrincipalViewModel, ItensViewModel,
            // TotalizacaoViewModel and PagamentoViewModel are used as the base left them.
            CriarAbas();
        }

        private void CriarAbas()
        {
            var abaViewModelList = new List<IAbaViewModelBase>
            {
                {
                    new CabecalhoAbaViewModel(PrincipalViewModel)
                }
            };

            // The referencing tab is the only holder of the import and validation callbacks. With
            // transmission on, this form therefore offers no movement import: six tabs instead of
            // seven.
            if (!DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor)
            {
                abaViewModelList.Add(new NotaFiscalServicoInformacoesGeraisAbaViewModel(
                new NotaFiscalServicoInformacoesGeraisViewModel(
                    Dto, ReferenciarMovimentacoes, ValidarMovimentacoesSelecionadasParaReferenciar)));
            }

            abaViewModelList.Add(new ItensAbaViewModel(ItensViewModel));
            abaViewModelList.Add(new NotaFiscalServicoDadosGeraisAbaViewModel(new NotaFiscalServicoDadosGeraisViewModel(Dto)));
            abaViewModelList.Add(new TotalizacaoAbaViewModel(TotalizacaoViewModel));
            abaViewModelList.Add(new PagamentoAbaViewModel(PagamentoViewModel));
            // The additional-data tab is always added last. Only its inner view model changes: a
            // fiscal-document observation when transmission is off, an auxiliary-document
            // observation when it is on.
            abaViewModelList.Add(!DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor
                ? new DadosAdicionaisAbaViewModel(
                    new ObservacaoDocumentoFiscalViewModel(Dto))
                : new DadosAdicionaisAbaViewModel(new ObservacaoDocumentoAuxiliarViewModel(Dto)));

            AdicionarProjetarAbas(abaViewModelList.ToArray());
        }

        public override void PrincipalViewModelOnAlterouPessoaEvent(object sender, PessoaDto pessoaDto)
        {
            base.PrincipalViewModelOnAlterouPessoaEvent(sender, pessoaDto);
            // Takes the first payment tab, if any. With none, FirstOrDefault yields null and the
            // method stops after the base handling.
            var pagamentoAbaViewModel = Abas.OfType<PagamentoAbaViewModel>().FirstOrDefault();

            if (!pagamentoAbaViewModel.IsNotNull())
            {
                return;
            }

            // The consumer flag from the selected person drives the payment blocks. When that flag
            // is true, the payment view model is also projected.
            pagamentoAbaViewModel.ViewModel.To<PagamentoViewModel>()?.BloqueiosConsumidorReservadoSistema(pessoaDto.ConsumidorReservadoSistema);
            if (pessoaDto.ConsumidorReservadoSistema)
            {
                pagamentoAbaViewModel.ViewModel.ProjectedAsViewModel();
            }
        }

        /// <summary>
        /// Invoked from the general-information tab with the user's selected movements. The current
        /// form state and the selected Ids are sent to the server, which returns a merged
        /// MovimentacaoDto.
        /// </summary>
        private async void ReferenciarMovimentacoes(IEnumerable<MovimentacaoBaseDto> movimentacoes)
        {
            LoaderProcessoService.MostrarLoader("Importando movimentações");
            await Service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service => service.ImportarMovimentacoesParaDto(
                            ToDto<MovimentacaoDto>(), movimentacoes.Select(x => x.Id).ToArray())).ContinueWith(task =>
                            {
                                // Runs first in the continuation, so the loader is hidden whether
                                // the call succeeded or faulted.
                                LoaderProcessoService.EsconderLoader();

                                if (task.IsFaulted)
                                {
                                    HelperException.ShowLastException(task.Exception);
                                }
                                else
                                {
                                    // The continuation is not bound to the UI thread. The dialog
                                    // and the tab updates are therefore marshalled through
                                    // ThreadPrincipal.
                                    ThreadPrincipal.Executar(() =>
                                    {
                                        var movimentacao = task.Result;

                                        // A non-empty Texto on the result is shown to the user
                                        // before the tabs are updated.
                                        if (!string.IsNullOrEmpty(movimentacao.Texto))
                                        {
                                            DialogoFactory.MostrarDialogoConfirma(movimentacao.Texto);
                                        }

                                        // Every tab whose view model implements
                                        // IViewModelMovimentacaoReferenciada receives the same
                                        // returned movement.
                                        foreach (var aba in Abas.Where(a => a.ViewModel.Is<IViewModelMovimentacaoReferenciada>()))
                                        {
                                            aba.ViewModel.To<IViewModelMovimentacaoReferenciada>()
                                                .SetarInformacoesMovimentacoesReferenciada(movimentacao);
                                        }
                                    });
                                }
                            });
        }

        private void ValidarMovimentacoesSelecionadasParaReferenciar(IEnumerable<MovimentacaoBaseDto> movimentacoesReferenciadas)
        {
            // Rejects the whole selection if even one item is not DavOs, for example two DavOs
            // plus one of another type. An empty selection passes.
            if (movimentacoesReferenciadas.Any(x => x.Tipo != MelriRa.Infrastructure.Crosscutting.Enum.TipoMovimentacao.DavOs))
            {
                throw new Exception("Somente movimentações do tipo DAV-OS podem ser importadas.");
            }
        }

        /// <summary>
        /// The base recalculation runs first, so payment totalization works on the values it leaves
        /// behind.
        /// </summary>
        public override void OnObterMovimentacaoCalculada()
        {
            base.OnObterMovimentacaoCalculada();
            PagamentoViewModel.Totalizar();
        }
    }
}
