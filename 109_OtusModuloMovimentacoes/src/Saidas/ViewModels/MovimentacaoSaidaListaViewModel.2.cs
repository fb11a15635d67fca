/*
 * Runs the actions on the selected outgoing movement in a list view model. These include building
 * DAV, DAV-OS and budget reports, cancelling an NFS-e by substitution, generating production
 * orders, merging payments, invoicing services, transmitting an NFS-e and printing 40-column
 * receipts on a non-fiscal printer. Most actions have a matching Pode predicate that checks Itens,
 * SelecionadoValido, the movement type, the situation code, configuration flags and permissions
 * before touching Itens.Selecionado. The asynchronous actions share LoaderProcessoService, showing
 * the loader before a service call and hiding it on success, in a catch or in a finally. The print
 * actions reload the selected movement through ObterItemSelecionadoAtualizado and pick a receipt
 * layout from DadosSistema.TamanhoBobina.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm.DataAnnotations;
using DevExpress.Xpf.Printing;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Core.Exceptions;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.AtestadoOrdemServico;
using MelriRa.Application.Main.Dto.Boleto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.OrganizationalDepartment;
using MelriRa.Application.Main.Dto.OrganizationalDepartment.Ecommerce;
using MelriRa.Application.Main.Dto.Products;
using MelriRa.Application.Main.Dto.Produtos;
using MelriRa.Application.Main.Dto.Reports;
using MelriRa.Application.Main.Dto.TaxInformation;
using MelriRa.Application.Main.Queries.Protocolo;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao.Contratos;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Extensions;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Views;
using MelriRa.Infrastructure.Crosscutting.Report.ReportItemModel;
using MelriRa.Infrastructure.Crosscutting.Report.ReportItemModel.Atestado;
using MelriRa.Infrastructure.Crosscutting.Report.ReportItemModel.Danfce;
using MelriRa.Infrastructure.Crosscutting.Report.ReportItemModel.Danfe;
using MelriRa.Infrastructure.Crosscutting.Report.ReportItemModel.Danfse;
using MelriRa.Infrastructure.Crosscutting.Report.ReportItemModel.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Report.ReportItemModel.Simples;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Atestado;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Dav;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Danfce;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Danfe;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Danfse;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Ecommerce;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Boleto;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.DavOs;
using MelriRa.Infrastructure.Crosscutting.Report.Reports.Orcamento;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Debug;
using Otus.Infraestrutura.ImpressoraNaoFiscal;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports.Danfce;
using Otus.Infraestrutura.Reports.Danfe;
using Otus.Infraestrutura.Reports.Danfse;
using Otus.Infraestrutura.Reports.Dav;
using Otus.Infraestrutura.Reports.DavOs;
using Otus.Infraestrutura.Reports.Orcamento;
using Otus.Infraestrutura.Utils.ModeloGrip.Delegates;
using Otus.Infraestrutura.Utils.SheetManipulator;
using Otus.Infraestrutura.Views;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Helper;
using Otus.Modulo.Movimentacoes.Impressoes;
using Otus.Modulo.Movimentacoes.Saidas.Contratos;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes.Atestado;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes.Boleto;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes.Danfce;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes.Danfe;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes.Danfse;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes.Ecommerce;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes.Orcamento;
using Otus.Modulo.Movimentacoes.Saidas.Impressoes.Simples;
using Otus.Modulo.Movimentacoes.Saidas.Views;
using Prism.Regions;
using Prism.Unity;
using MelriRa.Infrastructure.Dfe;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, MovimentacaoSaida, IOrigemSaida>
    {
        /// <summary>
        /// Builds or extends a budget report for dto so a caller can gather several movements into
        /// one document. The caller passes null for the first movement and the returned report for
        /// each later one. With three dtos, the first call creates the report from
        /// ObterImpressoOrcamento(dto).Processar() and the next two append their processed pages to
        /// it.
        /// </summary>
        private XtraReport ProcessarImpressoOrcamento(XtraReport relatorio, MovimentacaoDto dto)
        {
            // VerificarImpressaoDav runs before any report is built, on both the create and the
            // append path.
            VerificarImpressaoDav(dto);

            if (HelperObject.IsNull(relatorio))
            {
                relatorio = ObterImpressoOrcamento(dto).Processar();
            }
            else
            {
                relatorio.Pages.AddRange(ObterImpressoOrcamento(dto).Processar().Pages);
            }

            return relatorio;
        }

        /// <summary>
        /// Same create-or-append pattern as ProcessarImpressoOrcamento, but the pages come from
        /// ObterImpressoDavOs. A null report is replaced by the processed one; otherwise only the
        /// new pages are added to the report passed in.
        /// </summary>
        private XtraReport ProcessarImpressaoDavOs(XtraReport relatorio, MovimentacaoDto dto)
        {
            VerificarImpressaoDav(dto);

            if (HelperObject.IsNull(relatorio))
            {
                relatorio = ObterImpressoDavOs(dto).Processar();
            }
            else
            {
                relatorio.Pages.AddRange(ObterImpressoDavOs(dto).Processar().Pages);
            }

            return relatorio;
        }

        /// <summary>
        /// Same create-or-append pattern again, with pages from ObterImpressoDav. Returning the
        /// report lets repeated calls chain one accumulated report across several movements.
        /// </summary>
        private XtraReport ProcessarImpressaoDav(XtraReport relatorio, MovimentacaoDto dto)
        {
            VerificarImpressaoDav(dto);

            if (HelperObject.IsNull(relatorio))
            {
                relatorio = ObterImpressoDav(dto).Processar();
            }
            else
            {
                relatorio.Pages.AddRange(ObterImpressoDav(dto).Processar().Pages);
            }

            return relatorio;
        }

        /// <summary>
        /// Allows substitution cancellation only for a selected NFS-e whose situation code is 2 and
        /// whose history holds no entry with situation code 14. The logged company must also be
        /// null or outside the Minas UF code; only then does the PermitirCancelarDocumentoFiscal
        /// permission decide. Every other case returns false.
        /// </summary>
        private bool PodeCancelarPorSubstituicao()
        {
            if (HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Nfse && Itens.Selecionado.Dto.Situacao.Codigo == 2)
            {
                // All returns true on an empty Historicos collection, so a movement with no
                // history passes this test.
                if (Itens.Selecionado.Dto.Historicos.All(x => !x.SituacaoMovimentacao.Codigo.Equals(14)))
                {
                    var empresa = DadosSistema.EmpresaLogada;
                    // A null company short-circuits the or, so Municipio is never read and the
                    // permission check still decides.
                    if (empresa == null || !empresa.Municipio.Uf.CodigoIbge.Equals(CodigoIbgeUf.Minas))
                        return Sessao.VerificarPermissao<MovimentacaoSaida, PermitirCancelarDocumentoFiscal>();
                }
            }

            return false;
        }

        /// <summary>
        /// Opens CancelamentoSubstituicaoFichaView and passes the selected DTO under the key
        /// "MovimentacaoDto". The navigation callback is empty, so nothing in this method acts on
        /// the navigation result.
        /// </summary>
        private void CancelarPorSubstituicao()
        {
            Navegar("CancelamentoSubstituicaoFichaView", result =>
            {
            },
            new NavigationParameters
            {
                {"MovimentacaoDto", Itens.Selecionado.ViewModel.Dto}
            });
        }

        protected override bool PodeVisualizarMovimentacao()
        {
            // The permission is checked first; the null test on Itens comes before
            // SelecionadoValido so that property is never read on a null list.
            return Sessao.VerificarPermissao<MovimentacaoSaida, VisualizarDetalhesDaMovimentacaoNoGestaoEmpresarial>() &&
                   Itens != null &&
                   Itens.SelecionadoValido;
        }

        /// <summary>
        /// Returns early with an information dialog when production orders are already flagged as
        /// generated. Otherwise it calls the service, refreshes the selected item and hides the
        /// loader. It then removes the item from the list if its situation is still PedidoDeVenda
        /// and confirms success.
        /// </summary>
        private async Task GerarOrdemProducao()
        {
            if (Itens.Selecionado.Dto.OrdensGeradas)
            {
                DialogoFactory.MostrarDialogoOkInformacao("Ordens de produção já geradas!");
                return;
            }

            LoaderProcessoService.MostrarLoader("Gerando Ordem de Produção...");

            try
            {
                await Servico.GerarOrdemProducao(Itens.Selecionado.Dto.IdMovimentacao);
                Itens.Selecionado.AtualizarMovimentacao();

                LoaderProcessoService.EsconderLoader();

                // This runs after AtualizarMovimentacao, so it reads whatever situation that call
                // left on the Dto.
                if (HelperObject.IsNotNull(Itens.Selecionado) && Itens.Selecionado.Dto.Situacao.Codigo.Equals((int)SituacaoMovimentacaoEnum.PedidoDeVenda))
                {
                    Itens.Remove(Itens.Selecionado);
                }

                DialogoFactory.MostrarDialogoOkInformacao("Ordens de produção geradas com sucesso!");
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Requires the industry flag, the Adicionar permission on OrdemProducao and a selected
        /// sale without generated orders whose situation is PedidoDeVenda. This keeps
        /// GerarOrdemProducao's early return for already-generated orders as a second guard.
        /// </summary>
        private bool PodeGerarOrdemProducao()
        {
            return DadosSistema.IsIndustria &&
                   DadosSistema.VerificarPermissao<OrdemProducao, MelriRa.Infrastructure.Crosscutting.Right.Adicionar>() &&
                   HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda && !Itens.Selecionado.Dto.OrdensGeradas && Itens.Selecionado.Dto.Situacao.Codigo == (int)SituacaoMovimentacaoEnum.PedidoDeVenda;
        }

        /// <summary>
        /// The electronic fiscal document preview is offered only for a selected movement of type
        /// Venda.
        /// </summary>
        private bool PodeImprimirPreviewDocumentoFiscalEletronico()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda;
        }

        /// <summary>
        /// Allows XML recreation for a selected Venda or Nfse whose situation code is anything but
        /// 4; with no valid selection it returns false.
        /// </summary>
        private bool PodeRecriarXml()
        {
            if (HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido)
            {
                if (!Itens.Selecionado.Dto.Situacao.Codigo.Equals(4))
                {
                    return Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Nfse;
                }
            }
            return false;
        }

        /// <summary>
        /// Merging is offered only when the combined fiscal document setting is off, and only for a
        /// ComprovanteSaida whose notes are effectivated and whose payments are not yet merged.
        /// </summary>
        private bool PodeMesclarPagamentos()
        {
            return !DadosSistema.ConfiguracaoDto.Saida.EmiteDocumentoFiscalConjugado.Valor &&
                   HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ComprovanteSaida && Itens.Selecionado.Dto.NotasEfetivadas &&
                   !Itens.Selecionado.Dto.PagamentosMesclados;
        }

        /// <summary>
        /// Asks for confirmation, then calls the service for the selected movement and marks
        /// PagamentosMesclados on the local Dto. That flag makes PodeMesclarPagamentos return false
        /// for this item afterwards.
        /// </summary>
        private async Task MesclarPagamentos()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja mesclar os pagamentos desse comprovante?") != MessageBoxResult.Yes)
            {
                return;
            }

            LoaderProcessoService.MostrarLoader(Textos.MensagemAguarde);

            try
            {
                var movimentacaoSelecionada = Itens.Selecionado;

                // If the selection is gone after confirmation, the method leaves here; the finally
                // block still hides the loader shown just before.
                if (HelperObject.IsNull(movimentacaoSelecionada))
                {
                    return;
                }

                await Servico.MesclarPagamentos(movimentacaoSelecionada.Dto.IdMovimentacao);

                Itens.Selecionado.Dto.PagamentosMesclados = true;

                // The loader is hidden before the success dialog, and the finally block hides it
                // again on every exit, including errors.
                LoaderProcessoService.EsconderLoader();
                DialogoFactory.MostrarDialogoOkInformacao("Mesclagem bem sucedida!");
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// After confirmation, runs inside LoaderProcessoService.ExecuteAsync and invoices the
        /// sale's services. The returned notes are appended to the selected Dto.Notas, and the list
        /// data is refreshed.
        /// </summary>
        private async Task FaturarServicos()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja faturar os serviços dessa venda?") == MessageBoxResult.Yes)
            {
                try
                {
                    await LoaderProcessoService.ExecuteAsync(async () =>
                    {
                        var notas = await Servico.FaturarServicos(Itens.Selecionado.Dto.IdMovimentacao, TipoMovimentacao.Venda);
                        Itens.Selecionado.Dto.Notas.AddRange(notas);

                        // Transmission happens automatically only when PodeTransmitirNotaFiscal
                        // accepts the Dto and TransmitirNotaEmissaoAutomatica is on; its result is
                        // stored in NotasEfetivadas.
                        if (PodeTransmitirNotaFiscal(Itens.Selecionado.Dto) && DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaEmissaoAutomatica.Valor)
                        {
                            Itens.Selecionado.Dto.NotasEfetivadas = await TransmitirNotaFiscal(TipoMovimentacao.Venda);
                        }

                        Itens.Selecionado.AtualizarDodosListaSelecao();
                        return Task.FromResult(0);
                    });
                }
                catch
                {
                    DialogoFactory.MostrarDialogoOkErro("Algum item da venda selecionada pode não ser faturável, por favor, atualize a tela e tente novamente.");
                }
            }
        }

        /// <summary>
        /// Invoicing services needs the combined document setting off and a selected Venda that has
        /// services, effectivated products and no effectivated services yet. Situation code 12 is
        /// excluded even when all of these hold.
        /// </summary>
        private bool PodeFaturarServicos()
        {
            if (!DadosSistema.ConfiguracaoDto.Saida.EmiteDocumentoFiscalConjugado.Valor
                && HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido
                && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda && Itens.Selecionado.Dto.TemServicos
                && Itens.Selecionado.Dto.ProdutosEfetivados
                && !Itens.Selecionado.Dto.ServicosEfetivados)
            {
                return !Itens.Selecionado.Dto.Situacao.Codigo.Equals(12);
            }

            return false;
        }

        /// <summary>
        /// The NFS-e transmission setting must be on and the selected Nfse's situation must resolve
        /// to an IPendente instance through SituacoesMovimentacao.ObterPorCodigo. The action is
        /// also blocked while _enviandoEmail is true.
        /// </summary>
        private bool PodeTransmitirNfse()
        {
            return DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor
                   && HelperObject.IsNotNull(Itens)
                   && Itens.SelecionadoValido
                   && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Nfse
                   && HelperObject.Is<IPendente>(SituacoesMovimentacao.ObterPorCodigo(Itens.Selecionado.Dto.Situacao.Codigo))
                   && !_enviandoEmail;
        }

        private async Task TransmitirNfse()
        {
            // Only an explicit No cancels; any other dialog result goes on to transmission.
            if (DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja transmitir a Nota Fiscal de Serviço Eletrônica selecionada?", false) == MessageBoxResult.No)
            {
                return;
            }

            // TransmitirNotaFiscalServicoEletronica catches exceptions raised in its try block, so
            // ProcessarParametroInformadoDto still runs after a failed transmission.
            await TransmitirNotaFiscalServicoEletronica();
            ProcessarParametroInformadoDto(Itens.Selecionado.Dto);
        }

        /// <summary>
        /// Authenticates the user for system access, checks PodeTransmitirNotaFiscal and makes sure
        /// the Dto has a DFe to send. It then transmits Notas[0] with the document model, an empty
        /// product list and the movement's Pessoa as user, refreshes the selection and shows the
        /// returned message.
        /// </summary>
        private async Task TransmitirNotaFiscalServicoEletronica()
        {
            if (!PermissaoAcesso.AutenticarUsuario(Base.Core.Constantes.PermissaoAcesso.ACESSODESISTEMA))
                return;

            try
            {
                if (!PodeTransmitirNotaFiscal(Itens.Selecionado.ViewModel.Dto))
                    return;

                var movimentacaoSelecionada = Itens.Selecionado.ViewModel.Dto;

                // With exactly one note, no server call is made and that note is sent. With zero
                // notes, the fetched DFe becomes Notas[0]. With two or more, the fetched DFe is
                // appended and Notas[0] is still the one transmitted.
                if (HelperObject.IsNull(Itens.Selecionado.ViewModel.Dto.Notas) || Itens.Selecionado.ViewModel.Dto.Notas.Count != 1)
                {
                    LoaderProcessoService.MostrarLoader("Processando...");
                    var dfe = await Servico.ObterDfePor(Itens.Selecionado.ViewModel.Dto.IdMovimentacao);
                    movimentacaoSelecionada.Notas.Add(dfe);
                    LoaderProcessoService.EsconderLoader();
                }

                var dto = await RemessaDfeService.TransmitirNotaFiscal(new OpcoesTransmissaoDto
                {
                    Dfe = movimentacaoSelecionada.Notas[0],
                    Modelo = movimentacaoSelecionada.ModeloDocumentoFiscal,
                    Produtos = new List<Dto.IProdutoListaItem>(),
                    Usuario = movimentacaoSelecionada.Pessoa
                });

                Itens.Selecionado.AtualizarDodosListaSelecao();
                DialogoFactory.MostrarDialogoOkInformacao(dto.Mensagem);
            }
            catch (Exception)
            {
                // Hides the loader, which may have been shown while fetching the DFe, then shows
                // one fixed message whatever the cause.
                LoaderProcessoService.EsconderLoader();
                DialogoFactory.MostrarDialogoOkInformacao("A NFS-e não pode ser emitida por que ocorreu uma falha na comunicação com o Servidor da Prefeitura ou ocorreu uma falha no Certificado Digital. Consulte o Suporte da Otus.");
            }

        }

        /// <summary>
        /// Offers the 40-column DAV-OS print for a selected Venda outside PAF-ECF when printing
        /// DAVs in the back office is allowed. The view model's situation must match Aguardando or
        /// Aprovado through Is, or Concluido through IsExactlyObject.
        /// </summary>
        private bool PodeImprimirDavOs40Colunas()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda && !DadosSistema.IsPafEcf
                   && (HelperObject.Is<Aguardando>(Itens.Selecionado.ViewModel.Situacao)
                       || HelperObject.IsExactlyObject<Concluido>(Itens.Selecionado.ViewModel.Situacao)
                       || HelperObject.Is<Aprovado>(Itens.Selecionado.ViewModel.Situacao))
                   && DadosSistema.PodeImprimirDavNaRetaguarda;
        }

        /// <summary>
        /// Shows the loader, reloads the selected movement, builds the DAV-OS receipt for the
        /// configured roll width and sends it to the non-fiscal printer. Errors are reported, and
        /// the loader is hidden in finally on every exit.
        /// </summary>
        private async Task ImprimirDavOs40Colunas()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var dto = await ObterItemSelecionadoAtualizado();

                // Any roll size other than Bobina46 takes the 79/80 mm layout; for example,
                // Bobina46 yields RelatorioDavOs56Mm57Mm58Mm with the same resumed-item, margin
                // and roll-paper settings.
                IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Bobina46 
                    ? (IRelatorio)new RelatorioDavOs79Mm80Mm(dto, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                    : new RelatorioDavOs56Mm57Mm58Mm(dto, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Same gate as the DAV-OS print, but for a selected ComprovanteSaida instead of a Venda.
        /// </summary>
        private bool PodeImprimirDav40Colunas()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido &&
                   Itens.Selecionado.Dto.Tipo == TipoMovimentacao.ComprovanteSaida && !DadosSistema.IsPafEcf
                   && (HelperObject.Is<Aguardando>(Itens.Selecionado.ViewModel.Situacao)
                       || HelperObject.IsExactlyObject<Concluido>(Itens.Selecionado.ViewModel.Situacao)
                       || HelperObject.Is<Aprovado>(Itens.Selecionado.ViewModel.Situacao))
                   && DadosSistema.PodeImprimirDavNaRetaguarda;
        }

        /// <summary>
        /// Same flow as ImprimirDavOs40Colunas, using the DAV layouts; the data always comes from
        /// ObterItemSelecionadoAtualizado rather than the list's cached Dto.
        /// </summary>
        private async Task ImprimirDav40Colunas()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var dto = await ObterItemSelecionadoAtualizado();

                IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Bobina46
                     ? (IRelatorio)new RelatorioDav79Mm80Mm(dto, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                     : new RelatorioDav56Mm57Mm58Mm(dto, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);

                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// The budget print needs only a selected Orcamento outside PAF-ECF; unlike the DAV prints,
        /// neither the situation nor PodeImprimirDavNaRetaguarda is checked.
        /// </summary>
        private bool PodeImprimirOrcamento40Colunas()
        {
            return HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Orcamento && !DadosSistema.IsPafEcf;
        }

        /// <summary>
        /// Reloads the selected budget and prints it on the non-fiscal printer in the layout chosen
        /// by roll size. The loader is hidden in finally whether printing succeeds or fails.
        /// </summary>
        private async Task ImprimirOrcamento40Colunas()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var dto = await ObterItemSelecionadoAtualizado();

                IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Bobina46
                     ? (IRelatorio)new RelatorioOrcamento79Mm80Mm(dto, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                     : new RelatorioOrcamento56Mm57Mm58Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.RollPaper);

                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Prints a packing-list receipt for the reloaded movement, choosing the DAV or DAV-OS
        /// variant by type and the width by roll size. No resumed-item flag is passed to these
        /// layouts.
        /// </summary>
        private async Task ImprimirRomaneio40Colunas()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var dto = await ObterItemSelecionadoAtualizado();

                IRelatorio relatorio;
                // Only ComprovanteSaida takes the DAV packing list; any other type, such as Venda,
                // falls to the DAV-OS branch.
                if (dto.Tipo == TipoMovimentacao.ComprovanteSaida)
                {
                    relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Bobina46
                     ? (IRelatorio)new RelatorioRomaneioDav79Mm80Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                     : new RelatorioRomaneioDav56Mm57Mm58Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                }
                else
                {

                    // On a Bobina46 roll this branch builds RelatorioRomaneioDavOs56Mm57Mm58Mm;
                    // every other roll size gets the 79/80 mm version.
                    relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Bobina46
                     ? (IRelatorio)new RelatorioRomaneioDavOs79Mm80Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                     : new RelatorioRomaneioDavOs56Mm57Mm58Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                }

                _impressoraNaoFiscalService.Imprimir(relatorio);
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
