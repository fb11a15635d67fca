/*
 * Base view model for lists of stock and fiscal movements. It adds to the generic reference list
 * the actions a user runs on the highlighted row or on the rows ticked by checkbox: changing a
 * movement's situation, viewing, duplicating, invoicing, adding history and working with
 * electronic fiscal notes. Navigation parameters arrive through OnParametroInformado, which keeps
 * the selection callbacks and sends a passed movement DTO through server-side enrichment before
 * the base class handles it. Most actions read Itens.Selecionado or the ticked rows of Itens.Data,
 * call a WCF service inside a using block, show a loader or notification, and then navigate or
 * refresh the list. Derived classes supply the email, sharing, file separation and NF-e
 * transmission actions and can override the visibility, status query and focus hooks.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.BuscaMovimentacao;
using MelriRa.Application.Main.Dto.Movimentacoes.DocumentosFiscaisEletronicos;
using MelriRa.Application.Main.Dto.Movimentacoes.SituacoesMovimentacao;
using MelriRa.Application.Main.Dto.Pessoas;
using MelriRa.Application.Main.Dto.Tecnicos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using Otus.Infraestrutura.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.Views;
using Otus.Modulo.Movimentacoes.Reports.EspelhoDocumentoFiscal;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Otus.Modulo.Movimentacoes.DocumentoFiscalEletronico.Base.Enum;
using Otus.Modulo.Movimentacoes.DocumentoFiscalEletronico.Base.Extension;
using MelriRa.Infrastructure.Crosscutting.Mvvm.MessageServices;
using Otus.Modulo.Movimentacoes.NotasFiscaisConsumidor.Views;
using Otus.Modulo.Movimentacoes.NotasFiscaisConsumidor.Helper;
using MelriRa.Infrastructure.Crosscutting.CrossCutting.Enums;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public abstract partial class ListaMovimentacao<TViewModel, TService, TModulo, TOrigem> : ListaReferencia<MovimentacaoBaseDto, TViewModel, TService, TModulo>
        where TViewModel : ViewModelAtivoBase<MovimentacaoBaseDto>, IViewModelPrincipal, IViewModelSelecao, new()
        where TService : IMovimentacaoService<MovimentacaoBaseDto>
    {
        /// <summary>
        /// Callback for a selection that returns many movements. OnParametroInformado stores it
        /// from the navigation parameter keyed with this type's name, and it stays null when the
        /// caller passed none.
        /// </summary>
        protected SelecaoNavigateParameterCallBack<IEnumerable<MovimentacaoBaseDto>> SelecaoListaNavigateParameterCallBack;
        /// <summary>
        /// Callback for a single MovimentacaoDto selection, stored the same way from the parameter
        /// keyed with its own generic type name.
        /// </summary>
        protected SelecaoNavigateParameterCallBack<MovimentacaoDto> SelecaoListaNavigateParameterCallBackMovimentacaoDto;
        /// <summary>
        /// Shows the short user messages raised by the situation, viewing, merge and selection
        /// checks.
        /// </summary>
        protected readonly INotificacao Notificacao;
        /// <summary>
        /// Used by ProcessarParametroInformadoDto to ask for the beneficiary description of an
        /// establishment, which then replaces the logo path.
        /// </summary>
        public readonly IBoletoProxyService _boletoProxyService;
        private readonly IArquivoAuxiliarService _arquivoAuxiliarService;
        private readonly IConfiguracaoClientService _configuracaoClientService;
        protected ISelecaoNavigateParameterCallBack _selecaoNavigateParameterCallBackWithService;

        /// <summary>
        /// Read by ProcessarParametroInformadoDto to decide whether the logo path is switched per
        /// establishment; when it is null that step is skipped.
        /// </summary>
        public MovimentacaoBaseDto DtoSelecionado;
        /// <summary>
        /// Prints the fiscal document preview built in ImprimirPreviewDocumentoFiscalEletronico.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;	

        /// <summary>
        /// Actions whose bodies depend on the concrete movement kind; each derived list implements
        /// them for its own service and documents.
        /// </summary>
        protected abstract Task SepararArquivos();
        protected abstract Task EnviarEmail();

        protected abstract Task CompartilharWhatsApp();

        /// <summary>
        /// Guard and action pair for transmitting the highlighted NF-e; the generic
        /// TransmitirNfe&lt;TModuleService&gt; helper further down transmits a set of DTOs.
        /// </summary>
        protected abstract bool PodeTransmitirNfe();
        protected abstract Task TransmitirNfe();

        protected abstract bool PodeTransmitirNfeSelecionadas();
        protected abstract void TransmitirNfeSelecionadas();
        /// <summary>
        /// Tells the list whether rows of this kind may be ticked for selection.
        /// </summary>
        public abstract bool PodeSelecionarItem { get; }

        /// <summary>
        /// Enables the situation change only for a valid highlighted row that already has a number
        /// above zero, and only for reseller or support users. For those users only Inventario,
        /// Entrada and Venda qualify, and every other case returns false. Example: a numbered Venda
        /// opened by a support user gives true; the same Venda opened by any other user gives
        /// false.
        /// </summary>
        public bool PodeAlterarSituacao()
        {
            if (HelperObject.IsNotNull(Itens) && HelperObject.IsNotNull(Itens.Selecionado) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Numero > 0)
            {
                if (DadosSistema.UsuarioRevendaLogado || DadosSistema.UsuarioSuporteLogado)
                {
                    return Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Inventario || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Entrada || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda;
                }

            }
            return false;
        }

        /// <summary>
        /// Gathers the situations allowed for the highlighted movement, collects the reasons that
        /// block it, may insert system situations, and then opens the situation-change view with
        /// all of it. Any exception ends in one error dialog with commit set.
        /// </summary>
        private async Task AlterarSituacao()
        {
            try
            {
                SituacaoMovimentacaoDto _situacao = new SituacaoMovimentacaoDto();
                SituacoesMovimentacao.SituacoesMovimentacao _situacaoMovimentacao = new SituacoesMovimentacao.SituacoesMovimentacao();

                List<SituacaoMovimentacao> situacoes = new List<SituacaoMovimentacao>();
                // The base list of situations comes from BuscaSituacao for the movement's type.
                // Later steps append to it, and the view receives both the list and the distinct
                // types it contains.
                situacoes.AddRange(_situacaoMovimentacao.BuscaSituacao(Itens.Selecionado.Dto.Tipo));

                // Origin groups the sale-side types under Venda and the purchase-side types under
                // Compra; any other type stays Nenhum.
                TipoMovimentacao origem = TipoMovimentacao.Nenhum;

                List<string> lstTitulosBloqueados = new List<string>();

                if (Itens.Selecionado != null)
                {
                    if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Venda ||
                        Itens.Selecionado.Dto.Tipo == TipoMovimentacao.VendaECF ||
                        Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DevolucaoVenda ||
                        Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalConsumidor)
                        origem = TipoMovimentacao.Venda;

                    if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Compra ||
                        Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Entrada ||
                        Itens.Selecionado.Dto.Tipo == TipoMovimentacao.DevolucaoCompra)
                        origem = TipoMovimentacao.Compra;


                }


                // Each string added here becomes one bullet in the blocking message built further
                // down; the list does not stop the flow by itself.
                if (Itens.Selecionado.Dto.Situacao.Codigo == ConstantesMovimentacoes.SITUACAO_BOLETO_TITULO_BAIXADO_MANUALMENTE)
                {
                    lstTitulosBloqueados.Add("Movimetação com título baixado manualmente.");
                }

                // A movement emitted today or later gets the due-date change situation. It is
                // looked up with the key and values in config; if the returned record has a
                // different code, it is filled in and inserted under SituacoesMovimentacao, then
                // added to the list. Errors here show as a notification and do not stop the rest
                // of the method.
                if (Itens.Selecionado.Dto.DataHoraEmissao >= DateTime.Today)
                {
                    try
                    {
                        _situacao.Codigo = ConstantesMovimentacoes.SITUACAO_BOLETO_ALTERAR_DATA_VENCIMENTO;
                        _situacao.Descricao = "Aguardando Alteração Data Vencimento";
                        object[] config = new object[] { $"alterar-data-carteira-{_situacao.Codigo}", ConstantesMovimentacoes.SITUACAO_BOLETO_ALTERAR_DATA_VENCIMENTO, "Situação do sistema", _situacao.Descricao, 1, DateTime.Now, DadosSistema.CodigoUsuarioLogado, DateTime.Now };
                        _situacaoMovimentacao = await _situacaoMovimentacao.GetByExpressionAsync("Codigo=?|TipoMovimentacao=?", config, null);
                        if (_situacaoMovimentacao.Codigo != ConstantesMovimentacoes.SITUACAO_BOLETO_ALTERAR_DATA_VENCIMENTO)
                        {
                            _situacaoMovimentacao.Codigo = ConstantesMovimentacoes.SITUACAO_BOLETO_ALTERAR_DATA_VENCIMENTO;
                            _situacaoMovimentacao.Descricao = "Aguardando Alteração Data Vencimento";
                            _situacaoMovimentacao.OrigemTipo = 1;
                            _situacaoMovimentacao.Inclusao = DateTime.Now;
                            _situacaoMovimentacao.CodigoUsuario = DadosSistema.CodigoUsuarioLogado;
                            _situacaoMovimentacao.Alteracao = DateTime.Now;
                            _situacaoMovimentacao = await _situacaoMovimentacao.InsertAsync(new object[] { "SituacoesMovimentacao" });
                        }
                        situacoes.Add(_situacaoMovimentacao);
                    }
                    catch (Exception e)
                    {
                        Notificacao.MostrarNotificacao(e.Message);
                    }
                }
                else
                {
                    // For an older movement already in the due-date change situation, the
                    // situation moves to the one whose code is SITUACAO_BOLETO_EM_PROCESSO_BAIXA
                    // in the list. If that code is not in the list, the new situation gets code 0
                    // and an empty description.
                    if (Itens.Selecionado.Dto is MovimentacaoDto selecionado)
                    {
                        if (selecionado.Situacao.Codigo == ConstantesMovimentacoes.SITUACAO_BOLETO_ALTERAR_DATA_VENCIMENTO)
                        {
                            try
                            {
                                // This assignment is replaced a few lines further on by the new
                                // SituacaoMovimentacaoDto, so the value the movement keeps is the
                                // one built below.
                                selecionado.Situacao = situacoes.FirstOrDefault(x => x.Codigo == Itens.Selecionado.Dto.Situacao.Codigo);
                                SituacaoMovimentacaoDto situacao = new SituacaoMovimentacaoDto();
                                situacao.Codigo = situacoes.FirstOrDefault(a => a.Codigo == ConstantesMovimentacoes.SITUACAO_BOLETO_EM_PROCESSO_BAIXA)?.Codigo ?? 0;
                                situacao.Descricao = situacoes.FirstOrDefault(a => a.Codigo == ConstantesMovimentacoes.SITUACAO_BOLETO_EM_PROCESSO_BAIXA)?.Descricao ?? "";
                                selecionado.Situacao = situacao;
                            }
                            catch (Exception e)
                            {
                                Notificacao.MostrarNotificacao(e.Message);
                            }
                        }
                    }
                }

                // Type-specific blocking rules. A service note blocks when approved, cancelled or
                // invoiced. An inventory blocks when its code equals the Inventario status. An
                // NFC-e blocks when its commission is paid. Any other movement blocks when its
                // situation equals SITUACAO_BOLETO_TITULO_ARCHIVED.
                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaServico)
                {
                    bool bloquearTitulo = Itens.Selecionado.Dto.Situacao.Codigo == (int)StatusMovimentacaoOrdemServico.Aprovado
                                            || Itens.Selecionado.Dto.Situacao.Codigo == (int)StatusMovimentacaoOrdemServico.Cancelado
                                                || Itens.Selecionado.Dto.Situacao.Codigo == (int)StatusMovimentacaoOrdemServico.Faturado;

                    if(bloquearTitulo)
                        lstTitulosBloqueados.Add("Movimetação de ordem de serviço está aprovada, cancelada ou faturada.");
                }
                else if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Inventario)
                {
                    if (Itens.Selecionado.Dto.Situacao.Codigo == (int)StatusMovimentacaoOrdemServico.Inventario)
                        lstTitulosBloqueados.Add("Movimentação de inventário já concluído.");
                }
                else if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaFiscalConsumidor || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaServico)
                {
                    MovimentacaoDto movimentacaoImportacao = (MovimentacaoDto)Itens.Selecionado.Dto;
                    // ComissaoPaga is a string; null or empty is read as "false" before
                    // HelperObject.ToBool converts it, so an empty credential never blocks.
                    var isComissaoPaga = HelperObject.ToBool(string.IsNullOrEmpty(movimentacaoImportacao.Credenciais.ComissaoPaga) ? "false" : movimentacaoImportacao.Credenciais.ComissaoPaga);
                    if (isComissaoPaga)
                    {
                        lstTitulosBloqueados.Add("Movimentação já em archived Financeiro.");
                    }
                }
                else
                {
                    if(Itens.Selecionado.Dto.Situacao?.Codigo == ConstantesMovimentacoes.SITUACAO_BOLETO_TITULO_ARCHIVED)
                        lstTitulosBloqueados.Add("Movimentação já em archived Financeiro.");
                }

                // These situation codes end the method without opening the change view. The user
                // gets a message holding the type's abbreviation and the movement number in
                // parentheses. The confirmed code selects the first wording and the other codes a
                // second one.
                if (Itens.Selecionado.Dto.Situacao.Codigo == ConstantesMovimentacoes.SITUACAO_BOLETO_TITULO_CONFIRMADO || Itens.Selecionado.Dto.Situacao.Codigo == 29 || Itens.Selecionado.Dto.Situacao.Codigo == ConstantesMovimentacoes.SITUACAO_BOLETO_TITULO_ARQUIVADO_MODULO_FINANCEIRO)
                {
                    string mensagem1 = "(" + Itens.Selecionado.Dto.Tipo.ObterSigla() + " " + Itens.Selecionado.Dto.Numero + ")";
                    string mensagem2 = Itens.Selecionado.Dto.Situacao.Codigo == ConstantesMovimentacoes.SITUACAO_BOLETO_TITULO_CONFIRMADO ? $"Já existe um título definido ou em archived no financeiro para essa {Itens.Selecionado.Dto.Tipo.ObterDescricao()} {mensagem1}.\nAcesse o módulo financeiro e localize o título da movimentação referenciada." : 
                                                                                                                                            $"Já existe um título arquivado no financeiro para essa {Itens.Selecionado.Dto.Tipo.ObterDescricaoModulo()} {mensagem1}.\nAcesse o módulo financeiro e localize o título  da movimentação referenciada.";

                    Notificacao.MostrarNotificacao(mensagem2);
                    return;
                }
                else
                {
                    // Only when the situation code lies between SITUACAO_BOLETO_AGUARDANDO_GERACAO
                    // and SITUACAO_BOLETO_PROBLEMA_COM_GERACAO_BOLETO, as HelperValidate.Between
                    // bounds them, and no blocking reason was found, is the installment-block
                    // situation fetched or inserted. This works the same way as the due-date one
                    // above.
                    if (HelperValidate.Between(Itens.Selecionado.Dto.Situacao.Codigo, ConstantesMovimentacoes.SITUACAO_BOLETO_AGUARDANDO_GERACAO, ConstantesMovimentacoes.SITUACAO_BOLETO_PROBLEMA_COM_GERACAO_BOLETO) && lstTitulosBloqueados.Count() == 0)
                    {
                        _situacao.Codigo = ConstantesMovimentacoes.SITUACAO_BOLETO_BLOQUEAR_PARCELA;
                        _situacao.Descricao = "Aguardando Bloqueio";
                        object[] config = new object[] { $"bloqueio-parcela-{_situacao.Codigo}", ConstantesMovimentacoes.SITUACAO_BOLETO_BLOQUEAR_PARCELA, "Situação do sistema", _situacao.Descricao, 1, DateTime.Now, DadosSistema.CodigoUsuarioLogado, DateTime.Now };
                        _situacaoMovimentacao = await _situacaoMovimentacao.GetByExpressionAsync("Codigo=?|TipoMovimentacao=?", config, null);
                        if (_situacaoMovimentacao.Codigo != ConstantesMovimentacoes.SITUACAO_BOLETO_BLOQUEAR_PARCELA)
                        {
                            _situacaoMovimentacao.Codigo = ConstantesMovimentacoes.SITUACAO_BOLETO_BLOQUEAR_PARCELA;
                            _situacaoMovimentacao.Descricao = "Aguardando Bloqueio";
                            _situacaoMovimentacao.OrigemTipo = 1;
                            _situacaoMovimentacao.Inclusao = DateTime.Now;
                            _situacaoMovimentacao.CodigoUsuario = DadosSistema.CodigoUsuarioLogado;
                            _situacaoMovimentacao.Alteracao = DateTime.Now;
                            _situacaoMovimentacao = await _situacaoMovimentacao.InsertAsync(new object[] { "SituacoesMovimentacao" });
                        }

                        situacoes.Add(_situacaoMovimentacao);
                    }
                }

                // An empty string means nothing blocks; otherwise each reason is appended on its
                // own line after a fixed heading. Example: two reasons give the heading followed
                // by "\n -first" and "\n -second".
                string mensagemBloqueados = "";
                if (lstTitulosBloqueados.Any())
                {
                    string mensagemLista = string.Empty;

                    foreach (var itemMensagem in lstTitulosBloqueados)
                    {
                        mensagemLista += $"\n -{itemMensagem}";
                    }

                    mensagemBloqueados = $"Os seguintes motivos impedem que essa movimentação possa ser incluida/alterada nesse archived financeiro:{mensagemLista}";
                }

                // MostrarAcoesBoleto is false only when several rows are ticked and
                // SelecionadosDiferentes reports that they differ. MovimentacoesSelecionadas
                // carries every ticked row, not only the highlighted one.
                var movimentacaoAlterarSituacaoViewModel = new MovimentacaoAlterarSituacaoViewModelDto
                {
                    SituacaoMovimentacao = Itens.Selecionado.Dto.Situacao.Codigo,
                    Situacoes = new List<TipoMovimentacao>(situacoes.Select(s => s.TipoMovimentacao).Distinct()),
                    MostrarAcoesBoleto = (Itens.HasMultiplosSelecionados && SelecionadosDiferentes()) ? false : true,
                    Origem = origem,
                    MovimentacoesSelecionadas = Itens.Data.Where(x => x.Selecionado == true).ToList(),
                    SituacoesMovimentacao = new List<SituacaoMovimentacaoDto>(situacoes),
                    TitulosBloqueados = mensagemBloqueados
                };

                ProcessarNavegacao(ConstantesModulos.Movimentacao.Views.AlterarSituacaoMovimentacao, movimentacaoAlterarSituacaoViewModel);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "Não foi possivel prosseguir!", commit: true);
            }
        }

        /// <summary>
        /// Enabled only for a valid highlighted Entrada or Inventario whose situation code is 2;
        /// SepararArquivosVisivel exposes the same test for binding.
        /// </summary>
        private bool PodeSepararArquivos() => HelperObject.IsNotNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Situacao.Codigo == 2 && (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Entrada || Itens.Selecionado.Dto.Tipo == TipoMovimentacao.Inventario);

        public bool SepararArquivosVisivel => PodeSepararArquivos();

        /// <summary>
        /// Fixed help text for the search box, listing the supported search forms, including "+" to
        /// combine terms and "|" to search several documents at once.
        /// </summary>
        public string ToolTipPesquisa => "Aqui você pode pesquisar por:" +
            "\nNúmero do documento, todos os campos disponíveis na busca de pessoas, nome do vendedor, nome do técnico," +
            "\ntodos os campos disponíveis na busca de objetos, entre outros..." +
            "\n\nVocê ainda pode fazer combinações de pesquisa, por exemplo:" +
            "\nDigite 'documento + qualquer palavra do nome' para retornar cadastros que combinem essas palavras" +
            "\nDigite 'documento'|'documento' para buscar por 2 ou mais documentos simultaneamente";

        /// <summary>
        /// Reads up to three entries from the navigation parameters, each keyed by its type name. A
        /// missing or differently typed entry becomes null through the "as" cast, which leaves a
        /// callback null or makes ProcessarParametroInformadoDto return at once. The checkbox
        /// column is made visible before the base class processes the parameters.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            ProcessarParametroInformadoCustomListaCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<IEnumerable<MovimentacaoBaseDto>>).Name] as SelecaoNavigateParameterCallBack<IEnumerable<MovimentacaoBaseDto>>);
            ProcessarParametroInformadoCustomListaCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<MovimentacaoDto>).Name] as SelecaoNavigateParameterCallBack<MovimentacaoDto>);
            // ProcessarParametroInformadoDto is async void and not awaited, so only its part up to
            // the first await runs before the lines below; its remaining steps finish later.
            ProcessarParametroInformadoDto(navigationParameters[typeof(MovimentacaoDto).Name] as MovimentacaoBaseDto);
            
            CheckBoxVisibility = Visibility.Visible;

            base.OnParametroInformado(sender, navigationParameters);
        }

        /// <summary>
        /// Handles a DTO returned from another view. A CriarNotaFiscaisAvulsasViewRetorno passes
        /// several checks before the notes are created on the server; every other DTO goes straight
        /// to the base class.
        /// </summary>
        protected override async void ProcessarParametroRetornadoCustom(MovimentacaoBaseDto dto)
        {
            if (dto is CriarNotaFiscaisAvulsasViewRetorno criarNotaFiscaisAvulsasViewRetorno)
            {
                // No created notes means there is nothing to confirm, so the user is warned and
                // the result is dropped.
                if (criarNotaFiscaisAvulsasViewRetorno.NotasFiscaisAvulsas.Count() == 0)
                {
                    HelperOtus.TratarAviso("Nenhuma nota fiscal avulsa criada na origem informada. Favor verificar movimentações de origem e suas situações destas no módulo de movimentações!");
                    return;
                }

                // A note whose CST description is empty, or whose issuer has no state
                // registration, sends the user back to the note editing view with the same return
                // object so the data can be completed.
                if (criarNotaFiscaisAvulsasViewRetorno.NotasFiscaisAvulsas.FirstOrDefault(_ => String.IsNullOrEmpty(_.ICMS.SituacaoTributaria.ObterDescricaoCST())) != null)
                {
                    HelperOtus.TratarAviso("Não possível gerar as notas fiscais avulsas! Necessário a aplicação de estado e CFOP na nota fiscal avulsa antes da geração definitiva. Favor aplicar estado e CFOP ou utilizar padrões e regra!");
                    NavegarPorNomeCustom(ConstantesModulos.DocumentoFiscalEletronico.Views.ManterNotaFiscalAvulsaCustom, criarNotaFiscaisAvulsasViewRetorno, true);
                    return;
                }

                if (criarNotaFiscaisAvulsasViewRetorno.NotasFiscaisAvulsas.FirstOrDefault(_ => String.IsNullOrEmpty(_.Emitente.IE)) != null)
                {
                    HelperOtus.TratarAviso("Não possível gerar as notas fiscais avulsas! Necessário colocar inscrição estadual no emitente antes da geração definitiva. Favor aplicar estado e CFOP ou utilizar padrões e regra!");
                    NavegarPorNomeCustom(ConstantesModulos.DocumentoFiscalEletronico.Views.ManterNotaFiscalAvulsaCustom, criarNotaFiscaisAvulsasViewRetorno, true);
                    return;
                }

                // Before creating notes, the ids of listed movements that emit NF-e or NFC-e but
                // have no authorized note go to the service. It returns up to 100 records from
                // page 1, ordered by movement and series, filtered to the pending authorization,
                // duplicated and error situations combined as flags.
                using (var service = WcfServices.ServicoModuloNotaFiscalEletronicaFrente)
                {
                    var pendentes = Itens.Data.Where(i => ((MovimentacaoDto)i.Dto).NotasFiscaisEletronica.Any(_ => _.Tipo == TipoNotaFiscalEletronica.EmiteNfce || _.Tipo == TipoNotaFiscalEletronica.EmiteNfe) && !((MovimentacaoDto)i.Dto).NotasFiscaisEletronica.Any(_ => _.Situacao == SituacaoEnviaDocumentoFiscal.Autorizado)).Select(i => ((MovimentacaoDto)i.Dto).Id).ToList();

                    var pendentesMesmaEstacao = await service.ManterConsultarMovimentacaoDocumentoFiscal(new MovimentacaoDocumentoFiscalDto { IdsMovimentacoesNotaFiscal = pendentes },
                        new List<OrderBy> { new OrderBy("IdMovimentacao", false), new OrderBy("Serie", false) }, 1, 100, HelperCotacaoOutraMoeda.CodigoModuloConfiguracoaFiscalRegional,
                        SituacaoEnviaDocumentoFiscal.AutorizacaoPendente | SituacaoEnviaDocumentoFiscal.Duplicado | SituacaoEnviaDocumentoFiscal.Erro);
                    // Records are grouped per movement, and the groups not counted as authorized
                    // are reported as open. Example: 3 groups with 1 counted as authorized gives
                    // qtdEmAberto 2, and the message mentions both counts.
                    if (pendentesMesmaEstacao.TotalRegistros > 0)
                    {
                        string mensagemUsuario;
                        var notaFiscalMovimentacaoDocumentoFiscals = pendentesMesmaEstacao.Data.GroupBy(x => x.Movimentacao.Id).ToList();
                        var qtdAutorizadas = notaFiscalMovimentacaoDocumentoFiscals
                            .Select(s => s.Where(f => f.NotaFiscalEletronica.Situacao == SituacaoEnviaDocumentoFiscal.Autorizado).Select(f => f.NotaFiscalEletronica.Serie)).Distinct().Count();
                        var qtdEmAberto = notaFiscalMovimentacaoDocumentoFiscals.Count - qtdAutorizadas;
                        if (qtdAutorizadas > 0)
                        {
                            mensagemUsuario = $"Foram encontradas {qtdAutorizadas} Notas na situação de AUTORIZADO.";
                            if (qtdEmAberto > 0)
                            {
                                mensagemUsuario += $"\nAlém de {qtdEmAberto} {(qtdEmAberto == 1 ? "Nota" : "Notas")} fora da situação de AUTORIZADO." +
                                          "\n\nAcesse a opção de gerenciar notas fiscais eletrônicas, utilize as opções de buscas avançada e localize pela data para filtrar as movimentações e tratar os registros." +
                                          "\n\nNão pode abandonar nota fiscal com situação diferente de AUTORIZADO!";
                            }
                        }
                        else
                        {
                            mensagemUsuario = $"Existem {qtdEmAberto} as Notas fora da situação de AUTORIZADO." +
                                    "\n\nAcesse a opção de gerenciar notas fiscais eletrônicas, utilize as opções de buscas avançada e localize pela data para filtrar as movimentações e tratar os registros." +
                                    "\n\nNão pode abandonar nota fiscal com situação diferente de AUTORIZADO!";
                        }
                        HelperOtus.TratarAviso(mensagemUsuario);
                        try
                        {
                            // The fiscal document management view opens after the warning; a
                            // failure to navigate is ignored so the flow still reaches the check
                            // below.
                            NavegarPorNomeCustom(ConstantesModulos.DocumentoFiscalEletronico.Views.ManterMovimentacaoDocumentoFiscalCustom, null, true);
                        }
                        catch
                        { }

                        // With no authorized notes nothing is created; when some are authorized,
                        // the flow continues to creation despite the open ones.
                        if (qtdAutorizadas == 0)
                            return;
                    }
                }

                // The service for manually emitted notes validates and creates the notes while a
                // loading indicator is shown. On error the exception is shown with an empty
                // message and the result is not passed on. The indicator is closed in every case.
                using (var service = WcfServices.ServicoModuloNotaFiscaisEmitidasManualmente)
                {
                    var _mensagem = string.Empty;
                    var _criarNotaFiscaisAvulsasViewRetorno = HelperObject.To<CriarNotaFiscaisAvulsasViewRetorno>(criarNotaFiscaisAvulsasViewRetorno);
                    try
                    {
                        ProcessarCarregamento("Criando nota fiscal, aguarde!");
                        criarNotaFiscaisAvulsasViewRetorno = await service.ValidarCriarNotasFiscaisEmitidasSelecionadas(_criarNotaFiscaisAvulsasViewRetorno);
                    }
                    catch (Exception ex)
                    {
                        HelperException.ShowLastException(ex, _mensagem);
                        return;
                    }
                    finally
                    {
                        ProcessarFimCarregamento();
                    }
                }

                // Marks the returned object as confirmed before the base class receives it.
                criarNotaFiscaisAvulsasViewRetorno.NavegacaoConfirmada = true;

                base.ProcessarParametroRetornadoCustom(criarNotaFiscaisAvulsasViewRetorno);
                return;
            }

            base.ProcessarParametroRetornadoCustom(dto);
        }

        /// <summary>
        /// Overloads chosen by parameter type; each stores its callback in the matching field,
        /// replacing any earlier value, null included.
        /// </summary>
        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<IEnumerable<MovimentacaoBaseDto>> selecaoNavigateParameterCallBack) => SelecaoListaNavigateParameterCallBack = selecaoNavigateParameterCallBack;

        private void ProcessarParametroInformadoCustomListaCallBack(SelecaoNavigateParameterCallBack<MovimentacaoDto> selecaoNavigateParameterCallBack) => SelecaoListaNavigateParameterCallBackMovimentacaoDto = selecaoNavigateParameterCallBack;

		/// <summary>
		/// Prepares a movement passed in by navigation. Consumer notes, service notes and sale
		/// returns are recognised by the document's type or by its auxiliary document type. These
		/// are reloaded from the service with products read from the auxiliary file, and their Tipo
		/// is then set from the auxiliary type. After that the default observation is filled, the
		/// base processing runs, the logo may change and the situation hook is called.
		/// </summary>
		public async void ProcessarParametroInformadoDto(MovimentacaoBaseDto dto)
        {
            if (dto == null) return;

            // HelperObject.To with null-conditional access leaves tipoAuxiliar null when the
            // conversion or the fiscal document yields null. The direct casts in the condition
            // below expect a MovimentacaoDto with a DocumentoFiscalEletronico.
            var tipoAuxiliar = HelperObject.To<MovimentacaoDto>(dto)?.DocumentoFiscalEletronico?.TipoMovimentacaoDocumentoAuxiliar;
            if (((MovimentacaoDto)dto).DocumentoFiscalEletronico.TipoMovimentacao == TipoMovimentacao.NotaFiscalConsumidor ||
                ((MovimentacaoDto)dto).DocumentoFiscalEletronico.TipoMovimentacao == TipoMovimentacao.NotaServico ||
                ((MovimentacaoDto)dto).DocumentoFiscalEletronico.TipoMovimentacao == TipoMovimentacao.DevolucaoVenda ||
                tipoAuxiliar == TipoMovimentacao.NotaFiscalConsumidor || 
                tipoAuxiliar == TipoMovimentacao.NotaServico || 
                tipoAuxiliar == TipoMovimentacao.DevolucaoVenda)
            {
                using (var service = WcfServices.ServicoModuloMovimentacao)
                {
                    dto = await service.ManterImportacaoCapturarProdutosDoArquivoAuxiliar(dto);
                }

                // After the reload, Tipo follows the auxiliary type. An auxiliary type that
                // matches none of these tests leaves Tipo as the service returned it.
                if (((MovimentacaoDto)dto).DocumentoFiscalEletronico.TipoMovimentacaoDocumentoAuxiliar == TipoMovimentacao.NotaFiscalConsumidor)
                {
                    dto.Tipo = TipoMovimentacao.NotaFiscalConsumidor;
                }
                else if (((MovimentacaoDto)dto).DocumentoFiscalEletronico.TipoMovimentacaoDocumentoAuxiliar == TipoMovimentacao.NotaServico)
                {
                    dto.Tipo = TipoMovimentacao.NotaServico;
                }
                else if (((MovimentacaoDto)dto).DocumentoFiscalEletronico.TipoMovimentacaoDocumentoAuxiliar == TipoMovimentacao.DevolucaoVenda)
                {
                    dto.Tipo = TipoMovimentacao.DevolucaoVenda;
                }
                else if (((MovimentacaoDto)dto).DocumentoFiscalEletronico.TipoMovimentacaoDocumentoAuxiliar.IsRepasseNotaFiscalConsumidorExterno())
                {
                    dto.Tipo = ((MovimentacaoDto)dto).DocumentoFiscalEletronico.TipoMovimentacaoDocumentoAuxiliar;
                }
            }

            PreencherObservacaoPadrao(dto);

            await ProcessarParametroRetornadoAsync(dto);

            // Applies only when multi-branch billing is enabled and DtoSelecionado has no
            // situation (null or code 0). It must also be an OrdemDeServico, Compra, Venda or
            // VendaECF whose establishment code is not 0. The system logo path then becomes the
            // description returned for that establishment, or the configured default path when
            // that is null or empty.
            if (DadosSistema.ConfiguracaoDto.Cobranca.ControleMultiFiliaisCobranca.Valor && DtoSelecionado != null && ((DtoSelecionado.Situacao == null || DtoSelecionado.Situacao.Codigo == 0) && (((DtoSelecionado.Tipo == TipoMovimentacao.OrdemDeServico || DtoSelecionado.Tipo == TipoMovimentacao.Compra || DtoSelecionado.Tipo == TipoMovimentacao.Venda || DtoSelecionado.Tipo == TipoMovimentacao.VendaECF))) && DtoSelecionado.Estabelecimento != null && DtoSelecionado.Estabelecimento.Codigo != 0))
            {
                var fileName = await _boletoProxyService.DescricaoDoCedenteAsync(DtoSelecionado.Estabelecimento.Codigo);
                if (!string.IsNullOrEmpty(fileName))
                    DadosSistema.Logomarca.EnderecoLogomarca = fileName;
                else
                    DadosSistema.Logomarca.EnderecoLogomarca = DadosSistema.ConfiguracaoDto.Geral.EnderecoLogomarca.Valor;
            }
            
            // Called without await; the base ConsultarSituacao does no query itself and derived
            // lists supply one.
            ConsultarSituacao();
        }

        /// <summary>
        /// Empty hook; derived lists override it to print their service note.
        /// </summary>
        public virtual void ImprimirNotaFiscalServicoEletronica(MovimentacaoBaseDto dto) { }

        /// <summary>
        /// Runs on a thread-pool task that is not awaited, so the caller returns at once while the
        /// loader stays visible until the finally block.
        /// </summary>
        private void ProcessarNFeEntradaAsync(MovimentacaoBaseDto dto) => Task.Run(async () =>
        {
            try
            {
                // notaGerada starts true, so a null reply counts as success; only an explicit
                // false from the service sends notification 1002.
                var notaGerada = true;
                LoaderProcessoService.MostrarLoader("Gerando arquivo da nota fiscal aguarde...");
                using (var service = WcfServices.ServicoModuloNotaFiscalEletronicaFrente)
                {
                    var notaGeradaRetorno = await service.ManterGerarXmlEntradaNFe(HelperObject.To<MovimentacaoDto>(dto));
                    if (notaGeradaRetorno.HasValue)
                    {
                        notaGerada = notaGeradaRetorno.Value;
                    }

                }

                if (!notaGerada)
                {
                    NotificacaoMensagem.Send(new ParamNotificacaoDto() { Id = 1002, Mensagem = " " });
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "Falha ao gerar XML da nota");
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        });

        /// <summary>
        /// Transmits the given movements, converted to a list of MovimentacaoDto, through a service
        /// of type TModuleService created at run time. A false result sends notification 1002, any
        /// exception is shown, and the loader is hidden in every case.
        /// </summary>
        protected async Task TransmitirNfe<TModuleService>(IEnumerable<MovimentacaoBaseDto> dtos) where TModuleService : ICrudMovimentacaoDocumentoFiscalEletronicoService<MovimentacaoDto>
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Transmitindo notas fiscais aguarde...");
                var retorno = false;
                using (var service = HelperCotacaoOutraMoeda.CriarServivoModuloDinamicamente<TModuleService>())
                {
                    retorno = await service.ReprocessarTransmitirDocumentoSelecionado(HelperObject.To<List<MovimentacaoDto>>(dtos), false);
                }

                if (!retorno)
                {
                    NotificacaoMensagem.Send(new ParamNotificacaoDto() { Id = 1002, Mensagem = " " });
                }
                   
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "Falha ao transmitir a nota fiscal");
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Asks the module service of type TModuleService, through _service.Canal, for the
        /// situation of the note in dto. Errors are shown and the loader is hidden in every case.
        /// </summary>
        protected async Task ConsultarSituacao<TModuleService>(MovimentacaoBaseDto dto) where TModuleService : INotaFiscalEletronicaModuleService
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Consultando situacao notas fiscais aguarde...", false);

                await _service.Canal<TModuleService>(service => service.ConsultarSituacao(dto));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "Falha ao consultar a nota fiscal");
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// True when the situation code changed and the new code is 4 or 12. Example: 3 to 4 gives
        /// true, 4 to 4 gives false, 3 to 5 gives false. Both DTOs need a non-null Situacao.
        /// </summary>
        private static bool DeveEstornarShipay(MovimentacaoBaseDto anterior, MovimentacaoBaseDto atual)
        {
            return !anterior.Situacao.Codigo.Equals(atual.Situacao.Codigo) &&
                    (atual.Situacao.Codigo.Equals(4) || atual.Situacao.Codigo.Equals(12));
        }

        /// <summary>
        /// Sends the recreate-XML request through _service.Canal without awaiting the result.
        /// </summary>
        protected void RecriarXml<TModuleService>(MovimentacaoBaseDto dto) where TModuleService : INotaFiscalEletronicaModuleService => _service.Canal<TModuleService>(service => service.RecriarXml(dto));

        /// <summary>
        /// Derived lists may hide the view action; VisualizarMovimentacaoVisivel exposes the same
        /// value for binding.
        /// </summary>
        protected virtual bool PodeVisualizarMovimentacao() => true;

        public bool VisualizarMovimentacaoVisivel => PodeVisualizarMovimentacao();

        /// <summary>
        /// Opens the read-only view of the highlighted movement after reloading it in full. A null
        /// DTO or Id 0 is reported as possibly damaged. A non-empty sale-return validation message
        /// stops the navigation.
        /// </summary>
        private async Task VisualizarMovimentacao()
        {
            var movimentacaoDto = (MovimentacaoDto)Itens.Selecionado.Dto;

            if (movimentacaoDto == null || movimentacaoDto.Id == 0)
            {
                Notificacao.MostrarNotificacao("Não foi possível visualizar a movimentação. Essa movimentação pode estar corrompida. Por favor verifique os itens dessa movimentação.");
                return;
            }

            MovimentacaoDto movimentacaoDtoCompleta = (MovimentacaoDto)await ObterMovimentacaoCompleta(movimentacaoDto);

            var mensagemErroDevolucaoVenda = new MovimentacaoBase()
                .DevolucaoVendaCustomValidation((MovimentacaoBaseDto)movimentacaoDtoCompleta, false);

            if (!string.IsNullOrEmpty(mensagemErroDevolucaoVenda))
            {
                Notificacao.MostrarNotificacao(mensagemErroDevolucaoVenda);
                return;
            }

            base.ProcessarNavegacao(ConstantesModulos.Movimentacao.Views.VisualizarMovimentacao, movimentacaoDtoCompleta);
        }

        /// <summary>
        /// Reloads the highlighted movement, builds the fiscal document mirror report from it and
        /// sends it to the non-fiscal printer. Errors go to the exception dialog and the loader is
        /// hidden in every case.
        /// </summary>
        public async Task ImprimirPreviewDocumentoFiscalEletronico()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo preview...");

                var movimentacao = await ObterItemSelecionadoAtualizado();

                var report = new RelatorioEspelhoDocumentoFiscal(movimentacao);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalDanfeNfe(report);
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, "", false, false);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Command handler for a chosen situation; obj must be a SituacaoMovimentacaoDto, and a
        /// null obj does nothing.
        /// </summary>
        protected async void AdicionarSituacao(object obj)
        {
            try
            {
                if (obj == null) return;

                SituacaoMovimentacaoDto situacao = (SituacaoMovimentacaoDto)obj;

                MovimentacaoDto movimentacao = (MovimentacaoDto)Itens.Selecionado.Dto;

                // The history call is not awaited. The service changes the situation in a
                // continuation after that call finishes, while the local DTO is updated right away
                // below, so the list shows the new situation before the server has stored it.
                AdicionarHistorico($"Situação alterada de \"{movimentacao.Situacao.Descricao}\" para \"{situacao.Descricao}\".")
                .ContinueWith(async t => {
                    using (var service = WcfServices.ServicoModuloMovimentacao)
                    {
                        await service.ManterAlterarSituacao(movimentacao, situacao);
                    }
                });


                // Updating the local DTO before ProcessarItemAlteradoCustom lets the item change
                // handler see the new situation.
                movimentacao.Situacao = situacao; 

                ProcessarItemAlteradoCustom();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex, $"Não foi possível definir a situação. {ex.Message}", false);
            }
            finally
            {
                // Focus is restored through the hook unless the application reports that an undo
                // command is running.
                if (!(Prism.PrismApplication.Current as IPrismApplicationAcessor).ExecutarDesfazerCommandBase)
                    DormirAsyncRecuperarFoco();
            }
        }

        /// <summary>
        /// Hook for derived lists; the base returns default.
        /// </summary>
        public virtual Task ConsultarSituacao() => default;

        /// <summary>
        /// Empty hook; derived lists restore focus, optionally for a given situation.
        /// </summary>
        protected virtual void DormirAsyncRecuperarFoco(SituacaoMovimentacao situacao = null)
        {
        }

        /// <summary>
        /// Adds the same observation to every ticked row, opening one movement service per row,
        /// then refreshes the list unless the skip rule below applies. Nothing happens when no row
        /// is ticked.
        /// </summary>
        protected async Task AdicionarHistorico(string observacao)
        {
            if (Itens.Data.Any(_ => _.Selecionado))
            {
                var itensSelecionados = Itens.Data.Where(_ => _.Selecionado).ToList();

                List<int> tipoMovimentacao = new List<int>();

                tipoMovimentacao.Add((int)TipoMovimentacao.Inventario);
                tipoMovimentacao.Add((int)TipoMovimentacao.OrdemDeServico);

                var historicoOrdemServico = 0;

                foreach (var viewModelDto in (from item in itensSelecionados where item.Selecionado select item))
                {
                    var movimentacao = (MovimentacaoDto)viewModelDto.Dto;

                    using (var service = WcfServices.ServicoModuloMovimentacao)
                    {
                        await service.ManterAdicionarHistorico(movimentacao, observacao);
                    }

                    // For inventory and service order rows, the status code of the last such row
                    // is kept for the refresh check.
                    if (tipoMovimentacao.Contains((int)movimentacao.Tipo))
                        historicoOrdemServico = movimentacao.StatusMovimentacaoOrdemServico.Codigo;
                }

                HelperNotification.Success($"Histórico adicionado com sucesso!", false);

                // When the list holds any inventory or service order and the observation equals
                // the default text for the kept status, the success message is shown but the list
                // is not refreshed. If no ticked row matched, the kept status stays 0.
                if (Itens.Data.Any(h => tipoMovimentacao.Contains((int)h.Dto.Tipo)) && observacao == DadosSistema.ObservacaoPadraoOrdemServico(historicoOrdemServico))
                    return;

                await Itens.AtualizarAsync();
            }
        }
        /// <summary>
        /// Sends the observation and the new status for every ticked row; the list is refreshed
        /// only when it holds no inventory or service order rows.
        /// </summary>
        protected async Task AdicionarHistoricoEAlterarStatus(string observacao, StatusDocumentoAuxiliarOrdemServicoDto status)
        {
            if (Itens.Data.Any(_ => _.Selecionado))
            {
                var itensSelecionados = Itens.Data.Where(_ => _.Selecionado).ToList();

                List<int> tipoMovimentacao = new List<int>
                {
                    (int)TipoMovimentacao.Inventario
                    ,(int)TipoMovimentacao.OrdemDeServico
                };

                foreach (var viewModelDto in itensSelecionados)
                {
                    var movimentacao = (MovimentacaoDto)viewModelDto.Dto;
                    using (var service = WcfServices.ServicoModuloMovimentacao)
                    {
                        var atualizarItens = service.ManterAdicionarHistoricoAtualizarStatus(movimentacao, observacao, status);
                    }
                }

                HelperNotification.Success($"Histórico adicionado com sucesso!", false);

                if (Itens.Data.Any(_ => tipoMovimentacao.Contains((int)_.Dto.Tipo)))
                    return;

                await Itens.AtualizarAsync();
            }
        }

        /// <summary>
        /// Returns the movement as refreshed by the service, or the given DTO unchanged when the
        /// service returns null. The argument must be a MovimentacaoDto or the cast throws.
        /// </summary>
        protected async Task<MovimentacaoDto> AtualizarDto(MovimentacaoBaseDto movimentacaoBaseDto)
        {
            var movimentacaoDto = (MovimentacaoDto)movimentacaoBaseDto;

            using (var service = WcfServices.ServicoModuloMovimentacao)
            {
                var movimentacaoDtoRetorno = await service.ManterAtualizarMovimentacao(movimentacaoDto);

                if (movimentacaoDtoRetorno != null)
                    return movimentacaoDtoRetorno;
            }

            return movimentacaoDto;
        }

        /// <summary>
        /// idMovimentacao must hold a whole number in long range; long.Parse throws for null,
        /// non-numeric or overflowing text before the service is called.
        /// </summary>
        protected async Task<MovimentacaoGestaoEmpresarialDto> ObterMovimentacaoGestaoEmpresarial(string idMovimentacao)
        {
            using (var service = WcfServices.ServicoModuloMovimentacao)
            {
                return await service.ObterMovimentacaoGestaoEmpresarial(long.Parse(idMovimentacao));
            }
        }

        /// <summary>
        /// Space-bar shortcut: marks the highlighted row through its own Selecionar, then runs the
        /// list-level checks for it.
        /// </summary>
        private void SelecionarBarraEspaco()
        {
            Itens.Selecionado.Selecionar();

            Selecionar(Itens.Selecionado);

        }

        /// <summary>
        /// Sets the highlighted row, validates it and refreshes the two action-bar properties that
        /// depend on the selection; obj must be a TViewModel.
        /// </summary>
        public virtual void Selecionar(object obj)
        {
            Itens.Selecionado = (TViewModel)obj;
            ValidarSelecao();

            RaisePropertyChanged(() => this.ExibirAcoesItemLista);
            RaisePropertyChanged(() => this.ExibirOpcaoMaisNasAcoesItemLista);
        }

        /// <summary>
        /// Each rule throws to reach the single catch, which shows the message and unticks the
        /// highlighted row. A row is refused when it has no number, when the ticked rows span more
        /// than one type, and for manual note records or service notes. Example: ticking a Venda
        /// while a Compra is ticked gives two groups, so the row is unticked.
        /// </summary>
        private void ValidarSelecao()
        {
            try
            {
                if (Itens.Selecionado.Dto.Numero == 0)
                {
                    throw new Exception("Movimentação sem numeração não pode ser referenciada.");
                }

                if (Itens?.Data?.Where(x => ((IViewModelSelecao)x).Selecionado)?.GroupBy(x => (int)x.Dto.Tipo)?.Count() > 1)
                {
                    throw new Exception("Movimentação com origem diferente das movimentações já selecionadas!");

                }

                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.AlteracaoOuInutilizacaoFiscal)
                {
                    throw new Exception("Registro de nota emitida manualmente não pode ser referenciada.");
                }

                if (Itens.Selecionado.Dto.Tipo == TipoMovimentacao.NotaServico)
                {
                    throw new Exception("Nota fiscal de serviço não pode ser referenciada.");
                }
            }
            catch (Exception ex)
            {
                Notificacao.MostrarNotificacao(ex.Message);
                Itens.Selecionado.Selecionado = false;
            }

        }

        /// <summary>
        /// Starts adding a movement of the given type. After the shared pre-checks it either
        /// invoices the ticked rows in batch, or validates a merge of auxiliary documents, fills
        /// the new DTO from the first ticked row and opens the editing view.
        /// </summary>
        protected async void Adicionar<T>(string viewAdicionarFicha, TipoMovimentacao tipoMovimentacao, string[] idsMovimentacoesFaturar = null, bool mesclandoDocumentoAuxiliarVendaOrdemServico = false, bool mesclandoDocumentoAuxiliarVendaOrcamento = false,bool importandoServicos = false, bool importantoProdutosEServicos = false)
        {
            var movimentacaoDto = new MovimentacaoDto
            {
                Tipo = tipoMovimentacao
            };

            // Entrada movements use a supplier and every other type a customer.
            movimentacaoDto.TipoPessoa = tipoMovimentacao == TipoMovimentacao.Entrada ? TipoPessoa.Fornecedor : TipoPessoa.Cliente;

            if (!await ValidarAntesAdicionarEditar())
                return;

            // Batch invoicing path, chosen by the type argument alone. The ticked DTOs go to the
            // hierarchy service, the calling thread sleeps two seconds, and the list navigates to
            // CaminhoNavegacao, skipping the rest of the method.
            if (typeof(T) == typeof(FaturarEmLoteAheViewModelDto))
            {
                List<MovimentacaoBaseDto> movimentacoes;
                movimentacoes = Itens.Data.Where(x => x.Selecionado == true).Select(_ => _.Dto).ToList();
                using (var service = WcfServices.ServicoModuloHierarquia)
                    await service.FaturarEmLoteAhe(new FaturarEmLoteAheViewModelDto() { MovimentacoesSelecionadas = movimentacoes });
                Thread.Sleep(2000);
                base.ProcessarNavegacao(CaminhoNavegacao);
                return;
            }

            // A merge requires the service validation to return an empty message; a non-empty
            // message or an exception is shown and adding stops. CaminhoNavegacao is set to the
            // target view before the check.
            if (mesclandoDocumentoAuxiliarVendaOrdemServico || mesclandoDocumentoAuxiliarVendaOrcamento)
            {
                CaminhoNavegacao = viewAdicionarFicha;
                MovimentacaoDto movimentacaoMerge = new MovimentacaoDto();
                movimentacaoMerge.Tipo = tipoMovimentacao;
                try
                {
                    using (var service = WcfServices.ServicoModuloMovimentacao)
                    {
                        var mensagemValidacaoDocumentosAuxiliares = await service.ValidarMesclarDocumentoAuxiliarVendaOrdemServico(movimentacaoMerge, mesclandoDocumentoAuxiliarVendaOrdemServico, idsMovimentacoesFaturar);

                        if (!String.IsNullOrEmpty(mensagemValidacaoDocumentosAuxiliares))
                        {
                            Notificacao.MostrarNotificacao(mensagemValidacaoDocumentosAuxiliares);
                            return;
                        }
                    }
                }
                catch (Exception ex)
                {
                    Notificacao.MostrarNotificacao(ex.Message);
                    return;
                }
            }

            var movimentacoesParaFaturar = new List<MovimentacaoBaseDto>();
            if (Itens.Data.Any(_ => _.Selecionado))
            {
                movimentacoesParaFaturar = Itens.Data.Where(_ => _.Selecionado).Select(_ => _.Dto).ToList();
            }


            // Only the first ticked row decides the preset. An inventory or a service order yields
            // a new OrdemDeServico with outgoing nature, the first row's establishment as the
            // person and invoicing turned on; the application code differs between the two. Other
            // types leave the DTO as created.
            if (movimentacoesParaFaturar.Any())
            {
                switch (movimentacoesParaFaturar.FirstOrDefault().Tipo)
                {

                    case TipoMovimentacao.Inventario:
                        movimentacaoDto.TipoPessoa = TipoPessoa.Cliente;
                        movimentacaoDto.Natureza.Codigo = (int)NaturezaMovimentacao.Saida;
                        movimentacaoDto.Tipo = TipoMovimentacao.OrdemDeServico;
                        movimentacaoDto.Aplicacao.Codigo = (int)AplicacaoMovimentacaoOrdemServico.Compra;
                        movimentacaoDto.Pessoa = movimentacoesParaFaturar.FirstOrDefault().Estabelecimento;
                        movimentacaoDto.FaturarMovimentacao = true;
                        // Reads the product type of the first item of the first ticked row, which
                        // must have at least one item.
                        movimentacaoDto.TipoObjetoServico = (int)movimentacoesParaFaturar.FirstOrDefault().Itens.FirstOrDefault().Produto.Tipo;
                        if (movimentacoesParaFaturar.FirstOrDefault().Tipo == TipoMovimentacao.OrdemDeServico && !HelperObject.IsNull((movimentacaoDto as MovimentacaoOrdemServicoDto).EntradaTemp))
                        {
                            if ((movimentacaoDto as MovimentacaoOrdemServicoDto).EntradaTemp.TipoObjetoComponente == (int)Cpf.Geral.Enum.TipoObjetoServico.Item)
                                (movimentacaoDto as MovimentacaoOrdemServicoDto).TipoObjetoServico = (int)movimentacoesParaFaturar.FirstOrDefault().Itens.FirstOrDefault().Produto.Tipo;
                            else
                                (movimentacaoDto as MovimentacaoOrdemServicoDto).TipoObjetoServico = (movimentacaoDto as MovimentacaoOrdemServicoDto).EntradaTemp.TipoObjetoComponente;
                        }
                        break;
                    case TipoMovimentacao.OrdemDeServico:

                        movimentacaoDto.TipoPessoa = TipoPessoa.Cliente;
                        movimentacaoDto.Natureza.Codigo = (int)NaturezaMovimentacao.Saida;
                        movimentacaoDto.Tipo = TipoMovimentacao.OrdemDeServico;
                        movimentacaoDto.Aplicacao.Codigo = (int)AplicacaoMovimentacaoOrdemServico.Venda;
                        movimentacaoDto.Pessoa = movimentacoesParaFaturar.FirstOrDefault().Estabelecimento;
                        movimentacaoDto.FaturarMovimentacao = true;

                        if (movimentacoesParaFaturar.FirstOrDefault().Tipo == TipoMovimentacao.OrdemDeServico && !HelperObject.IsNull((movimentacaoDto as MovimentacaoOrdemServicoDto).EntradaTemp))
                        {
                            if ((movimentacaoDto as MovimentacaoOrdemServicoDto).EntradaTemp.TipoObjetoComponente == (int)Cpf.Geral.Enum.TipoObjetoServico.Item)
                                (movimentacaoDto as MovimentacaoOrdemServicoDto).TipoObjetoServico = (int)movimentacoesParaFaturar.FirstOrDefault().Itens.FirstOrDefault().Produto.Tipo;
                            else
                                (movimentacaoDto as MovimentacaoOrdemServicoDto).TipoObjetoServico = (movimentacaoDto as MovimentacaoOrdemServicoDto).EntradaTemp.TipoObjetoComponente;
                        }

                        break;
                }
            }
          
            // The final TipoPessoa comes from the argument after the switch: Entrada gives
            // Fornecedor, every other type Cliente.
            movimentacaoDto.TipoPessoa = tipoMovimentacao == TipoMovimentacao.Entrada ? TipoPessoa.Fornecedor : TipoPessoa.Cliente;

            // The ids to invoice and the import flags pass through to the base editing navigation.
            await base.ProcessarNavegacaoEditar(viewAdicionarFicha, movimentacaoDto, importandoServicos: importandoServicos, importantoProdutosEServicos: importantoProdutosEServicos, idsMovimentacoesFaturar: idsMovimentacoesFaturar); ;
        }

        /// <summary>
        /// Creates a copy of the highlighted movement through a service of type TModuleService,
        /// found by the serial and origin the DTO exposes through ILiberarSerial, and opens the
        /// copy for editing. The highlighted DTO must implement ILiberarSerial or the cast throws.
        /// </summary>
        protected async void Duplicar<T, TModuleService>(string viewAdicionarFicha, TipoMovimentacao tipoMovimentacao, bool atualizarDepartamentoVendaDosItens = false) where TModuleService : IMovimentacaoService<MovimentacaoBaseDto>
        {
            var movimentacaoDto = new MovimentacaoDto { Tipo = tipoMovimentacao };
            movimentacaoDto.TipoPessoa = tipoMovimentacao == TipoMovimentacao.Entrada ? TipoPessoa.Fornecedor : TipoPessoa.Cliente;

            if (!await ValidarAntesAdicionarEditar())
                return;

            MovimentacaoDto movimentacaoDtoDuplicar = new MovimentacaoDto();
            ILiberarSerial liberarSerial = (MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.ILiberarSerial)Itens.Selecionado.Dto;
            try
            {
                ProcessarCarregamento();

                using (var service = HelperCotacaoOutraMoeda.CriarServivoModuloDinamicamente<TModuleService>())
                {
                    movimentacaoDtoDuplicar = await service.ManterDuplicarMovimentacao(liberarSerial?.Serial, liberarSerial?.Origem, atualizarDepartamentoVendaDosItens) as MovimentacaoDto;
                }
            }
            catch (Exception)
            {
                // On failure with a serial, the user is told the serial was not released and the
                // copy is abandoned.
                if (!String.IsNullOrEmpty(liberarSerial?.Serial))
                {
                    HelperOtus.TratarAviso("Erro ao duplicar a movimentação, não liberou o serial desta movimentação.");
                    return;
                }
            }
            finally
            {
                ProcessarFimCarregamento();
            }

            // Every copied item loses its links to auxiliary movements and returns to the normal
            // status.
            movimentacaoDtoDuplicar.Itens.ForEach(item => { item.IdMovimentacaoAuxiliarOrigem = null; item.IdMovimentacaoAuxiliar = null; item.StatusItem = StatusItem.Normal; });
            

            PreencherObservacaoPadrao(movimentacaoDtoDuplicar);
            // The copy takes its person kind from its own type, is not marked for invoicing, and
            // has its person code reset to 0 before navigation.
            movimentacaoDtoDuplicar.TipoPessoa = movimentacaoDtoDuplicar.Tipo == TipoMovimentacao.Entrada ? TipoPessoa.Fornecedor : TipoPessoa.Cliente;
            movimentacaoDtoDuplicar.FaturarMovimentacao = false;

            movimentacaoDtoDuplicar.Pessoa.Codigo = 0;
            base.ProcessarNavegacaoEditarConsiderandoCancelamentoDaImportacao(viewAdicionarFicha, movimentacaoDtoDuplicar);
        }

        /// <summary>
        /// Fills an empty observation from configuration according to type: Entrada takes
        /// Saida.ObservacaoPadrao, NotaServico takes Saida.ObservacaoPadraoNFSe and Venda takes
        /// Entrada.ObservacaoPadrao. A non-empty observation, or any other type, is left unchanged.
        /// </summary>
        private void PreencherObservacaoPadrao(MovimentacaoBaseDto dto)
        {
            if (string.IsNullOrEmpty(HelperObject.To<MovimentacaoDto>(dto).Observacao) && dto.Tipo == TipoMovimentacao.Entrada)
            {
                HelperObject.To<MovimentacaoDto>(dto).Observacao = HelperObject.ToStringOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ObservacaoPadrao.Valor);
            }

            if (string.IsNullOrEmpty(HelperObject.To<MovimentacaoDto>(dto).Observacao) && dto.Tipo == TipoMovimentacao.NotaServico)
            {
                HelperObject.To<MovimentacaoDto>(dto).Observacao = HelperObject.ToStringOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ObservacaoPadraoNFSe.Valor);
            }

            if (string.IsNullOrEmpty(HelperObject.To<MovimentacaoDto>(dto).Observacao) && dto.Tipo == TipoMovimentacao.Venda)
            {
                HelperObject.To<MovimentacaoDto>(dto).Observacao = HelperObject.ToStringOrEmpty(DadosSistema.ConfiguracaoDto.Entrada.ObservacaoPadrao.Valor);
            }
        }

    }
}
