/*
 * Drives a product/service picker. A navigation parameter triggers a process that queries active
 * products and services and, on success, replaces ProdutosServicos. SelecionarCommand takes the
 * grid as its parameter and is enabled only when the grid has selected ProdutoServicoResumoDto
 * rows. Running it stores those rows and closes the view. Closing publishes
 * SelecionouProdutosServicosEvent with the stored rows' IdProdutoServicoEmpresa values. A close
 * without a selection publishes an empty sequence.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.Xpf.Grid;
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.DataContracts.Main;
using MelriRa.Infrastructure.Crosscutting.Dto.Auxiliares.GestaoEmpresarial;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.GestaoEmpresarialVO;
using Otus.Infraestrutura.Models;
using Otus.Modulo.AlteracoesRapidas.Events;

#endregion

namespace Otus.Modulo.AlteracoesRapidas.ViewModels
{
    public class ProdutoServicoSelecionadoViewModel : NavigationBase
    {
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Starts empty, so a close before any selection still has a sequence to publish.
        /// </summary>
        private IEnumerable<ProdutoServicoResumoDto> _selecionados;

        public ProdutoServicoSelecionadoViewModel(IExecutarProcessoService executarProcessoService)
            : base(string.Empty)
        {
            _executarProcessoService = executarProcessoService;
            _selecionados = Enumerable.Empty<ProdutoServicoResumoDto>();
            ParametroInformado += OnParametroInformado;

            // The same command parameter, the grid, feeds both the action and the enable check.
            SelecionarCommand = new DelegateCommand<object>(Selecionar, PodeSelecionar);
        }

        private void Selecionar(object obj)
        {
            // Stored before closing because FecharView reads _selecionados for the event.
            _selecionados = RetornarItensSelecionados(obj);

            FecharView();
        }

        public override void FecharView()
        {
            // The event is published before the base close runs.
            DadosSistema.GetEventPublisher().Publish(new SelecionouProdutosServicosEvent(_selecionados.Select(x => x.IdProdutoServicoEmpresa)));
            base.FecharView();
        }

        private IEnumerable<ProdutoServicoResumoDto> RetornarItensSelecionados(object obj)
        {
            // A parameter that is not a GridControl gives null, and ?. then returns null instead
            // of rows.
            var grid = obj as GridControl;

            // OfType drops selected items of any other type.
            return grid?.SelectedItems.OfType<ProdutoServicoResumoDto>();
        }

        private bool PodeSelecionar(object arg)
        {
            var selecionados = RetornarItensSelecionados(arg);

            // Null (no grid) or an empty selection both disable the command.
            return selecionados?.Any() ?? false;
        }

        private void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            // Shared by both lambdas: the first assigns it, the second reads it.
            IEnumerable<ProdutoServicoResumoDto> produtosServicos = null;

            // Limits the query to active items of type ProdutoServico.
            var opcoesPesquisa = new PesquisaDto()
            {
                Informacao = new PesquisaGestaoEmpresarialProdutoServicoDto()
                {
                    TipoProdutoServico = TipoProdutoServico.ProdutoServico,
                    FiltroAtivoInativo = FiltroAtivoInativo.Ativo
                }
            };

            // The first lambda calls the service; the second receives retorno, and an Exception
            // there is rethrown so the catch below shows it.
            _executarProcessoService.AdicionarProcesso(() =>
            {
                produtosServicos = DadosSistema.GetService().Canal<IGestaoEmpresarialModuleService, IEnumerable<ProdutoServicoResumoDto>>(service => service.ObterProdutosServicos(opcoesPesquisa));
            }, retorno =>
            {
                try
                {
                    if (retorno is Exception)
                        throw (Exception)retorno;

                    // Each load builds a new list, replacing the previous one through the
                    // notifying setter.
                    ProdutosServicos = new Lista<ProdutoServicoResumoDto>();
                    ProdutosServicos.Adicionar(produtosServicos);

                }
                catch (Exception x)
                {
                    // The error message is shown through the confirm dialog, with false as its
                    // second argument.
                    DialogoFactory.MostrarDialogoConfirma(x.Message, false);
                }
            });
        }


        public Lista<ProdutoServicoResumoDto> ProdutosServicos
        {
            get { return GetProperty(() => ProdutosServicos); }
            set { SetProperty(() => ProdutosServicos, value); }
        }


        public ICommand SelecionarCommand { get; set; }
    }
}
