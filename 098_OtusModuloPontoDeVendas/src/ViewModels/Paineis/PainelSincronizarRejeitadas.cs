/*
 * Shows the NFC-e documents the server reports as rejected and sends the ones the operator marks
 * to be transmitted again. Load calls Pesquisar, which fetches the rejected summaries from the
 * NFC-e module service and rebuilds the single list field. F2 is enabled while at least one item
 * is selected. It forwards the selected items to the emitter only when that emitter implements
 * INfceService. Exceptions from both loading and transmitting are shown through HelperException.
 */
using DevExpress.Mvvm.DataAnnotations;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Constantes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RamosAtividade;
using Otus.Modulo.PontoDeVendas.Attributes;
using Otus.Modulo.PontoDeVendas.Enums;
using Otus.Modulo.PontoDeVendas.Extensions;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelSincronizarRejeitadas : PainelInteracao<PainelSincronizarRejeitadas>
    {
        #region [ Atributos ]

        private readonly IEmissorService _emissorService;
        private readonly IWService _service;

        private readonly ItemInteracaoListaResumoNfce _listaResumoNfce;

        /// <summary>
        /// Empty rather than null so Select works before any fetch; replaced on every Pesquisar.
        /// </summary>
        private IEnumerable<ResumoNfceTransmitidaDto> _movimentacoes = new List<ResumoNfceTransmitidaDto>();

        #endregion

        #region [ Construtores ]

        /// <summary>
        /// Assigns nothing; the working panel comes from the other constructor.
        /// </summary>
        public PainelSincronizarRejeitadas() { }

        public PainelSincronizarRejeitadas(IEmissorService emissorService, IWService service, Seletor<IPainel> seletorDireito)
            : base(seletorDireito)
        {
            _emissorService = emissorService;
            _service = service;
            // The list is the panel's only field, placed at index 0.
            _listaResumoNfce = ItemInteracaoBase<ItemInteracaoListaResumoNfce, Lista<ItemResumoNfce>>.Criar().ComValor(new Lista<ItemResumoNfce>()).Build();

            Campos.Insert(0, _listaResumoNfce);
        }

        #endregion

        #region [ Metodos Publicos ]

        public override string Titulo
        {
            get { return "Transmitir NFC-es rejeitadas"; }

        }
        public override string DescricaoDoBotao
        {
            get
            {
                return "Transmitir";
            }
        }

        #endregion

        #region [ Metodos Protegidos ]

        protected override void F2Method()
        {
            try
            {
                // With an emitter that does not implement INfceService, F2 does nothing and shows
                // no message.
                if (_emissorService.Is<INfceService>())
                {
                    // Where is lazy, so selection is read when TransmitirDocumentosRejeitados
                    // enumerates it, not at this call.
                    _emissorService.To<INfceService>().TransmitirDocumentosRejeitados(_listaResumoNfce.Valor.Itens.Where(x => x.Selecionado));
                }
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        protected override bool CanF2Method()
        {
            // Tracks the Selecionado flag of the current items, so F2 turns off again when every
            // mark is cleared.
            return _listaResumoNfce.Valor.Itens.Any(x => x.Selecionado);
        }

        #endregion

        #region [ Metodos Privados ]

        /// <summary>
        /// Fetches on every load, so reopening the panel shows the server's current rejected list.
        /// </summary>
        public override void Load()
        {
            Pesquisar();
        }

        private void Pesquisar()
        {
            try
            {
                // A null reply becomes an empty list, which leaves the list field empty after
                // clearing.
                _movimentacoes = _service.Canal<INotaFiscalConsumidorEletronicaModuleService, IEnumerable<ResumoNfceTransmitidaDto>>(service => service.ObterMovimentacoesRejeitadas())
                          ?? new List<ResumoNfceTransmitidaDto>();

                _listaResumoNfce.Valor.Limpar();
                // Only the listed fields are copied onto each item; the DTO itself is not kept, so
                // transmission works from these item values.
                _listaResumoNfce.Valor.Adicionar(_movimentacoes.Select(movimentacao =>
                              ItemResumoNfce.Criar()
                                .ComMovimentacaoReferencia(movimentacao.MovimentacaoReferencia)
                                .ComNumero(movimentacao.Numero)
                                .ComSerie(movimentacao.Serie)
                                .ComDataHoraEmissao(movimentacao.DataHoraEmissao)
                                .ComSituacao(movimentacao.Situacao)
                                .ComValor(movimentacao.Valor)
                                .ComHistorico(movimentacao.Historico)));
            }
            catch (Exception e)
            {
                // If the fetch throws, the previous list is left untouched.
                HelperException.ShowLastException(e);
            }

        }

        #endregion

        #region [ Metodos Publicos ]

        public override void UnLoad()
        {
        }
        public override bool PodeVoltar()
        {
            // Leaving this panel is never blocked.
            return true;
        }

        public override void Dispose()
        {
        }

        #endregion
    }
}
