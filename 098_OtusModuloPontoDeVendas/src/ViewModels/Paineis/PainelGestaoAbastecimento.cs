/*
 * Lets the operator search fuel dispensings within a date range and mark selected ones as pending
 * again. The constructor builds the panel's fields in order: two date items, a "Pesquisar" button
 * bound to F3Command, and a selectable list. Pesquisar fetches dispensings through the service
 * channel and refills the list, while F2Method reads the ticked rows and publishes a request to
 * make them pending. _abastecimentos holds the last search result and gates whether F2 is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay;
using MelriRa.Infrastructure.Crosscutting.Service.Shipay.Classes.Registrations;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelGestaoAbastecimento : PainelInteracao<PainelGestaoAbastecimento>
    {
        /// <summary>
        /// Starts empty so CanF2Method is false until a search returns rows; each search replaces
        /// it.
        /// </summary>
        private IEnumerable<AbastecimentoDto> _abastecimentos = new List<AbastecimentoDto>();
        private readonly IWService _service;

        private readonly ItemInteracaoDataHoraFocusable _dataInicial;
        private readonly ItemInteracaoDataHora _dataFinal;
        private readonly ItemInteracaoListaAbastecimento _listaAbastecimento;

        #region [ Construtores ]

        public PainelGestaoAbastecimento()
        {
        }

        public PainelGestaoAbastecimento(IWService service, Seletor<IPainel> seletorDireito) : base(seletorDireito)
        {
            _service = service;
            _dataInicial = ItemInteracaoBase<ItemInteracaoDataHoraFocusable, DateTime>.Criar().ComDescricao("Data inicial").ComValor(DateTime.Now).Build();
            _dataFinal = ItemInteracaoBase<ItemInteracaoDataHora, DateTime>.Criar().ComDescricao("Data final").ComValor(DateTime.Now).Build();
            // Created before the button below so the button's Command is set; PodePesquisar
            // compares dates only, so a start of 10/03 18:00 with an end of 10/03 08:00 is still
            // allowed.
            F3Command = new DelegateCommand(Pesquisar, PodePesquisar);
            _listaAbastecimento = ItemInteracaoBase<ItemInteracaoListaAbastecimento, Lista<ItemAbastecimento>>.Criar()
                .ComValor(new Lista<ItemAbastecimento>())
                .Build();
            // Inserting at indexes 0 to 3 puts these four items, in this order, ahead of anything
            // already in Campos.
            Campos.Insert(0, _dataInicial);
            Campos.Insert(1, _dataFinal);
            Campos.Insert(2, ItemInteracaoBase<ItemInteracaoButton, Button>.Criar()
                .ComValor(new Button
                {
                    Content = "Pesquisar",
                    Tag = "F3",
                    HorizontalAlignment = HorizontalAlignment.Left,
                    Command = F3Command
                })
                .Build());
            Campos.Insert(3, _listaAbastecimento);
        }

        #endregion
        #region [ Interface gráfica ]

        private void Pesquisar()
        {
            try
            {
                // Reading .Result blocks until the service answers, and the full date and time of
                // both fields is sent; a failure lands in the catch and is shown through
                // ShowLastException.
                _abastecimentos = _service.Canal<IPostoCombustivelModuleService, IEnumerable<AbastecimentoDto>>(service => service.ObterAbastecimentosPorPeriodo(_dataInicial.Valor, _dataFinal.Valor).Result);
                // Cleared only after the call succeeds, so a failed search leaves the previous
                // rows on screen; clearing before adding keeps results from piling up.
                _listaAbastecimento.Valor.Limpar();
                _listaAbastecimento.Valor.Adicionar(_abastecimentos.Select(abastecimento => ItemAbastecimento.Criar()
                        .ComDataHora(abastecimento.DataHora)
                        .ComDescricaoProduto(abastecimento.DescricaoProduto)
                        .ComBico(abastecimento.NumeroDoBicoNoSoftware)
                        .ComValor(abastecimento.Total)
                        .ComIdAbastecimento(abastecimento.Id)
                    )
                );
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private bool PodePesquisar()
        {
            return _dataInicial.Valor.Date <= _dataFinal.Valor.Date;
        }

        public override string Titulo => "Gerenciar abastecimento";
        public override string DescricaoDoBotao => "Tornar pendente";

        #endregion
        #region [ Commandos ]

        public ICommand F3Command { get; set; }

        #endregion
        #region [ Implementação ]

        protected override void F2Method()
        {
            try
            {
                // Only rows the user ticked are taken, and their ids are collected as strings.
                string[] idAbastecimentos = _listaAbastecimento.Valor.Itens.Where(x => x.Selecionado)
                    .Select(y => y.IdAbastecimento)
                    .ToArray();
                // With nothing ticked, F2 quietly does nothing: no dialog and no navigation.
                if (!idAbastecimentos.Any()) return;

                MessageBoxResult resultado = DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja tornar pendente os abastecimentos selecionados?");
                if (resultado != MessageBoxResult.Yes)
                {
                    // Answering No leaves the whole selector rather than staying on the list.
                    Seletor.VoltarTudo();
                    return;
                }

                // The request goes out through the event publisher, and the confirmation below
                // follows at once without waiting for any reply.
                DadosSistema.GetEventPublisher().Publish(new MelriRa.Infrastructure.Crosscutting.Concentrador.Akka.TornarAbastecimentosPendentesRequest(idAbastecimentos));
                DialogoFactory.MostrarDialogoConfirma("Abastecimento estornados para pendente, verifique se o mesmo não consta em outra movimentação");
                Seletor.VoltarTudo();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        protected override bool CanF2Method()
        {
            // Depends on the last search having returned rows, not on any row being ticked;
            // F2Method checks for a selection itself.
            return _abastecimentos.Any();
        }

        public override void Load()
        {
        }

        public override void UnLoad()
        {
            // Empties the list on unload so the next opening starts blank; the cached
            // _abastecimentos is left as is.
            _listaAbastecimento?.Limpar();
        }

        public override bool PodeVoltar()
        {
            return true;
        }
        
        public override void Dispose()
        {
        }

        #endregion
    }
}
