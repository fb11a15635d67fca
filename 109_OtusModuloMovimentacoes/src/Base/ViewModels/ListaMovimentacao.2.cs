/*
 * Drives the editing, DANFE printing, sharing and permission checks of a movement list. Edit
 * requests refresh the selected movement through AtualizarDto, run the ECF and permission checks
 * (any failure shows a dialog and cancels navigation), and then open the form view with a freshly
 * built view model. Printing deserializes the stored NF-e XML into NFeProc and, for cancelled
 * movements, the cancellation event, then picks a report layout from the document's tpImp field.
 * Several properties read the selected item or the multi-selection set and assume the list has
 * already been loaded.
 */
using DevExpress.Xpf.Grid;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Exception.Movimentacao;
using MelriRa.Infrastructure.Crosscutting.Exception.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.States;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfePaisagem;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeRetrato;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificado;
using MelriRa.Infrastructure.Crosscutting.Report.Danfe.DanfeSimplificadoTipo2;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Framework;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract partial class ListaMovimentacao<TViewModel, TService, TModulo, TOrigem> : ListaReferencia<MovimentacaoBaseDto, TViewModel, TService, TModulo>
        where TViewModel : ViewModelAtivoBase<MovimentacaoBaseDto>, IViewModelPrincipal, IViewModelSelecao, new()
        where TService : IMovimentacaoService<MovimentacaoBaseDto>
    {
        #region Auxiliar

        /// <summary>
        /// Fills the default chart of accounts and cost centre used for local exits. It returns
        /// only when Saida is explicitly false; when Saida is true, the system defaults overwrite
        /// whatever defaults the DTO already held.
        /// </summary>
        private void PreencherPlanoContaECentroCustoSaidaLocal(MovimentacaoBaseDto dto)
        {
            if (dto.To<MovimentacaoDto>()?.Saida == false)
                return;

            dto.To<MovimentacaoDto>().PlanoContaPadrao = DadosSistema.ObterPlanoContaSaidaLocal();
            dto.To<MovimentacaoDto>().CentroCustoPadrao = DadosSistema.ObterCentroCustoSaidaLocal();
        }

        /// <summary>
        /// Builds a new movement of the given type flagged as calculated by the system. The MD5 of
        /// the authenticated files is attached only when the system runs as PAF; otherwise Md5 is
        /// an empty string.
        /// </summary>
        private MovimentacaoDto CriarMovimentacaoDtoPorTipo(TipoMovimentacao tipoMovimentacao)
        {
            return new MovimentacaoDto(tipoMovimentacao)
            {
                Md5 = DadosSistema.IsPaf ? this._arquivoAuxiliarService.Md5ArquivosAutenticados : string.Empty,
                CalculadoPeloSistema = true
            };
        }

        /// <summary>
        /// Opens the form view and passes it a view model built from the DTO. The view model type
        /// must have a constructor that takes the DTO. The parameter key is the view model's type
        /// name. If the type does not implement IViewModelPrincipal, the `as` cast passes null.
        /// </summary>
        protected void NavegarFicha(string viewFicha, Type viewModel, MovimentacaoBaseDto dto)
        {
            Navegar(viewFicha,
                    aec =>
                    {
                    },
                    new NavigationParameters
                    {
                        { viewModel.Name, Activator.CreateInstance(viewModel, dto) as IViewModelPrincipal },
                    });
        }

        #endregion Auxiliar

        #region Editar

        /// <summary>
        /// Order matters: the DTO is reloaded first, so the checks below see current situation and
        /// history rather than the possibly stale grid row. Any exception, including those thrown
        /// by the checks, is shown as a dialog and navigation does not happen.
        /// </summary>
        protected async Task Editar(string viewEditarFicha, Type tipoViewModel, MovimentacaoBaseDto movimentacaoDto)
        {
            try
            {
                var dto = await this.AtualizarDto(movimentacaoDto);

                this.VerificarAlteracaoDavImpressoEcf(dto);

                // Situations 5 and 18 are the ones VerificarPermissaoParaEditar tests by name in
                // its messages.
                if (dto.Situacao.Codigo.Equals(5)
                    || dto.Situacao.Codigo.Equals(18))
                        this.VerificarPermissaoParaEditar(dto);

                // A history entry recording a generated invoice also triggers the permission
                // check, so it can run twice when both conditions hold; it only throws, so
                // repeating it changes nothing.
                if (dto.Historicos.Any(x => x.Observacao.Contains("Fatura gerada com sucesso")))
                    this.VerificarPermissaoParaEditar(dto);

                this.NavegarFicha(viewEditarFicha, tipoViewModel, dto);
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Applies only to DAV, order and DevolucaoLinx types. Under PAF-ECF, a document printed by
        /// the ECF can still be edited on its print date. Example: printed yesterday, today's date
        /// is greater, so it throws; printed earlier today, the dates are equal and editing
        /// proceeds.
        /// </summary>
        private void VerificarAlteracaoDavImpressoEcf(MovimentacaoDto dto)
        {
            if (dto.Tipo != TipoMovimentacao.Dav && dto.Tipo != TipoMovimentacao.Pedido && dto.Tipo != TipoMovimentacao.DevolucaoLinx)
                return;

            if (Otus.Infraestrutura.Models.DadosSistema.IsPafEcf
                && dto.ImpressoEcf
                && DateTime.Now.Date > dto.DataImpressoEcf.Date)
                throw new Exception("É vedada a edição de DAV impresso por ECF.");
        }

        /// <summary>
        /// Applies only to DAV and order types. The three checks are independent, and each one
        /// throws on the first missing permission. The invoice check on TipoDavOs code 1 runs
        /// whatever the situation is, as long as Editar called this method.
        /// </summary>
        private void VerificarPermissaoParaEditar(MovimentacaoDto dto)
        {
            if (dto.Tipo != TipoMovimentacao.Dav && dto.Tipo != TipoMovimentacao.Pedido)
                return;

            if (dto.Situacao.Codigo.Equals(5)
                && !Sessao.VerificarPermissao<MovimentacaoSaida, PermitirAlterarDavDavOsEntregue>())
                    throw new Exception("Usuário sem permissão de acesso para editar DAV e/ou DAV-OS com situação 'Entregue'.");

            if (dto.Situacao.Codigo.Equals(18)
                && !Sessao.VerificarPermissao<MovimentacaoSaida, PermitirAlterarDavDavOsPronto>())
                    throw new Exception("Usuário sem permissão de acesso para editar DAV-OS com situação 'Pronto'.");

            if (dto.TipoDavOs.Codigo.Equals(1)
                && !Sessao.VerificarPermissao<MovimentacaoSaida, PermitirAlterarDavOsJaGerouFatura>())
                    throw new Exception("Usuário sem permissão de acesso para editar DAV-OS que já gerou fatura.");
        }

        /// <summary>
        /// When a non-fiscal DANFE printer is configured and is not "Nenhuma", the document is
        /// built once and printed NumeroCopiasDanfeNfe times; with zero copies nothing is printed
        /// and no preview appears. Without a printer, the user gets a preview dialog instead.
        /// </summary>
        protected async Task ImprimirDocumentoFiscalEletronico(EntityBaseDto dto)
        {
            var relatorioDanfe = await ObterImpressoDocumentoFiscalEletronico(dto);

            if (DadosSistema.ImpressoraNaoFiscalDanfeNfe.IsNotNull() && DadosSistema.ImpressoraNaoFiscalDanfeNfe != "Nenhuma")
            {
                relatorioDanfe.PrinterName = DadosSistema.ImpressoraNaoFiscalDanfeNfe;
                relatorioDanfe.CreateDocument();

                for (int i = 0; i < DadosSistema.NumeroCopiasDanfeNfe; i++)
                {
                    relatorioDanfe.Print();
                }
            }
            else
            {
                relatorioDanfe.ShowPreviewDialog();
            }
        }

        /// <summary>
        /// Situation code 4 produces a cancellation receipt, which needs both the cancellation
        /// event XML and the original NF-e XML. Every other situation renders the normal DANFE from
        /// the DFe XML alone.
        /// </summary>
        protected async Task<XtraReport> ObterImpressoDocumentoFiscalEletronico(EntityBaseDto dto)
        {
            var impressaoDfeDto = await this.ObterImpressaoDfe(dto);

            if (dto.To<MovimentacaoBaseDto>().Situacao.Codigo == 4)
            {
                var procEventoNFe = this.ObterProcEventoNFe(impressaoDfeDto.XmlEventoCancelamento);
                var nfeProc = this.ObterNfeProc(impressaoDfeDto.DFe);

                return this.ObterComprovanteCancelamento(nfeProc, procEventoNFe);
            }

            var nfeProcEncontrada = this.ObterNfeProc(impressaoDfeDto.DFe);

            return this.ObterDanfe(nfeProcEncontrada);
        }

        /// <summary>
        /// Deserializes the event XML into ProcEventoNFe through HelperXml and casts the result
        /// with To.
        /// </summary>
        protected ProcEventoNFe ObterProcEventoNFe(string xmlProcEventoNfe)
        {
            return HelperXml.StringXmlToObject(xmlProcEventoNfe, typeof(ProcEventoNFe)).To<ProcEventoNFe>();
        }

        /// <summary>
        /// Any tpImp other than 3 uses the portrait receipt with the company's document number,
        /// logo and the DANFE NF-e printer margins. tpImp 3 uses the simplified receipt, whose
        /// margins come from the client configuration's non-fiscal printer; that configuration is
        /// fetched once for each margin.
        /// </summary>
        protected XtraReport ObterComprovanteCancelamento(NFeProc nfeProc, ProcEventoNFe nfeProcEventoNfe)
        {
            var impressaoDfe = ImpressaoDfe.Criar().ComNFeProc(nfeProc).ComProcEventoNFe(nfeProcEventoNfe).Build();
            IRelatorio relatorio;

            if (nfeProc.NFe.InfNFe.Ide.tpImp != 3)
                relatorio = new RelatorioDanfeRetratoComprovanteCancelamento()
                            .ComImpressaoDfe(impressaoDfe)
                            .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                            .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                            .ComMargemEsquerda(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                            .ComMargemSuperior(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe);
            else
                relatorio = new RelatorioDanfeSimplificadoComprovanteCancelamento()
                            .ComImpressaoDfe(impressaoDfe)
                            .ComMargemEsquerda(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                            .ComMargemSuperior(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior());

            return relatorio.Processar();
        }

        /// <summary>
        /// Deserializes an nfeProc XML string into NFeProc; ObterImpressoDocumentoFiscalEletronico
        /// and ObterComprovanteCancelamento depend on the NFe.InfNFe.Ide path being filled.
        /// </summary>
        protected NFeProc ObterNfeProc(string xmlNfeProc)
        {
            return HelperXml.StringXmlToObject(xmlNfeProc, typeof(NFeProc)).To<NFeProc>();
        }

        protected XtraReport ObterDanfe(NFeProc nfeProc)
        {
            #region Parametros

            // A single "Via" parameter with value 1, wrapped with the NFeProc below; only the
            // tpImp 6 layout receives it.
            var parmetros = new List<IParametro>
            {
                new Parametro
                {
                    Tipo = typeof(int),
                    Titulo = "Via",
                    Valor = 1
                }
            };

            var parametros = new Parametros
            {
                ListaDeParametros = parmetros,
                Objeto = nfeProc
            };

            #endregion Parametros

            IRelatorio relatorio;
            // Layout choice by tpImp: 1 gives portrait, 3 gives simplified, 6 gives simplified
            // type 2, and any other value, including unexpected ones, falls through to landscape.
            if (nfeProc.NFe.InfNFe.Ide.tpImp == 1) // Retrato
            {
                relatorio = new RelatorioDanfeRetrato()
                 .ComNfeProc(nfeProc)
                 .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                 .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                 .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                 .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                 .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                 .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                 .ComExibirAssinaturaDataRecebimentoTodasPaginase(DadosSistema.ConfiguracaoDto.Saida.ExibirAssinaturaDataRecebimentoTodasPaginas.Valor)
                 .ComImprimirItemResumidoDanfeNfe(DadosSistema.ImprimirItemResumidoDanfeNfe)
                 .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                 .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                 .ComImprimirFcpItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                 .ComImprimirStItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                 .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                 .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                 .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
            }
            else if (nfeProc.NFe.InfNFe.Ide.tpImp == 3)
            {
                // The simplified layout takes only quantity decimals, the client printer margins
                // and the tax-reform totals flag; logo, watermark and item printing options are
                // not applied here.
                relatorio = new RelatorioDanfeSimplificado()
                   .ComNfeProc(nfeProc)
                   .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                   .ComMargemEsquerda(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemEsquerda())
                   .ComMargemSuperior(_configuracaoClientService.ObterConfiguracao().ImpressoraNaoFiscal.RetornarMargemSuperior())
                   .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);
            }
            else if (nfeProc.NFe.InfNFe.Ide.tpImp == 6)
            {
                // Unlike the other layouts, this one is configured through its constructor and the
                // Parametros property rather than fluent methods, and it uses the general
                // non-fiscal left margin.
                relatorio = new RelatorioDanfeSimplificadoTipo2(nfeProc,
                                                             DadosSistema.ImprimirDanfeResumidoNfce,
                                                             DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                                                             DadosSistema.EmpresaLogada.Imagem)
                {
                    Parametros = parametros,
                };
            }
            else
            {
                relatorio = new RelatorioDanfePaisagem()
                    .ComNfeProc(nfeProc)
                    .ComCpfCnpj(DadosSistema.EmpresaLogada.CpfCnpj)
                    .ComImagem(DadosSistema.EmpresaLogada.Imagem)
                    .ComImagemMarcaAgua(DadosSistema.EmpresaLogada.ImagemMarcaAgua)
                    .ComTransparenciaMarcaAgua(DadosSistema.EmpresaLogada.TransparenciaMarcaAgua)
                    .ComMargemEsquerdaImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemEsquerdaImpressoraNaoFiscalDanfeNfe)
                    .ComMargemSuperiorImpressoraNaoFiscalDanfeNfe(DadosSistema.MargemSuperiorImpressoraNaoFiscalDanfeNfe)
                    .ComImprimirItemResumidoDanfeNfe(DadosSistema.ImprimirItemResumidoDanfeNfe)
                    .ComCasasDecimaisQuantidade(DadosSistema.ConfiguracaoDto.Geral.CasasDecimaisQuantidade.Valor)
                    .ComImprimirCodigoBarrasItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirCodigoBarrasItemDanfeNfe.Valor)
                    .ComImprimirFcpItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirFcpItemDanfeNfe.Valor)
                    .ComImprimirStItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirStItemDanfeNfe.Valor)
                    .ComImprimirUnidadeQuantidadeTributariaItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirUnidadeQuantidadeTributariaItemDanfeNfe.Valor)
                    .ComImprimirNumeroEItemPedidoCompraItemDanfeNfe(DadosSistema.ConfiguracaoDto.Saida.ImprimirNumeroEItemPedidoCompraItemDanfeNfe.Valor)
                    .ComSuprimirTotaisReformaTributariaDanfeNfe(DadosSistema.SuprimirTotaisReformaTributariaDanfeNfe);

            }

            // Each branch assigns relatorio, so Processar always runs on the chosen layout.
            return relatorio.Processar();
        }

        #endregion Editar

        #region Envio Email

        /// <summary>
        /// Built from the currently selected item's DTO, so a list item must be selected before
        /// calling.
        /// </summary>
        protected EnvioEmailMovimentacaoService ObterEnvioEmailService()
        {
            return EnvioEmailMovimentacaoService.Criar(_service, this.Itens.Selecionado.Dto, this._boletoProxyService, _configuracaoClientService);
        }

        /// <summary>
        /// Same inputs as the e-mail service: the service, the selected item's DTO, the boleto
        /// proxy and the client configuration.
        /// </summary>
        protected CompartilharWhatsAppService ObterCompartilharWhatsAppService()
        {
            return CompartilharWhatsAppService.Criar(this._service, this.Itens.Selecionado.Dto, this._boletoProxyService, _configuracaoClientService);
        }

        /// <summary>
        /// Being async void, the caller continues without waiting for the history entry to be saved
        /// and cannot catch its exceptions.
        /// </summary>
        protected async void AdicionarHistoricoEmailEnviado(string email)
        {
            await AdicionarHistorico($"E-mail enviado com sucesso para {email}");
        }

        protected async void AdicionarHistoricoCompatilhamentoWhatsApp(string telefone)
        {
            await AdicionarHistorico($"Compartilhado com sucesso para {telefone}");
        }

        #endregion Envio Email

        #region Atualizacao

        /// <summary>
        /// Reloads the selected item through AtualizarDto, so callers work with the server's
        /// current state rather than the grid copy.
        /// </summary>
        protected async Task<MovimentacaoDto> ObterItemSelecionadoAtualizado()
        {
            return await this.AtualizarDto(this.Itens.Selecionado.Dto);
        }

        protected async Task<MovimentacaoDto> ObterItemSelecionadoAtualizado(MovimentacaoBaseDto dto)
        {
            return await this.AtualizarDto(dto);
        }

        #endregion Atualizacao

        #region Eventos View

        #region Exibir Componentes
        /// <summary>
        /// Row actions are hidden as soon as at least one movement is checked for a bulk operation.
        /// </summary>
        public Visibility ExibirAcoesItemLista
        {
            get
            {
                return (!MovimentacoesSelecionadas.Any()) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Uses the same rule as ExibirAcoesItemLista; it is virtual so derived lists can hide the
        /// "more" option independently.
        /// </summary>
        public virtual Visibility ExibirOpcaoMaisNasAcoesItemLista
        {
            get
            {
                return (!MovimentacoesSelecionadas.Any()) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the base member with its own value stored through GetProperty/SetProperty, so code
        /// that reaches it through the base type reads a different property.
        /// </summary>
        public new Visibility CheckBoxVisibility
        {
            get { return GetProperty(() => this.CheckBoxVisibility); }
            set { SetProperty(() => this.CheckBoxVisibility, value); }
        }
        #endregion Exibir Componentes

        #region Permissoes
        protected bool PodeNavegarFicha
        {
            get
            {
                // False only while the current state is StateView<Navegacao>; a null Estado makes
                // the `is` test false, so navigation is allowed.
                return !(this.Estado?.VerificarEstado() is StateView<Navegacao>);
            }
        }

        protected bool PodeManterMovimentacao
        {
            get
            {
                // Single-item actions are allowed only when no movement is checked.
                return MovimentacoesSelecionadas.IsEmpty();
            }
        }

        protected bool PodeManterMovimentacoes
        {
            get
            {
                // All returns true on an empty selection, so this also holds when nothing is
                // checked; otherwise every checked movement must have situation code 2.
                return MovimentacoesSelecionadas.All(x => x.Dto.Situacao.Codigo == 2);
            }
        }

        protected bool PodeEfetivarItemSelecionado
        {
            get
            {
                // Maps the selected item's situation code to its situation model and allows
                // efetivar only when that model implements IPendente.
                return SituacoesMovimentacao.ObterPorCodigo(this.Itens.Selecionado.Dto.Situacao.Codigo).Is<IPendente>();
            }
        }
        #endregion Permissoes

        #endregion Eventos View

    }
}
