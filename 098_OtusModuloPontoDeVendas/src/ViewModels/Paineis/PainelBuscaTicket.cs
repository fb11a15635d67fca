/*
 * Runs the "apply ticket" panel of the sale screen. The user types or scans a ticket reference;
 * PesquisarTicket looks it up through the ticket service, rejects it if it is outside its validity
 * period, not found or invalid, and otherwise keeps it in _resultado and appends reference,
 * description and detail fields below the search box. Limpar removes those fields and resets
 * _resultado, so each search starts from an empty result. F2Method then applies the kept ticket to
 * the current fiscal pre-document according to its type and returns through the selector. Input
 * containing "Referencia" is treated as QR-code text whose period is checked locally; any other
 * input is turned into a "TK" reference whose validity comes from the service result.
 */
using System;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes.Tickets;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaTicket : PainelInteracao<PainelBuscaTicket>
    {
        #region Private Properties
        /// <summary>
        /// Kept from the constructor and used by F2Method to go back with Voltar.
        /// </summary>
        private readonly Seletor<IPainel> _seletor;

        /// <summary>
        /// Holds the typed text in Dado together with the search command. PodePesquisarPorTicket
        /// enables that command only while Dado is not blank or whitespace.
        /// </summary>
        private readonly InteracaoComando<string> _interacaoReferenciaTicket;

        private ItemInteracaoTextBlock _referencia;
        private ItemInteracaoTextBlock _descricao;
        private ItemInteracaoTextBlock _detalhe;

        /// <summary>
        /// Last ticket that passed every check, or null. F2Method treats null as nothing to apply
        /// and simply goes back.
        /// </summary>
        private TicketDto _resultado;
        #endregion

        #region Construtores
        
        public PainelBuscaTicket()
        {
            
        }

        /// <summary>
        /// Builds the search command and wraps it in a focusable text field with a search glyph.
        /// The field is inserted at index 0 so it stays ahead of the result fields that
        /// PesquisarTicket appends.
        /// </summary>
        public PainelBuscaTicket(IWService service, Seletor<IPainel> seletor) : base(seletor)
        {
            _seletor = seletor;
            Service = service;
            _interacaoReferenciaTicket = InteracaoComando<string>.Criar()
                .ComComando(new DelegateCommand(PesquisarTicket, PodePesquisarPorTicket))
                .Build();

            var campo = ItemInteracaoBase<ItemInteracaoTextoComandoFocusable, InteracaoComando<string>>.Criar()
                .ComDescricao("Ticket")
                .ComValor(_interacaoReferenciaTicket)
                .ComGlyphKind(DevExpress.Xpf.Editors.GlyphKind.Search)
                .Build();
            Campos.Insert(0, campo);
        }
        #endregion


        #region Private Methods
        private bool PodePesquisarPorTicket() => !string.IsNullOrWhiteSpace(_interacaoReferenciaTicket.Dado);
        private void PesquisarTicket()
        {
            // Clears the previous result first, so the fields from an earlier search are not shown
            // twice.
            Limpar();
            try
            {
                if (_interacaoReferenciaTicket.Dado.Contains("Referencia"))
                {
                    var dataInicial = HelperDate.TryToDateTime(HelperQrCode.ObterValorCampo(_interacaoReferenciaTicket.Dado, "PeriodoVigenciaInicial"));
                    var dataFinal = HelperDate.TryToDateTime(HelperQrCode.ObterValorCampo(_interacaoReferenciaTicket.Dado, "PeriodoVigenciaFinal"));
                    // Both ends of the period are inclusive. For a period from the 1st to the
                    // 10th, a scan on the 11th is refused before any service call is made.
                    if (!((DateTime.Now >= dataInicial) && (DateTime.Now <= dataFinal)))
                    {
                        DialogoFactory.MostrarDialogoConfirma("Ticket fora da vigência");
                        _resultado = null;
                        return;
                    }
                    _resultado = DadosSistema.GetService().Canal<ITicketModuleService, TicketDto>(service => service.ObterPorReferencia(HelperQrCode.ObterValorCampo(_interacaoReferenciaTicket.Dado, "Referencia")));
                }
                else
                {
                    // Builds the lookup reference by prefixing "TK" to the result of ApenasNumeros
                    // on the typed text.
                    var referencia = $"TK{_interacaoReferenciaTicket.Dado.ApenasNumeros()}";
                    _resultado = DadosSistema.GetService().Canal<ITicketModuleService, TicketDto>(service => service.ObterPorReferencia(referencia));
                    // In this branch the validity period is taken from the service result and
                    // checked before the not-found test below.
                    if (!_resultado.IsVigente)
                    {
                        DialogoFactory.MostrarDialogoConfirma("Ticket fora da vigência");
                        _resultado = null;
                        return;
                    }
                }

                // A missing ticket is signalled by a TicketDtoNull object rather than by null.
                if (_resultado.IsExactlyObject<TicketDtoNull>())
                {
                    DialogoFactory.MostrarDialogoConfirma("Ticket não localizado");
                    _resultado = null;
                    return;
                }

                // Every rejection sets _resultado to null before returning, so a later F2 only
                // goes back and never applies a refused ticket.
                if (!_resultado.Valido)
                {
                    DialogoFactory.MostrarDialogoConfirma("Ticket inválido");
                    _resultado = null;
                    return;
                }

                // The three result fields are stored in fields as well as added to Campos, so
                // Limpar can remove exactly these instances.
                _referencia = ItemInteracaoBase<ItemInteracaoTextBlock, string>.Criar()
                    .ComDescricao("Referência:")
                    .ComValor(_resultado.Referencia)
                    .Build();

                Campos.Add(_referencia);

                _descricao = ItemInteracaoBase<ItemInteracaoTextBlock, string>.Criar()
                    .ComDescricao("Descrição:")
                    .ComValor(_resultado.Descricao)
                    .Build();

                Campos.Add(_descricao);

                _detalhe = ItemInteracaoBase<ItemInteracaoTextBlock, string>.Criar()
                    .ComDescricao("Detalhe:")
                    .ComValor(_resultado.TicketDetalheToText)
                    .Build();

                Campos.Add(_detalhe);
            }
            finally
            {
                // Runs on every path, including early returns and exceptions, so the input is
                // always emptied for the next scan.
                _interacaoReferenciaTicket.Limpar(() => null);
            }
        }
        #endregion

        #region Public Properties

        public IWService Service { get; set; }
        #endregion

        #region Public Methods
        public override void Load()
        {
            
        }

        public override void UnLoad()
        {
            Limpar();
        }

        /// <summary>
        /// RemoveIfExists also covers the case where no search has run yet and the three fields are
        /// still null or were never added.
        /// </summary>
        protected override void Limpar()
        {
            _resultado = null;

            Campos.RemoveIfExists(_referencia);
            Campos.RemoveIfExists(_descricao);
            Campos.RemoveIfExists(_detalhe);
            base.Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        protected override void F2Method()
        {
            if (_resultado.IsNull())
            {
                _seletor.Voltar();
                return;
            }

            // Refuses a ticket whose reference is already in the pre-document's ticket list. A
            // null list counts as not used.
            if (Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.Tickets?.Any(x => x.Equals(_resultado.Referencia)) ?? false)
            {
                DialogoFactory.MostrarDialogoConfirma("Ticket já utilizado nessa venda");
                _seletor.Voltar();
                return;
            }

            // A ticket type not listed here is not applied, and the panel just goes back.
            switch (_resultado.Tipo)
            {
                case TipoTicket.Brinde:
                    DialogoFactory.MostrarDialogoConfirma("Esse tipo de ticket não pode ser aplicado");
                    break;
                case TipoTicket.Desconto:
                    // The ticket's percentage is written to the totalization panel, for example
                    // "10%" for a discount of 10. The reference is recorded only if
                    // AplicarDesconto returns true.
                    Seletor.Get<PainelTotalizacaoBase>().Informacao.Texto = $"{_resultado.Detalhe.Desconto}%";

                    if (Seletor.Get<PainelTotalizacaoBase>().AplicarDesconto())
                    {
                        Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.AdicionarTicket(_resultado.Referencia);
                    }
                    break;
                // Needs the discount/surcharge permission. The Scanntech promotions are then
                // filtered to the one whose Id matches the ticket's parsed promotion reference,
                // and the ticket is recorded only if some item ends up with
                // AplicouPromocaoScanntech.
                case TipoTicket.PromocaoScanntech:
                    var autorizacao = DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<
                        PontoDeVenda, PermitirDescontoAcrescimo>();
                    if (autorizacao == null)
                    {
                        // Returns without calling Voltar, so the panel stays open when permission
                        // is not granted.
                        return;
                    }
                    Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.AdicionarAutorizacao(autorizacao);
                    var listaPromocaoScan = Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.RetornarPromocoesScanntech();
                    Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.ProcessarPromocoesScanntech(listaPromocaoScan?.Where(x => x.Id.Equals((HelperObjectId.TryParseReferencia(_resultado.Detalhe.PromocaoReferencia)))).ToListEmptyWhenNull());
                    if (Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.Itens.Any(x => x.AplicouPromocaoScanntech) ?? false)
                    {
                        Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.AdicionarTicket(_resultado.Referencia);
                    }
                    break;
            }

            _seletor.Voltar();
        }

        public override string Titulo => "Aplicar ticket";

        #endregion
    }
}
