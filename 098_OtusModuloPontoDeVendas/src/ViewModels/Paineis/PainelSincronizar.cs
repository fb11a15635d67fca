/*
 * Sends local movements, PAF-ECF records and PBM transactions within a date range to the server.
 * The constructor builds the two date fields and a SincronizacaoService from the injected
 * repositories and service. F2 copies the dates into the service and runs Processar, then on the
 * UI thread reports either the collected errors or the number of synced records and closes every
 * open panel. The _sincronizando flag blocks both F2 and back navigation while a run is in
 * progress.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Services;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis.Base;
using MelriRa.Distributed.Wcf.Main.Contracts.Comuns;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RegistrosPafEcf;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelSincronizar : PainelInteracao<PainelSincronizar>
    {
        private readonly Seletor<IPainel> _seletor;
        private readonly ItemInteracaoDataFocusable _dataInicial;
        private readonly ItemInteracaoData _dataFinal;
        private bool _sincronizando;
        private SincronizacaoService _sincronizacaoService;        

        public PainelSincronizar()
        {
        }

        public PainelSincronizar(IRepositoryRead<Movimentacao> movimentacaoRepositoryRead, IRepositoryRead<RegistroPafEcf> registroPafEcfRepositoryRead, IRepositoryRead<TransacaoPbm> transacaoPbmRepositoryRead, IWService service, Seletor<IPainel> seletor) : base(seletor)
        {
            _seletor = seletor;
            // Defaults to yesterday at midnight, while the end date is the moment the panel was
            // built, so the first run covers roughly one day.
            _dataInicial = ItemInteracaoBase<ItemInteracaoDataFocusable, DateTime>.Criar()
                                                                            .ComDescricao("Data inicial")
                                                                            .ComValor(DateTime.Today.AddDays(-1))
                                                                            .Build();
            _dataFinal = ItemInteracaoBase<ItemInteracaoData, DateTime>.Criar()
                                                                     .ComDescricao("Data final")
                                                                     .ComValor(DateTime.Now)
                                                                     .Build();
            // Fields are added once here; Load and UnLoad do nothing, so the dates keep their last
            // values between openings.
            Campos.Insert(0, _dataInicial);
            Campos.Insert(1, _dataFinal);
            _sincronizacaoService = new SincronizacaoService(movimentacaoRepositoryRead, registroPafEcfRepositoryRead, transacaoPbmRepositoryRead, service);
        }

        public override string Titulo { get { return "Sincronizar registros com o servidor"; } }

        public override string DescricaoDoBotao { get { return "Sincronizar"; } }

        /// <summary>
        /// Runs as async void, so an exception thrown by Processar itself is not caught here and
        /// the continuation is the only completion handling.
        /// </summary>
        protected override async void F2Method()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            _sincronizando = true;
            _sincronizacaoService.DataInicial = _dataInicial.Valor;
            _sincronizacaoService.DataFinal = _dataFinal.Valor;
            await _sincronizacaoService.Processar().ContinueWith(task =>
            {
                // Errors take priority: if any were collected the dialog lists them one per line,
                // even when some records were synced.
                DialogoFactory.MostrarDialogoConfirma(_sincronizacaoService.Erros.Any() ? 
                    $"Falha ao sincronizar: \n{string.Join(Environment.NewLine, _sincronizacaoService.Erros.Select(x => x))}" :
                    $"Foram sincronizados {_sincronizacaoService.Registros.Count} registros!");
                
                LoaderProcessoService.EsconderLoader();
                _sincronizando = false;
                _seletor.VoltarTudo();
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        /// <summary>
        /// Compares calendar dates only, so the same day with an earlier end time still passes;
        /// both dates must be set before sync starts.
        /// </summary>
        protected override bool CanF2Method() => _dataInicial.Valor.Date <= _dataFinal.Valor.Date && !_sincronizando;

        public override void Load()
        {
        }

        public override void UnLoad()
        {
        }
        
        public override bool PodeVoltar()
        {
            return !_sincronizando;
        }

        /// <summary>
        /// Dropping the service reference means F2 must not run after Dispose.
        /// </summary>
        public override void Dispose()
        {
            _sincronizacaoService = null;
        }
    }
}
