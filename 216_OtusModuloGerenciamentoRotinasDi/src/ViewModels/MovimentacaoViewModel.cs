/*
 * Holds the incoming and outgoing movement lists for the daily-routine screen, each sorted by
 * expected date, along with their totals and the navigation parameters for the selected entry. A
 * refresh command runs the injected fetch action on a new thread behind a loading indicator.
 * Results are set through the two public Setar methods, which rebuild the lists on the main thread
 * and subscribe to selection changes. Each selection change re-raises the parameter and total
 * properties so bindings re-read them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GerenciamentoRotinasDiaria.ViewModels 
{
    public class MovimentacaoViewModel : ViewModelBase<DocumentoAuxiliarPeriodoMovimentacaoDto>
    {
        /// <summary>
        /// Supplied by the owner to fetch movements; Atualizar invokes it off the UI thread, so any
        /// UI work it does has to go through the main thread.
        /// </summary>
        private readonly Action _obterMovimentacoes;

        public MovimentacaoViewModel(Action obterMovimentacoes)
        {
            _obterMovimentacoes = obterMovimentacoes;
            
            Entradas = new Lista<DocumentoAuxiliarPeriodoMovimentacaoDto>();
            Saidas = new Lista<DocumentoAuxiliarPeriodoMovimentacaoDto>();
            AtualizarListaCommand = new DelegateCommand(Atualizar);
        }

        public bool PodeNavegarMovimentacaoSaida => Saidas.PossuiItemSelecionado;
        public bool PodeNavegarMovimentacaoEntrada => Entradas.PossuiItemSelecionado;

        /// <summary>
        /// Built fresh on each read. It targets the outgoing list view and carries the selected
        /// item's reference as the search value, which is null when nothing is selected. It is
        /// enabled only while an item is selected, and each read calls RecuperarFoco as a side
        /// effect.
        /// </summary>
        public ISelecaoCommandParameter MovimentacaoSaidaAtualizarParameter {
            get
            {
                var parametro = new SelecaoCommandParameter<MovimentacaoBaseDto>("MovimentacaoSaidaListaView", agendamento =>
                {
                    
                }, PodeNavegarMovimentacaoSaida);
               
                parametro.AdicionarParametro("InformacaoPesquisa", Saidas?.ItemSelecionado?.MovimentacaoReferencia);
                RecuperarFoco(); 
                return parametro;
            }
        }

        public ISelecaoCommandParameter MovimentacaoEntradaAtualizarParameter
        {
            get
            {
                var parametro = new SelecaoCommandParameter<MovimentacaoBaseDto>("MovimentacaoEntradaListaView", agendamento =>
                {

                }, PodeNavegarMovimentacaoEntrada);

                // Works like the outgoing parameter, but for the incoming list view and under a
                // different parameter key.
                parametro.AdicionarParametro("InformacaoPesquisaPedidoCompra", Entradas?.ItemSelecionado?.MovimentacaoReferencia);
                RecuperarFoco();
                return parametro;
            }
        }

        public Lista<DocumentoAuxiliarPeriodoMovimentacaoDto> Entradas
        {
            get => GetProperty(() => Entradas);
            set => SetProperty(() => Entradas, value);
        }
        public Lista<DocumentoAuxiliarPeriodoMovimentacaoDto> Saidas
        {
            get => GetProperty(() => Saidas);
            set => SetProperty(() => Saidas, value);
        }

        /// <summary>
        /// Recomputed on each read, and an empty list gives 0. Bindings get new totals when
        /// AtualizarSelecaoCommandParameter raises them on a selection change.
        /// </summary>
        public decimal TotalSaidas => Saidas.Itens.Sum(x => x.Total);
        
        public decimal TotalEntradas => Entradas.Itens.Sum(x => x.Total);

        private void Atualizar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // A dedicated thread keeps the UI responsive. Exceptions are shown on the main thread,
            // and the loader is hidden there in finally whether the fetch succeeds or fails.
            new Thread(() =>
            {
                 try {
                    _obterMovimentacoes();
                } catch (Exception e) {
                    ThreadPrincipal.Executar(()=>HelperException.ShowLastException(e)); 
                }finally  {
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader); 
                }
                
            }).Start();
        }

        public void SetarMovimentacoesSaida(IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto> result)
        {
            ThreadPrincipal.Executar(()=>{
                // Replacing the list instead of clearing it raises the Saidas property change.
                // Sorting by DataPrevisao puts the earliest expected date first, and the first
                // item is selected before the handler is attached.
                Saidas = new Lista<DocumentoAuxiliarPeriodoMovimentacaoDto>();
                Saidas.Adicionar(result.OrderBy(x=>x.DataPrevisao));
                Saidas.PosicionarNoPrimeiro();
                Saidas.AlterouItemSelecionadoEvent += SaidasOnAlterouItemSelecionadoEvent;
            });
        }
        
        private void SaidasOnAlterouItemSelecionadoEvent(object sender, DocumentoAuxiliarPeriodoMovimentacaoDto documentoAuxiliarPeriodoMovimentacaoDto)
        {
            AtualizarSelecaoCommandParameter();
        }
        
        public void SetarMovimentacoesEntrada(IEnumerable<DocumentoAuxiliarPeriodoMovimentacaoDto> result)
        {
            ThreadPrincipal.Executar(()=>{
                // Mirrors SetarMovimentacoesSaida for incoming movements: a new sorted list, first
                // item selected, then the selection handler attached.
                Entradas = new Lista<DocumentoAuxiliarPeriodoMovimentacaoDto>();
                Entradas.Adicionar(result.OrderBy(x=>x.DataPrevisao));
                Entradas.PosicionarNoPrimeiro();
                Entradas.AlterouItemSelecionadoEvent += EntradasOnAlterouItemSelecionadoEvent;
          
            });
        }
        
        private void EntradasOnAlterouItemSelecionadoEvent(object sender, DocumentoAuxiliarPeriodoMovimentacaoDto documentoAuxiliarPeriodoMovimentacaoDto)
        {
            AtualizarSelecaoCommandParameter();
        }

        public void AtualizarSelecaoCommandParameter()
        {
           // Raising these four makes bindings re-read the getters, which rebuilds both navigation
           // parameters with the current selection and recalculates both totals.
           RaisePropertiesChanged
           (
               () => MovimentacaoSaidaAtualizarParameter,
               () => MovimentacaoEntradaAtualizarParameter, 
               () =>TotalSaidas, 
               () => TotalEntradas
            );
        }
        
        public override void ProjectedAsViewModel()
        {
            
        }

        public ICommand AtualizarListaCommand { get; set; }

        public override void Dispose()
        {
            // Detaches only from the lists currently held in Saidas and Entradas.
            Saidas.AlterouItemSelecionadoEvent -= SaidasOnAlterouItemSelecionadoEvent;
            Entradas.AlterouItemSelecionadoEvent -= EntradasOnAlterouItemSelecionadoEvent;
            base.Dispose();
        }
    }
}
