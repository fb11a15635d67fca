/*
 * Registers a cash withdrawal from the till for the current turn. Load builds the form (optional
 * running cash total, amount, species combo, note) and checks whether the fiscal emitter can issue
 * documents. F2 first checks the user's permission, then posts a turn entry to the remote turn
 * service on a background task. Only when that post succeeds does it, back on the UI thread, print
 * the withdrawal on the emitter, update the locally stored cash value and close every open panel.
 * UnLoad resets the fields for the next use.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.Base;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelSangria : PainelInteracao<PainelSangria>
    {
        private readonly IEmissorService _emissorService;
        private readonly IWService _service;
        private readonly ItemInteracaoTextBlock _totalAcumulado;
        private readonly ItemInteracaoDecimalFocusable _item;
        private readonly ItemInteracaoComboBox _itemEspecie;
        /// <summary>
        /// Computed in Load and read by CanF2Method, so the command stays disabled until Load has
        /// run with the emitter ready.
        /// </summary>
        private bool _emissorPronto;
        private readonly ItemInteracaoTexto _itemObservacao;
        /// <summary>
        /// Both repositories are passed to ValorSangriaService after a successful withdrawal and
        /// are also used by Load to show the accumulated amount.
        /// </summary>
        private readonly IRepositoryBaseWrite<ValorSangriaLocal> _valorSangriaRepositoryWrite;
        private readonly IRepositoryRead<ValorSangriaLocal> _valorSangriaRepositoryRead;

        public PainelSangria()
        {
        }

        public PainelSangria(IRepositoryBaseWrite<ValorSangriaLocal> valorSangriaRepositoryWrite, IRepositoryRead<ValorSangriaLocal> valorSangriaRepositoryRead, IEmissorService emissorService, IWService service, Seletor<IPainel> seletor) : base(seletor)
        {
            _valorSangriaRepositoryWrite = valorSangriaRepositoryWrite;
            _valorSangriaRepositoryRead = valorSangriaRepositoryRead;
            _emissorService = emissorService;
            _service = service;
            _totalAcumulado = ItemInteracaoBase<ItemInteracaoTextBlock, string>.Criar()
                                                                                     .Build();
            _item = ItemInteracaoBase<ItemInteracaoDecimalFocusable, decimal>.Criar()
                                                                                   .ComDescricao("Valor")
                                                                                   .ComValor(0m)
                                                                                   .Build();
            var dinheiro = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                                                                                  .ComDescricao("Dinheiro")
                                                                                  .ComValor("dinheiro")
                                                                                  .Build();
            var cheque = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                                                                                  .ComDescricao("Cheque")
                                                                                  .ComValor("cheque")
                                                                                  .Build();
            // Cash is added first, so it is the default species after UnLoad moves the combo back
            // to its first entry.
            var listaEspecies = new Lista<IItemInteracao>();
            listaEspecies.Adicionar(dinheiro, cheque);
            _itemEspecie = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
                                                                                   .ComDescricao("Espécie")
                                                                                   .ComValor(listaEspecies)
                                                                                   .Build();
            _itemObservacao = ItemInteracaoBase<ItemInteracaoTexto, string>.Criar()
                                                                                  .ComDescricao("Observação")
                                                                                  .ComValor(string.Empty)
                                                                                  .Build();
            // Replaces the base command with an async one; the base F2Method override below is
            // therefore left empty.
            F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
        }

        /// <summary>
        /// Requires a positive amount and a ready emitter on top of the base rule, so a zero value
        /// can never be posted.
        /// </summary>
        protected override bool CanF2Method() => base.CanF2Method() && _item.Valor > 0 && _emissorPronto;

        private async Task F2MethodAsync()
        {
            // A null result from the permission check stops the operation before the loader is
            // shown.
            if (DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<PontoDeVenda, PermitirRegistrarSangria>() == null)
                return;

            LoaderProcessoService.MostrarLoader("Registrando sangria");

            await Task.Factory.StartNew(() =>
            {
                // The combo entry's text value picks the species: "dinheiro" maps to the cash
                // code, anything else to the cheque code.
                var especieLancamento = _itemEspecie.Valor.ItemSelecionado.To<ItemInteracaoTexto>().Valor == "dinheiro" ? 
                    new EspecieRecebimentoDto { Codigo = new Dinheiro().Codigo } : 
                    new EspecieRecebimentoDto { Codigo = new Cheque().Codigo };

                // The origin comes from code 4 of the turn entry origins table; the amount and
                // note are read from the form fields at the moment the task runs.
                var turnoLancamento = new TurnoLancamentoDto
                {
                    DataHora = DateTime.Now,
                    OrigemLancamento = OrigemLancamentoTurnoProjection.ProjectedAsDto(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(4)),
                    Ativo = true,
                    Especie = especieLancamento,
                    Valor = _item.Valor,
                    Observacao = _itemObservacao.Valor.ToStringEmptyWhenNull()
                };

                _service.Canal<ITurnoModuleService>(service =>
                {
                    service.AdicionarLancamento(turnoLancamento);
                });
            })
            .ContinueWith(task =>
            {
                LoaderProcessoService.EsconderLoader();
                // On a server failure the inner exception's message is shown and nothing is
                // printed or stored locally.
                if (task.IsFaulted)
                {
                    DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message, false);
                    return;
                }
                // Printing and the local value update happen only after the server accepted the
                // entry, in that order.
                _emissorService.EmitirSangria(_item.Valor, _itemObservacao.Valor);

                new ValorSangriaService(_valorSangriaRepositoryWrite, _valorSangriaRepositoryRead).AlterarValor(_item.Valor, false);
                
                Seletor.VoltarTudo();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
        #region BasePainel
        public override string Titulo { get { return "Registrar sangria"; } }

        protected override void F2Method()
        {
        }

        /// <summary>
        /// Fields are rebuilt on every load; the running index puts the accumulated-total line
        /// first only when the withdrawal point setting is on.
        /// </summary>
        public override void Load()
        {
            Campos.Clear();
            int insert = 0;
            if (DadosSistema.ConfiguracaoDto.Saida.PontoDeSangria.Valor)
            {
                var item = _valorSangriaRepositoryRead.Find(ValorSangriaLocalSpecifications.All()).FirstOrDefault();
                _totalAcumulado.ComValor($"Valor acumulado em dinheiro: {item.Valor.FormatarCampoValor(2)}");
                Campos.Insert(insert++, _totalAcumulado);
            }            
            Campos.Insert(insert++, _item);
            Campos.Insert(insert++, _itemEspecie);
            Campos.Insert(insert++, _itemObservacao);
            // The emitter must be loaded and ready, with no Z reduction issued today and none
            // pending; otherwise F2 remains disabled.
            _emissorPronto = _emissorService.Carregado && _emissorService.Pronto && !_emissorService.VerificarReducaoZEmitidaHoje() && !_emissorService.VerificarReducaoZPendente();
        }

        /// <summary>
        /// Clears the values so a reopened panel starts at zero with the first species selected.
        /// </summary>
        public override void UnLoad()
        {
            _totalAcumulado.Valor = string.Empty;
            _item.Valor = 0;
            _itemObservacao.Valor = string.Empty;
            _itemEspecie.Valor.PosicionarNoPrimeiro();
            Campos.Clear();
        }
        public override bool PodeVoltar() => true;

        public override void Dispose()
        {
        }

        #endregion
    }
}
