/*
 * Runs the search for customers who stopped buying, using a day count and a search delegate
 * supplied by the caller, and holds the results in Itens for a grid. The command starts the
 * delegate on a new thread behind a loader. SetarPessoas is the public way to replace the list
 * contents. The remaining properties give the grid and print titles.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Collections;
using MelriRa.Application.Main.Dto;
using Otus.Modulo.RelacionamentoClientes.Helpers;
using Otus.Infraestrutura;
using DevExpress.Mvvm;
using System.Windows.Input;
using System.Threading;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class ClientesDeixaramComprarViewModel : ViewModelDtoBase<IEnumerable<PessoaDto>>, IViewModelImprimirGrid, IViewModelImprimir
    {
        /// <summary>
        /// Static, so every instance shares one value; ProjectedAsViewModel copies it into Dias,
        /// and the report subtitle reads it directly.
        /// </summary>
        public static int DiasPadrao = 90;
        private readonly Action<int> _pesquisar;

        #region ctors

        public ClientesDeixaramComprarViewModel() { }

        /// <summary>
        /// The base starts with an empty PessoaDto sequence, while search results go into the
        /// separate Itens list.
        /// </summary>
        public ClientesDeixaramComprarViewModel(Action<int> pesquisar) : base(Enumerable.Empty<PessoaDto>())
        {
            _pesquisar = pesquisar;
            Itens = new Lista<PessoaRelatorioDto>();
            // The command cannot run while the form reports Carregando as true.
            PesquisarClientesDeixaramComprarCommand = new DelegateCommand(PesquisarClientesDeixaramComprar, () => !RelacionamentoClienteFormulario.Carregando);
        }

        #endregion

        #region private methods

        private void PesquisarClientesDeixaramComprar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");

            // The delegate runs on its own thread; error display and hiding the loader are sent
            // through ThreadPrincipal.Executar.
            var thread = new Thread(() =>
            {
                try
                {
                    // Dias is read when the thread runs, not when the command fires.
                    _pesquisar(Dias);
                }
                catch (Exception e)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(e, "", false, false));
                }
                finally
                {
                    // Runs whether the search succeeded or threw, so a failure cannot leave the
                    // loader showing.
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            });

            thread.Start();
        }

        #endregion

        #region public methods

        public override void ProjectedAsViewModel()
        {
            // Resets the day count to the shared default each time this runs.
            Dias = DiasPadrao;
        }

        public void SetarPessoas(IEnumerable<PessoaRelatorioDto> pessoas)
        {
            // Clearing and then adding in one call replaces the earlier results instead of
            // appending to them.
            ThreadPrincipal.Executar(() =>
            {
                Itens.Limpar();
                Itens.Adicionar(pessoas);
            });
        }

        #endregion

        #region propriedades

        public ICommand PesquisarClientesDeixaramComprarCommand { get; set; }
        public int Dias { get { return GetProperty(() => Dias); } set { SetProperty(() => Dias, value); } }
        public Lista<PessoaRelatorioDto> Itens { get { return GetProperty(() => Itens); } set { SetProperty(() => Itens, value); } }
        public string Titulo { get { return "Clientes que deixaram de comprar"; } }
        public string SubTitulo { get { return string.Empty; } }
        public string TagProperty { get { return "ClientesDeixaramComprarGridControl"; } }
        public string TituloRelatorio { get { return "Clientes que deixaram de comprar"; } }
        public string SubTituloRelatorio { get { return string.Format("Dias desde a última compra: {0}", DiasPadrao); } }
        public bool Retrato { get { return false; } }

        #endregion

    }
}
