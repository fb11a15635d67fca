/*
 * Registers a cash supply for the current shift through a point-of-sale panel with a value field
 * and a note field. Load fills the panel's fields and checks once whether the fiscal emitter can
 * print; CanF2Method uses that result to enable the F2 command. The F2 command runs F2MethodAsync,
 * which sends a shift entry to the remote turno service on a background task. Back on the UI
 * context it shows an error if the call failed. On success it updates the locally stored
 * withdrawal value, prints the supply on the emitter and returns the selector to its start.
 */
using System;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelSuprimento : PainelInteracao<PainelSuprimento>
    {
        private readonly IEmissorService _emissorService;
        private readonly IWService _service;
        /// <summary>
        /// Holds the amount being supplied, which starts at zero and is reset to zero on UnLoad.
        /// </summary>
        private readonly ItemInteracaoDecimalFocusable _item;
        /// <summary>
        /// Set only in Load, so the emitter state is checked once when the panel opens and not
        /// again while it stays open.
        /// </summary>
        private bool _emissorPronto;
        private readonly ItemInteracaoTexto _itemObservacao;

        private readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
        private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;

        public PainelSuprimento()
        {
        }

        public PainelSuprimento(IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, IEmissorService emissorService,
            IWService service, Seletor<IPainel> seletor) : base(seletor)
        {
            _valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
            _valorSangriaRepositoryRead = valorSangriaRepositoryRead;

            _emissorService = emissorService;
            _service = service;
            _item = ItemInteracaoBase<ItemInteracaoDecimalFocusable, decimal>.Criar()
                .ComDescricao("Valor")
                .ComValor(0).Build();
            _itemObservacao = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                .ComDescricao("Observação")
                .ComValor(string.Empty).Build();

            // F2 is bound to the async method, so the synchronous F2Method override is not used
            // for this panel.
            F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
        }

        protected override bool CanF2Method()
        {
            // A zero or negative value keeps F2 disabled, as does an emitter that was not ready
            // when the panel loaded.
            return base.CanF2Method() && _item.Valor > 0 && _emissorPronto;
        }

        private async Task F2MethodAsync()
        {
            LoaderProcessoService.MostrarLoader("Registrando suprimento");

            // The remote call runs off the UI thread while the loader shows, and the continuation
            // below runs on the captured UI context so it can touch dialogs and the selector.
            await Task.Factory.StartNew(() =>
            {
                // The entry is timestamped on this machine, gets its origin by looking up code 5,
                // and always uses the cash payment type; a null note is sent as an empty string.
                var turnoLancamento = new TurnoLancamentoDto
                {
                    DataHora = DateTime.Now,
                    OrigemLancamento = OrigemLancamentoTurnoProjection.ProjectedAsDto(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(5)),
                    Especie = new EspecieRecebimentoDto()
                    {
                        Codigo = new MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos.Dinheiro()
                            .Codigo
                    },
                    Valor = _item.Valor,
                    Ativo = true,
                    Observacao = _itemObservacao.Valor.ToStringEmptyWhenNull()
                };
                _service.Canal<ITurnoModuleService>(service => { service.AdicionarLancamento(turnoLancamento); });
            }).ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();
                // If the service call throws, the local value is not changed and nothing is
                // printed. The message comes from the inner exception and is null when there is
                // none.
                if (task.IsFaulted)
                {
                    DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message, false);
                }
                else
                {
                    var valorSangriaService = new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead);
                    // Runs only after the server accepted the entry, so the local balance follows
                    // what was recorded remotely.
                    valorSangriaService.AlterarValor(_item.Valor, true);

                    _emissorService.EmitirSuprimento(_item.Valor, _itemObservacao.Valor, "SUPRIMENTO");
                    Seletor.VoltarTudo();
                }
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        public override string Titulo => "Registrar suprimento";

        protected override void F2Method()
        {
        }

        public override void Load()
        {
            Campos.Clear();
            Campos.Add(_item);
            Campos.Add(_itemObservacao);
            // The emitter counts as ready only if it is loaded and ready, and no Z reduction was
            // issued today or is pending.
            _emissorPronto = _emissorService.Carregado && _emissorService.Pronto
                                                      && !_emissorService.VerificarReducaoZEmitidaHoje()
                                                      && !_emissorService.VerificarReducaoZPendente();
        }

        public override void UnLoad()
        {
            // Clears the inputs so the next Load starts from zero and an empty note.
            _item.Valor = 0;
            _itemObservacao.Valor = string.Empty;
            Campos.Clear();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }
    }
}
