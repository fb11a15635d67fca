/*
 * Wraps an injected ECF service and records whether it is in error, using the ready and error
 * events it publishes. Document emission and the `Retornar*` queries are passed through to that
 * service only while it is not in error. Otherwise they yield fallbacks: the current time, an
 * empty string or zero. The same fallbacks are used when the underlying call throws.
 * `EmitirCupomFiscal` drives the ECF through a fixed sequence: consumer, items, totals, payments,
 * finalization, then the management reports. Many interface operations here have empty bodies and
 * return nothing or a constant.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels;

namespace Otus.Modulo.PontoDeVendas.Services
{
    public class NotaManualService : EmissorService, INotaManualService
    {
        private readonly IEcfService _ecfService;
        private readonly ITefService _tefService;
        /// <summary>
        /// Starts false and is driven only by the ECF event subscriptions: the ready event clears
        /// it and the error event sets it. It gates `EmitirDocumentoFiscal`, `EcfServicePronto` and
        /// every `Retornar*` query that consults the ECF.
        /// </summary>
        private bool _ecfEmErro;

        /// <summary>
        /// The `ecfService` argument must be an `EmissorService` instance, because the constructor
        /// casts it to subscribe to its events; any other implementation throws
        /// `InvalidCastException` here. The subscriptions are made before `InicializarEmissor`
        /// runs.
        /// </summary>
        public NotaManualService(IEcfService ecfService, IWService service, ITefService tefService,
            IShipayService shipayService) : base(service, shipayService, tefService)
        {
            _ecfService = ecfService;
            _tefService = tefService;

            ((EmissorService)ecfService).WhenEmissorProntoEvent.Subscribe(x =>
            {
                // The flag is cleared before the ready event is raised, so its handlers already
                // see `EcfServicePronto` as true.
                _ecfEmErro = false;
                OnEmissorProntoEvent();
            });

            ((EmissorService)ecfService).WhenEmissorErroEvent.Subscribe(x =>
            {
                OnEmissorEmErroEvent(null);
                // On a fuel-station setup the error is reported, but ready is also raised so the
                // sale flow can continue without the ECF.
                if (DadosSistema.IsPostoCombustivel)
                {
                    OnEmissorProntoEvent();
                }

                // The flag is set only after both events are raised, so handlers of those events
                // still see the previous flag value.
                _ecfEmErro = true;
            });

            InicializarEmissor();

        }

        public bool EcfServicePronto => !_ecfEmErro;

        /// <summary>
        /// A fuel-station setup is always reported as ready, whatever the base emitter state.
        /// </summary>
        public override bool Pronto => DadosSistema.IsPostoCombustivel || base.Pronto;

        public void InicializarEmissor()
        {
            // Initialization here consists only of raising the loaded event; no device work is
            // done.
            OnEmissorCarregadoEvent();
        }

        public void Abrir()
        {
        }

        public void Vender(ItemDocumentoFiscal item)
        {

        }

        public void AlterarPrecoUnitario(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
        }

        public void AplicarDesconto(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
        }

        public void AplicarAcrescimo(ItemDocumentoFiscal itemDocumentoFiscal, decimal valor)
        {
        }

        public void Totalizar(AcrescimoDesconto acrescimoDesconto)
        {
        }

        public void EfetuarPagamento(ItemPagamentoViewModel itemPagamento)
        {
        }

        public void Finalizar(IEnumerable<IMensagemPromocional> mensagemPromocional)
        {
        }

        public void Cancelar(IEstadoDocumentoFiscal estadoDocumentoFiscal, Autorizacao autorizacao)
        {
        }

        public void EmitirSuprimento(decimal valor, string observacao, string titulo)
        {


        }

        public void EmitirSangria(decimal valor, string observacao)
        {


        }

        public void IdentificarConsumidor(ConsumidorLocal consumidor)
        {
        }

        public long RetornarNumeroDocumento()
        {
            // Always 0, regardless of the ECF state.
            return 0;
        }

        public void CancelarItem(int numeroItem)
        {
        }

        public void AbrirGaveta()
        {
        }

        public void EmitirComprovanteNaoFiscalRecebimento(ConsumidorLocal consumidor, string especie, decimal valorRecebido,
            decimal valorQuitado)
        {
        }

        public void ImprimirRelatorioGerencialRecebimento(IEnumerable<string> linhas)
        {
        }

        public void ImprimirRelatorioGerencialDavEOrcamentoEDavOs(IRelatorio impresso)
        {
        }


        public void ImprimirRelatorioGerencialDavOrcamento(IEnumerable<string> linhas)
        {
        }

        public void ImprimirRelatorioGerencialDav(IEnumerable<string> linhas)
        {
        }

        public void ImprimirRelatorioGerencialDavOs(IEnumerable<string> linhas)
        {
        }

        #region Impressao Manual

        public TipoMovimentacao Tipo => TipoMovimentacao.EmissaoManual;

        public override void ImprimirRelatorioGerencialContraVale()
        {
       
        }

        public override void ImprimirRelatorioGerencialContraValePresente()
        {

        }

        protected override void ImprimirRelatorioGerencialFarmaciaPopular()
        {
        }

        protected override void ImprimirRelatorioGerencialFarmaciaPbm()
        {
        }

        protected override void ImprimirRelatorioGerencialTerminalPos()
        {
        }

        public override void ImprimirRelatorioGerencialParcelamento()
        {
   
        }

        public override void ImprimirRelatorioGerencialSeriaisVendidos()
        {
 
        }

        public override void ImprimirRelatorioGerencialInformacoesTransacao()
        {
        }

        #endregion
        
        public override void EmitirDocumentoFiscal(IEnumerable<ItemDocumentoFiscal> itens,
                                                   ConsumidorLocal consumidor = null,
                                                   AcrescimoDesconto acrescimoDesconto = null,
                                                   params IMensagemPromocional[] mensagensPromocionais)
        {
            // While the ECF is in error the call returns silently: nothing is emitted and no
            // exception reaches the caller.
            if (_ecfEmErro)
            {
                return;
            }
            _ecfService.EmitirDocumentoFiscal(itens, consumidor, acrescimoDesconto, mensagensPromocionais);
        }

        public void EmitirCupomFiscal(ConsumidorLocal consumidor, IEnumerable<ItemDocumentoFiscal> itens,
            AcrescimoDesconto acrescimoDesconto, IEnumerable<IMensagemPromocional> mensagensPromocionais,
            IEnumerable<ItemPagamentoViewModel> pagamentos, IEnumerable<IDadoEmissor> parcelamento,
            IEnumerable<string> contraVale, IEnumerable<IDadoEmissor> seriaisVendido)
        {
            // The items are enumerated once into a list before any ECF call.
            var itensTratados = itens.ToList();
            // The consumer is identified before the document is opened.
            _ecfService.IdentificarConsumidor(consumidor);
            _ecfService.Abrir();
            foreach (var item in itensTratados)
            {
                // Each item is registered first, then its adjustments are applied. If it is
                // inactive it is cancelled afterwards, so the cancellation targets an item the ECF
                // already holds.
                _ecfService.Vender(item);
                // Only strictly positive values are sent; a zero or negative discount or surcharge
                // is skipped.
                if (item.Desconto > 0)
                {
                    _ecfService.AplicarDesconto(item, item.Desconto);
                }
                if (item.Acrescimo > 0)
                {
                    _ecfService.AplicarAcrescimo(item, item.Acrescimo);
                }
                if (item.Ativo == false)
                {
                    _ecfService.CancelarItem(item.NumeroItem);
                }
            }
            try
            {
                // When no adjustment is given, `Desconto.Criar()` is passed instead of null. A
                // failure here is shown to the user and swallowed, so payments and finalization
                // still run.
                _ecfService.Totalizar(acrescimoDesconto ?? Desconto.Criar());
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }

            // `pagamentos` must not be null; `foreach` over null throws `NullReferenceException`.
            foreach (var itemPagamento in pagamentos)
            {
                _ecfService.EfetuarPagamento(itemPagamento);
            }

            // Promotional messages are passed in ascending `Indice` order. A null sequence throws
            // `ArgumentNullException` from `OrderBy`.
            _ecfService.Finalizar(mensagensPromocionais.OrderBy(x=>x.Indice));
            // Skipped when no TEF service was injected.
            _tefService?.ImprimirNotaManual();
            // All three report contents are added before any of them is printed.
            _ecfService.AdicionarRelatorioGerencialParcelamento(parcelamento);
            _ecfService.AdicionarRelatorioGerencialContraVale(contraVale);
            _ecfService.AdicionarRelatorioGerencialSeriaisVendidos(seriaisVendido);

            _ecfService.ImprimirRelatorioGerencialParcelamento();
            _ecfService.ImprimirRelatorioGerencialContraVale();
            _ecfService.ImprimirRelatorioGerencialSeriaisVendidos();

        }

        public override DateTime RetornarDataMovimento()
        {
            try
            {
                // The same pattern is repeated by the queries below: in error, or if the ECF call
                // throws, a fallback value is returned instead of propagating the failure.
                return _ecfEmErro ? DateTime.Now : _ecfService.RetornarDataMovimento();
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        public override string RetornarNumeroFabricacao()
        {
            try
            {
                return _ecfEmErro ? string.Empty : _ecfService.RetornarNumeroFabricacao();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public override string RetornarMfAdicional()
        {
            try
            {
                return _ecfEmErro ? string.Empty : _ecfService.RetornarMfAdicional();
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public override string RetornarModelo()
        {
            try
            {
                return _ecfEmErro ? string.Empty : _ecfService.RetornarModelo();
            }
            catch (Exception)
            {
               return string.Empty;
            }
        }

        public override int RetornarNumeroUsuario()
        {
            try
            {
                return _ecfEmErro ? 0 : _ecfService.RetornarNumeroUsuario();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public override int RetornarContadorOrdemOperacao()
        {
            try
            {
                // Returns the next counter value rather than the current one; for example, an ECF
                // reporting 41 yields 42. In error or on exception the result is 0, not 1.
                return _ecfEmErro ? 0 : _ecfService.RetornarContadorOrdemOperacao() + 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public override int RetornarContadorCupomFiscal()
        {
            try
            {
                // Same adjustment as above: an ECF count of 7 yields 8, while the fallback stays
                // 0.
                return _ecfEmErro ? 0 : _ecfService.RetornarContadorCupomFiscal() + 1;
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public override int RetornarContadorGeralNaoFiscal()
        {
            try
            {
                return _ecfEmErro ? 0 : _ecfService.RetornarContadorGeralNaoFiscal();
            }
            catch (Exception)
            {
                return 0;
            }
        }



        public override DateTime RetornarDataEmissao()
        {
            try
            {
                var dataEmissao = _ecfEmErro ? DateTime.Now : _ecfService.RetornarDataEmissao();

                // A `DateTime.MinValue` from the ECF is treated as "no date" and replaced by the
                // current time.
                return dataEmissao == DateTime.MinValue ? DateTime.Now : dataEmissao;
            }
            catch (Exception)
            {
                return DateTime.Now;
            }
        }

        public override int RetornarNumeroSequencialEcf()
        {
            try
            {
                return _ecfEmErro ? 0 : _ecfService.RetornarNumeroSequencialEcf();
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public void FinalizarDocumentoFiscal()
        {
        }

        public override string RetornarChaveAcesso()
        {
            // Always empty for this emitter.
            return string.Empty;
        }

        public string RetornarXmlAutorizadoTexto()
        {
            return string.Empty;
        }

        public void SetarUltimoCfeDto(CFeDto cFeDto)
        {
        }

        public void LimparUltimoDocumentoEmitido()
        {
            
        }
 
    }
}
