/*
 * CriarFormulario builds the form and hands it Executar as the search callback. Executar queues
 * background work that calls the remote module service and stores the returned rows in _resultado.
 * Retorno runs afterwards with the outcome. It shows a dialog for an error or an empty result, and
 * otherwise pushes the rows into the annual detail tabs. _resultado is the only link between the
 * queued work and Retorno, and Retorno reads Formulario, so CriarFormulario must run before any
 * search.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.DemonstrativoResultados;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Modulo.DemonstrativoResultado.Interfaces;

namespace Otus.Modulo.DemonstrativoResultado.ViewModels.CustoLucroDetalhesViewModel
{
    public class CustoLucroMercadoriaViewModel : ViewModelValidationBase, IViewModelDemonstrativoResultado
    {
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        private readonly IExecutarProcessoService _executarProcessoService;
        private IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto> _resultado;
        public bool RetornouCustoLucroMercadoria;

        public CustoLucroMercadoriaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService, IExecutarProcessoService executarProcessoService)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            _executarProcessoService = executarProcessoService;
            RetornouCustoLucroMercadoria = false;
        }

        public Formulario Formulario { get => GetProperty(() => Formulario); set => SetProperty(() => Formulario, value); }

        public void CriarFormulario()
        {
            Formulario = new CustoLucroMercadoriaFormulario(Executar, _impressaoRelatorioService);
        }

        private void Executar(CustoLucroMercadoriaDto custoLucroMercadoriaDto)
        {
            // Retorno is passed as the completion callback. The work itself returns nothing and
            // writes _resultado instead.
            _executarProcessoService.AdicionarProcesso(() =>
            {
                // .Result blocks on the task inside the queued work. If the task faults, it raises
                // an AggregateException.
                _service.Canal<IDemonstrativoResultadoModuleService, IEnumerable<LucroProdutoVendidoDemonstrativoResultadoDto>>(service =>
                    _resultado = service.ObterCustoLucroMercadoriaAnual(custoLucroMercadoriaDto).Result);
            }, Retorno);
        }

        private void Retorno(object obj)
        {
            try
            {
                // A received exception is rethrown so the catch below reports it the same way as
                // failures in this method.
                if (obj is Exception e)
                    throw e;


                // This is set before the empty check, so it records that a reply arrived even when
                // no rows came back.
                RetornouCustoLucroMercadoria = true;
                if (!_resultado.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhum produto foi encontrado.", false, HorizontalAlignment.Center);
                    return;
                }

                foreach (IAbaViewModelBase aba in Formulario.To<CustoLucroMercadoriaFormulario>().Abas)
                {
                    aba.ViewModel.ToDo<CustoLucroMercadoriaAnualDetalheViewModel>(x =>
                    {
                        x.SetarResultado(_resultado);
                    });
                }
            }
            catch (Exception e)
            {
                // The inner exception's message is shown when there is one, such as the fault
                // wrapped by an AggregateException. Otherwise the outer message is used.
                DialogoFactory.MostrarDialogoConfirma(e.InnerException?.Message ?? e.Message, false, HorizontalAlignment.Center);
            }
        }

        public override void Dispose()
        {
            // The null-conditional covers the case where CriarFormulario was never called. The
            // form is released before the base disposal runs.
            Formulario?.Dispose();
            Formulario = null;
            base.Dispose();
        }
    }
}
