/*
 * Fuel-station point-of-sale panels that collect operator input and hand it to a remote service or
 * to another panel. Three of them derive from PainelBicosValor. They load a nozzle list, take the
 * chosen nozzle and a volume, and register a fueling through the IPostoCombustivelModuleService
 * channel. They convert the returned DTO with Morfar and pass it to PainelDocumentoFiscal for
 * emission. Two authorization panels read the item chosen in a search panel and write the typed
 * code back onto it before closing. The PAF-ECF panel gathers a date range and an optional product
 * selection for a records file, and its NFC-e subclass generates that file on a background task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Events;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    
    
    /// <summary>
    /// Registers a fueling entered by the operator through the automatic fiscal coupon service call
    /// and emits it at once; every registered nozzle is offered.
    /// </summary>
    public class PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual : PainelBicosValor
    {
        
        public PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual()
        {
        }
        
        public PainelRegistroAbastecimentoDocumentoFiscalEletronicoManual(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, MelriRa.Infrastructure.Crosscutting.Event.IEventPublisher eventPublisher, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletor) : 
                base("Volume", service, eventPublisher, seletor)
        {
        }
        
        protected override void ObterBicos()
        {
            // No filter is applied: the service's full nozzle list replaces _bicos.
            this._bicos = this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IBicoModuleService, System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis.BicoDto>>(x => x.ObterTodosBicos());
        }
        
        protected override void F2Method()
        {
            // The selected list entry's Valor is the nozzle identifier sent to the service.
            Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto bico = this._listaBicos.ItemSelecionado as Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto;
            // Copied into a local before the remote call, so the lambda below captures this volume
            // rather than reading _valor again.
            decimal volume = this._valor.Valor;
            try
            {
                // The service creates the fueling record and returns its DTO; Morfar turns it into
                // the IAbastecimento that the document panel accepts.
                MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento abastecimento = MelriRa.Application.Core.Projections.AuxiliaresProjection.AbastecimentoProjection.Morfar(this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IPostoCombustivelModuleService, MelriRa.Application.Main.Dto.Movimentacoes.AbastecimentoDto>(x => x.AdicionarAbastecimentoCupomFiscalAutomatico(bico.Valor, volume)));
                // A one-element list is emitted with false as the second argument, while the
                // manual coupon panel passes true.
                this.Seletor.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelDocumentoFiscal>().EmitirAbastecimentos(new System.Collections.Generic.List<MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento>
                            {
                                abastecimento
                            }, false);
                // Reached only when registration and emission did not throw; otherwise the catch
                // shows the error and the panel stays where it is.
                this.Seletor.Voltar();
            }
            catch (Exception ex)
            {
                ex.ShowLastException("", false, false);
            }
        }

        /// <inheritdoc />
        public override string Titulo => "Registro de abastecimento";
    }
}
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis {
    
    
    /// <summary>
    /// Registers a fueling for a manual fiscal coupon. Only nozzles reported without communication
    /// are requested, and after emission the fueling is stamped with data read from the fiscal
    /// emitter.
    /// </summary>
    public class PainelRegistroAbastecimentoDocumentoFiscalManual : PainelBicosValor {
        
        /// <summary>
        /// Source of the operation order counter, emission date and manufacture number recorded
        /// after emission.
        /// </summary>
        private readonly IEmissorService _emissorService;
        
        /// <summary>
        /// Left-side selector, used only to reach PainelEsquerdoPosto; the right-side selector goes
        /// to the base and becomes Seletor.
        /// </summary>
        private readonly MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> _seletorEsquerdo;

        /// <inheritdoc />
        public PainelRegistroAbastecimentoDocumentoFiscalManual()
        {
        }

        /// <inheritdoc />
        public PainelRegistroAbastecimentoDocumentoFiscalManual(IEmissorService emissorService, MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, MelriRa.Infrastructure.Crosscutting.Event.IEventPublisher eventPublisher, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletorEsquerdo, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletorDireito) : 
                base("Volume", service, eventPublisher, seletorDireito)
        {
            _emissorService = emissorService;
            _seletorEsquerdo = seletorEsquerdo;
        }
        
        protected override void ObterBicos()
        {
            // Each nozzle without communication is projected to its BicoNoSoftware number; Select
            // is deferred, so the projection runs when the sequence is enumerated.
            var bicosSemComunicacao = _seletorEsquerdo.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelEsquerdoPosto>().ObterBicosSemComunicacao().Select(x => x.BicoNoSoftware);
            // The service is given that set of nozzle numbers, and its answer replaces _bicos.
            this._bicos = this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IBicoModuleService, System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis.BicoDto>>(x => x.ObterBicos(bicosSemComunicacao));
        }
        
        protected override void F2Method()
        {
            Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto bico = this._listaBicos.ItemSelecionado as Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto;
            decimal volume = this._valor.Valor;
            // Same registration as the electronic panel but through
            // AdicionarAbastecimentoCupomFiscalManual; there is no try/catch here, so any failure
            // propagates to the caller of F2Method and Voltar is not reached.
            MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento abastecimento = MelriRa.Application.Core.Projections.AuxiliaresProjection.AbastecimentoProjection.Morfar(this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IPostoCombustivelModuleService, MelriRa.Application.Main.Dto.Movimentacoes.AbastecimentoDto>(x => x.AdicionarAbastecimentoCupomFiscalManual(bico.Valor, volume)));
            // true is passed as the second argument here, unlike the other two fueling panels.
            this.Seletor.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelDocumentoFiscal>().EmitirAbastecimentos(new System.Collections.Generic.List<MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento>
                        {
                            abastecimento
                        }, true);
            // Runs after EmitirAbastecimentos, so the three emitter values are read once emission
            // has run; they are sent together with the new fueling's Id.
            this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IPostoCombustivelModuleService>(x => x.AtualizarStatusAbastecimentosEmitidoCupomFiscalManualmente(abastecimento.Id, _emissorService.RetornarContadorOrdemOperacao(), _emissorService.RetornarDataEmissao(), _emissorService.RetornarNumeroFabricacao()));
            // Goes back only after both the emission and the status update have returned.
            this.Seletor.Voltar();
        }

        /// <inheritdoc />
        public override string Titulo => "Registro de abastecimento";

        /// <inheritdoc />
        public override bool PodeVoltar() => true;
    }
}
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis {
    
    
    /// <summary>
    /// Registers a fueling for a manual invoice rather than a coupon, with the same nozzle filter
    /// as the manual coupon panel, and then moves on to the totalization panel instead of going
    /// back.
    /// </summary>
    public class PainelRegistroAbastecimentoNotaFiscalManual : PainelBicosValor {
        
        private readonly MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> _seletorEsquerdo;

        /// <inheritdoc />
        public PainelRegistroAbastecimentoNotaFiscalManual()
        {
        }

        /// <inheritdoc />
        public PainelRegistroAbastecimentoNotaFiscalManual(MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service, MelriRa.Infrastructure.Crosscutting.Event.IEventPublisher eventPublisher, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletorEsquerdo, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletorDireito) : 
                base("Volume", service, eventPublisher, seletorDireito)
        {
            _seletorEsquerdo = seletorEsquerdo;
        }
        
        protected override void ObterBicos()
        {
            // Same nozzle filter as the manual coupon panel: numbers of nozzles without
            // communication, taken from the left panel.
            var bicosSemComunicacao = _seletorEsquerdo.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelEsquerdoPosto>().ObterBicosSemComunicacao().Select(x => x.BicoNoSoftware);
            this._bicos = this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo.IBicoModuleService, System.Collections.Generic.IEnumerable<MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis.BicoDto>>(x => x.ObterBicos(bicosSemComunicacao));
        }
        
        protected override void F2Method()
        {
            Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto bico = this._listaBicos.ItemSelecionado as Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto;
            decimal volume = this._valor.Valor;
            try
            {
                // AdicionarAbastecimentoNotaManual takes a third argument, fixed at 0 here.
                MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento abastecimento = MelriRa.Application.Core.Projections.AuxiliaresProjection.AbastecimentoProjection.Morfar(this._service.Canal<MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo.IPostoCombustivelModuleService, MelriRa.Application.Main.Dto.Movimentacoes.AbastecimentoDto>(x => x.AdicionarAbastecimentoNotaManual(bico.Valor, volume, 0)));
                // Emitted with false as the second argument, like the electronic coupon panel.
                this.Seletor.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelDocumentoFiscal>().EmitirAbastecimentos(new System.Collections.Generic.List<MelriRa.Infrastructure.Crosscutting.Concentrador.Interfaces.IAbastecimento>
                        {
                            abastecimento
                        }, false);
                // Moves forward to PainelTotalizacaoNotaManualPosto on this panel's selector
                // instead of calling Voltar, then publishes TerminouNotaFiscalManualPostoEvent so
                // any subscriber is notified.
                this.Seletor.Selecionar<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelTotalizacaoNotaManualPosto>();
                this._eventPublisher.Publish(new TerminouNotaFiscalManualPostoEvent());
            }
            catch (Exception ex)
            {
                // A failure anywhere in the try leaves the panel in place and shows the last
                // exception.
                ex.ShowLastException("", false, false);
            }
        }

        /// <inheritdoc />
        public override string Titulo => "Registro de Nota Fiscal";

        /// <inheritdoc />
        public override bool PodeVoltar() => true;
    }
}
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis {
    
    
    /// <summary>
    /// Asks for the authorization code of a PIX payment for the digital wallet chosen in
    /// PainelBuscaCarteiraDigital, and stores it on that wallet item when Enter is pressed.
    /// </summary>
    public class PainelRegistroAutorizacaoPagamentoPix : PainelInteracao<PainelRegistroAutorizacaoPagamentoPix> {
        
        /// <summary>
        /// Recreated on each Load; null until the first Load runs.
        /// </summary>
        protected Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTextoFocusable CodigoAutorizacao;
        
        /// <summary>
        /// Read-only line showing the chosen wallet's text.
        /// </summary>
        protected Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTextBlock InformacaoRede;

        /// <inheritdoc />
        public PainelRegistroAutorizacaoPagamentoPix()
        {
        }

        /// <inheritdoc />
        public PainelRegistroAutorizacaoPagamentoPix(MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletor) : 
                base(seletor)
        {
        }

        /// <inheritdoc />
        public override void Load()
        {
            // Clears first so that repeated loads do not stack duplicate fields in Campos.
            Limpar();
            // Needs an item selected in PainelBuscaCarteiraDigital's list; its ToString text
            // becomes the description shown.
            InformacaoRede = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTextBlock, string>.Criar().ComDescricao(Seletor.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelBuscaCarteiraDigital>().Lista.ItemSelecionado.ToString()).Build();
            this.Campos.Add(InformacaoRede);
            CodigoAutorizacao = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTextoFocusable, string>.Criar().ComDescricao("Informe o código de autorização do pagamento").Build();
            this.Campos.Add(CodigoAutorizacao);
        }
        
        /// <summary>
        /// Called at the start of every Load.
        /// </summary>
        protected override void Limpar()
        {
            base.Limpar();
            this.Campos.Clear();
            // CodigoAutorizacao is still null during the first Load, hence the null-conditional.
            CodigoAutorizacao?.Limpar();
        }

        /// <inheritdoc />
        public override void UnLoad()
        {
        }
        
        /// <inheritdoc />
        public override bool PodeVoltar() => true;
        
        /// <inheritdoc />
        public override void Dispose()
        {
        }
        
        /// <summary>
        /// Left empty; CanF2Method returns false and Enter is the action that completes this panel.
        /// </summary>
        protected override void F2Method()
        {
        }

        /// <inheritdoc />
        public override void EnterMethod()
        {
            // Writes the typed code onto the same wallet item shown in InformacaoRede, then closes
            // the panel with Fechar rather than Voltar.
            this.Seletor.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelBuscaCarteiraDigital>().Lista.ItemSelecionado.ComCodigoAutorizacao(CodigoAutorizacao.Valor);
            this.Seletor.Fechar();
        }
        
        /// <inheritdoc />
        public override bool CanEnterMethod() => true;
        
        /// <inheritdoc />
        protected override bool CanF2Method() => false;

        /// <inheritdoc />
        public override string Titulo => "Registro de autorização de pagamento em PIX";
    }
}
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis {
    
    
    /// <summary>
    /// Same flow as the PIX panel, but the payment item comes from the POS network list in
    /// PainelBuscaRedePos.
    /// </summary>
    public class PainelRegistroAutorizacaoPagamentoPos : PainelInteracao<PainelRegistroAutorizacaoPagamentoPos> {
        
        protected Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTextoFocusable CodigoAutorizacao;
        
        protected Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTextBlock InformacaoRede;

        /// <inheritdoc />
        public PainelRegistroAutorizacaoPagamentoPos()
        {
        }

        /// <inheritdoc />
        public PainelRegistroAutorizacaoPagamentoPos(MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletor) : 
                base(seletor)
        {
        }

        /// <inheritdoc />
        public override void Load()
        {
            // Clears first so that repeated loads do not stack duplicate fields in Campos.
            Limpar();
            // Needs an item selected in PainelBuscaRedePos's list; its ToString text becomes the
            // description.
            InformacaoRede = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTextBlock, string>.Criar().ComDescricao(Seletor.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelBuscaRedePos>().Lista.ItemSelecionado.ToString()).Build();
            this.Campos.Add(InformacaoRede);
            CodigoAutorizacao = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTextoFocusable, string>.Criar().ComDescricao("Informe o código de autorização do pagamento").Build();
            this.Campos.Add(CodigoAutorizacao);
        }
        
        protected override void Limpar()
        {
            base.Limpar();
            this.Campos.Clear();
            // CodigoAutorizacao is null during the first Load, hence the null-conditional.
            CodigoAutorizacao?.Limpar();
        }

        /// <inheritdoc />
        public override void UnLoad()
        {
        }
        
        /// <inheritdoc />
        public override bool PodeVoltar() => true;
        
        /// <inheritdoc />
        public override void Dispose()
        {
        }
        
        protected override void F2Method()
        {
        }

        /// <inheritdoc />
        public override void EnterMethod()
        {
            // Stores the code on the selected POS network item, then closes with Fechar.
            this.Seletor.Get<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.PainelBuscaRedePos>().Lista.ItemSelecionado.ComCodigoAutorizacao(CodigoAutorizacao.Valor);
            this.Seletor.Fechar();
        }
        
        /// <inheritdoc />
        public override bool CanEnterMethod() => true;
        
        /// <inheritdoc />
        protected override bool CanF2Method() => false;

        /// <inheritdoc />
        public override string Titulo => "Registro de autorização de pagamento em POS";
    }
}
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis {
    
    
    /// <summary>
    /// Collects a date range and a stock scope for the PAF-ECF records file. The scope is either
    /// Total or Parcial, and choosing Parcial loads the active products into ItensEstoque so the
    /// operator can tick some of them.
    /// </summary>
    public class PainelRegistroPafEcf : PainelInteracao<PainelRegistroPafEcf> {
        
        /// <summary>
        /// Both dates default to the moment the panel is constructed, not the moment it is shown.
        /// </summary>
        protected readonly Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoDataFocusable DataInicial;
        
        protected readonly Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoData DataFinal;
        
        /// <summary>
        /// Shared by the Parcial list entry and F2Method; the ticked entries become the product ids
        /// sent to the generator.
        /// </summary>
        protected readonly MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ItemEstoque> ItensEstoque;
        
        private readonly IPafEcfService _pafEcfService;

        /// <inheritdoc />
        public PainelRegistroPafEcf()
        {
        }

        /// <inheritdoc />
        public PainelRegistroPafEcf(MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServico> produtoServicoRepositoryRead, IPafEcfService pafEcfService, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletor) : 
                base(seletor)
        {
            this._pafEcfService = pafEcfService;
            DataInicial = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoDataFocusable, System.DateTime>.Criar().ComDescricao("Data inicial").ComValor(System.DateTime.Now).Build();
            this.Campos.Add(DataInicial);
            DataFinal = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoData, System.DateTime>.Criar().ComDescricao("Data final").ComValor(System.DateTime.Now).Build();
            this.Campos.Add(DataFinal);
            ItensEstoque = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ItemEstoque>();
            // Holds ItensEstoque as its value, so products added to ItensEstoque later belong to
            // this list entry.
            Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoListaRegistrosPafEcf listaEstoque = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoListaRegistrosPafEcf, MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ItemEstoque>>.Criar().ComDescricao("Lista de estoque").ComValor(ItensEstoque).Build();
            MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.Interfaces.IItemInteracao> listaEscolha = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.Interfaces.IItemInteracao>();
            listaEscolha.Adicionar(listaEstoque);
            // The Parcial option is a combo entry whose only choice is that product list.
            Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoComboBox inter = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoComboBox, MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.Interfaces.IItemInteracao>>.Criar().ComDescricao("Parcial").ComValor(listaEscolha).Build();
            // Total is a plain text entry with value "T"; selecting it loads nothing.
            Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto item = Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoTexto, string>.Criar().ComDescricao("Total").ComValor("T").Build();
            MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.Interfaces.IItemInteracao> lista = new MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.Interfaces.IItemInteracao>();
            lista.Adicionar(item, inter);
            // Products are loaded lazily the first time Parcial is selected, not in the
            // constructor.
            lista.WhenAlterouItemSelecionado.Subscribe(interacao =>
                            {
                                // Returns early for Total or when products are already present. If
                                // the repository returned none, each later Parcial selection
                                // queries it again.
                                if ((!(interacao is Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoComboBox) 
                                            || (ItensEstoque.Numero > 0)))
                                {
                                    return;
                                }
                                // Only active products are read, each mapped to an ItemEstoque
                                // with its id as a string and its description.
                                IEnumerable<Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ItemEstoque> itens = produtoServicoRepositoryRead.Find(EntitySpecification<ProdutoServico>.Ativo()).Select(x => new Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ItemEstoque
                                            {
                                                    Id = x.Id.ToString(), Descricao = x.Descricao
                                            });
                                ItensEstoque.Adicionar(itens);
                                // Moves the cursor to the first product after loading.
                                listaEstoque.Valor.PosicionarNoPrimeiro();
                            });
            // The scope choice is the third field, after the two dates.
            this.Campos.Add(Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoBase<Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao.ItemInteracaoComboBox, MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Modulo.PontoDeVendas.Interfaces.IItemInteracao>>.Criar().ComDescricao("Abrangência do estoque").ComValor(lista).Build());
        }
        
        public override string Titulo => "Gerar arquivo de registros do programa aplicativo fiscal";
        
        protected override void F2Method()
        {
            try
            {
                // The id list comes from ItensEstoque whichever scope is selected; it is empty
                // when Parcial was never opened or nothing is ticked.
                _pafEcfService.GerarArquivoRegistrosPafEcf(DataInicial.Valor, DataFinal.Valor, ItensEstoque.Itens.Where(x => x.Selecionado).Select(x => x.Id).ToListEmptyWhenNull(), true);
                // Goes back only when generation returned without throwing.
                this.Seletor.Voltar();
            }
            catch (Exception ex)
            {
                ex.ShowLastException("", false, false);
            }
        }

        /// <inheritdoc />
        public override void Load()
        {
            // Clears ticks on every load so an earlier selection is not reused; the loaded
            // products and the dates are kept.
            foreach (Otus.Modulo.PontoDeVendas.ViewModels.Paineis.ItemEstoque item in ItensEstoque.Itens)
            {
                item.Deselecionar();
            }
        }
        
        /// <inheritdoc />
        public override void UnLoad()
        {
        }
        
        /// <inheritdoc />
        public override bool PodeVoltar() => true;
        
        /// <inheritdoc />
        public override void Dispose()
        {
        }
    }
}
namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis {
    
    
    /// <summary>
    /// Reuses the PAF-ECF form for the PAF-NFC-e records file, but generates it through
    /// IRegistrosPafNfceService on a background task while a loader is shown.
    /// </summary>
    public class PainelRegistrosPafNfce : PainelRegistroPafEcf {
        
        private readonly Otus.Modulo.PontoDeVendas.Interfaces.IRegistrosPafNfceService _registrosPafNfceService;

        /// <inheritdoc />
        public PainelRegistrosPafNfce()
        {
        }

        /// <inheritdoc />
        public PainelRegistrosPafNfce(Otus.Modulo.PontoDeVendas.Interfaces.IRegistrosPafNfceService registrosPafNfceService, MelriRa.Infrastructure.Data.Core.Interfaces.IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.ProdutoServico> produtoServicoRepositoryRead, MelriRa.Infrastructure.Crosscutting.Mvvm.Seletor<MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IPainel> seletor) : 
                base(produtoServicoRepositoryRead, null, seletor)
        {
            // null is passed for the base IPafEcfService; this class overrides F2Method, so the
            // base call that uses it is not made from here.
            this._registrosPafNfceService = registrosPafNfceService;
        }
        
        protected override void F2Method()
        {
            try
            {
                // The loader stays visible until the continuation below hides it, whatever the
                // outcome.
                LoaderProcessoService.MostrarLoader("Processando...");
                // Generation runs on a worker thread. The dates and ticked ids are read there when
                // the task runs, not at key press.
                Task.Factory.StartNew(() => _registrosPafNfceService.GerarArquivoRegistrosPafNfce(DataInicial.Valor, DataFinal.Valor, ItensEstoque.Itens.Where(x => x.Selecionado).Select(x => x.Id).ToListEmptyWhenNull(), true)).ContinueWith(task => ThreadPrincipal.Executar(() =>
				                {
				                    // The continuation runs after success and failure alike;
				                    // ThreadPrincipal.Executar moves it to the main thread before
				                    // the loader and the selector are touched.
				                    LoaderProcessoService.EsconderLoader();
				                    // A fault in generation arrives here as the task's
				                    // AggregateException, not in the catch below.
				                    if (task.IsFaulted == true)
				                    {
				                        task.Exception.ShowLastException("", false, false);
				                    }
				                    // Goes back even when generation failed, after the error has
				                    // been shown.
				                    Seletor.Voltar();
				                }));
            }
            catch (Exception ex)
            {
                // Catches only errors raised while showing the loader or starting the task.
                ex.ShowLastException("", false, false);
            }
        }
    }
}
