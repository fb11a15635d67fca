/*
 * Builds the goals form: it creates the per-seller and general goal view models, passing its own
 * two fetch methods to them as callbacks, and at once loads both on a background thread. Each
 * fetch calls the meta module service through the system channel, blocks on the returned task and
 * hands the result to its view model. The tabs are added only after that first load ends, whether
 * it succeeded or not.
 */
using System;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Metas.ViewModels
{
    public class MetaFormulario : Formulario
    {
        private readonly MetaPorVendedorViewModel _metaPorVendedorViewModel;
        private readonly MetaGeralViewModel _metaGeralViewModel;
        private readonly IWService _service;

        public MetaFormulario(IImpressaoRelatorioService impressaoRelatorioService)
        {
            _service = DadosSistema.GetService();
            _metaPorVendedorViewModel = new MetaPorVendedorViewModel(ObterMetaPorVendedor, impressaoRelatorioService);
            _metaGeralViewModel = new MetaGeralViewModel(ObterMetaGeral);
            // Runs last so that both view models exist before the fetches write to them.
            CarregarDados();
        }

        private void CarregarDados()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            new System.Threading.Thread(() =>
            {
                try
                {
                    // These defaults (current date, origin 101, situation 2, gross base) match the
                    // selections ProjectedAsViewModel makes, so the first results agree with the
                    // filters shown. If the first call throws, the second is skipped.
                    ObterMetaPorVendedor(DateTime.Now, 101, 2, BaseCalculoComissao.Bruto);
                    ObterMetaGeral(DateTime.Now, 101, 2, BaseCalculoComissao.Bruto);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() =>
                    {
                        HelperException.ShowLastException(e);
                    });
                }
                finally
                {
                    LoaderProcessoService.EsconderLoader();
                    // Sits in finally so the tabs appear even after a failed load.
                    CriarAbas();
                }
            }).Start();
        }

        private void CriarAbas()
        {
            ThreadPrincipal.Executar(() =>
            {
                 AdicionarProjetarAbas(new MetaPorVendedorAbaViewModel(_metaPorVendedorViewModel));
                 AdicionarProjetarAbas(new MetaGeralAbaViewModel(_metaGeralViewModel));
            });
        }

        private void ObterMetaPorVendedor(DateTime mesAnoBase, int origem, int situacao, BaseCalculoComissao tipoBaseCalculo)
        {
            // .Result blocks the calling thread until the service answers; a faulted task throws
            // here and reaches the caller's catch block.
            var listaDto = _service.Canal<IMetaModuleService, System.Threading.Tasks.Task<System.Collections.Generic.IEnumerable<ItensMovimentadosPorVendedorMetaDto>>>(x => x.ObterMetas(mesAnoBase, origem, situacao, tipoBaseCalculo)).Result;
            _metaPorVendedorViewModel.SetarMetas(listaDto);
        }

        private void ObterMetaGeral(DateTime mesAnoBase, int origem, int situacao, BaseCalculoComissao tipoBaseCalculo)
        {
            var relatorioDto = _service.Canal<IMetaModuleService, System.Threading.Tasks.Task<MetaGeralRelatorioDto>>(x => x.ObterMetaGeral(mesAnoBase, origem, situacao, tipoBaseCalculo)).Result;            
            _metaGeralViewModel.SetarMetas(relatorioDto);
        }
    }
}
