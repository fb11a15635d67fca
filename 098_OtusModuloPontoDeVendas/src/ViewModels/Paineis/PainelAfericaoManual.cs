/*
 * Records a manual calibration ("aferição") for the nozzle chosen in the list, using the value
 * field inherited from PainelBicosValor, and then prints a calibration report through the
 * left-side station panel. The caller must pass in the communication-loss notifications through
 * SetarNotificacoesSemComunicacao before F2 runs, because F2Method looks up the loss timestamp in
 * that list by nozzle number.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelAfericaoManual : PainelBicosValor
    {
        /// <summary>
        /// Left selector, used only to reach PainelEsquerdoPosto for printing; the right selector
        /// is handed to the base class.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;

        /// <summary>
        /// Set from outside and read by F2Method inside its try block, so any exception raised
        /// while looking it up ends in the error dialog.
        /// </summary>
        private List<NotificouSituacaoComunicacaoBicoResponse> _semComunicao;

        public PainelAfericaoManual()
        {
        }

        public PainelAfericaoManual(
            IWService service,
            IEventPublisher eventPublisher,
            Seletor<IPainel> seletorEsquerdo,
            Seletor<IPainel> seletorDireito) : base("Volume", service, eventPublisher, seletorDireito)
        {
            _seletorEsquerdo = seletorEsquerdo;
        }

        protected override void F2Method()
        {
            try
            {
                var bico = _listaBicos.ItemSelecionado as ItemInteracaoTexto;
                // The list item's Valor is the nozzle Id, and the matching entry supplies Numero,
                // which is the key into the notification list.
                var bicoSelecionado = _bicos.FirstOrDefault(a => a.Id == bico.Valor);

                var valor = _valor.Valor;

                // Matches BicoNoSoftware against the nozzle number, not against its Id.
                var dataHoraPerdaComunicacao =
                    _semComunicao.FirstOrDefault(a => a.BicoNoSoftware == bicoSelecionado.Numero)
                        .DataHora;

                // The service receives the Id, the typed value and the loss time, and returns the
                // created record that the report then prints.
                var abastecimento =
                    _service.Canal<IPostoCombustivelModuleService, AbastecimentoDto>(
                        service => service.AdicionarAfericaoManual(
                            bico.Valor,
                            valor,
                            dataHoraPerdaComunicacao));

                _seletorEsquerdo.Get<PainelEsquerdoPosto>()
                    .ImprimirRelatorioAfericoes(new[] {AbastecimentoProjection.Morfar(abastecimento)});
            }
            catch (Exception ex)
            {
                // Any failure, from the lookup through the printing, is shown as a confirmation
                // dialog with the exception message.
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
            finally
            {
                // Runs after success and failure alike, so the panel always returns to the
                // previous one.
                Seletor.Voltar();
            }
        }

        public override string Titulo => "Registro de aferição manual";

        public void SetarNotificacoesSemComunicacao(List<NotificouSituacaoComunicacaoBicoResponse> semComunicacao)
        {
            _semComunicao = semComunicacao;
        }
    }
}
