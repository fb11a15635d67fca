/*
 * Loads and refreshes the rows shown on the record screen for one quick-menu group. A group
 * arrives either as a navigation parameter or from the selection list opened by
 * PesquisarGrupoMenuRapidoCommand. Both paths end in PreencherGrupoMenuRapido, which stores the
 * group, fetches the quick menus that reference it and builds one row view model per matching
 * item. The update-all command runs every row's update in batch mode, then reloads the rows
 * through the same method.
 */
namespace Otus.Modulo.AtualizacoesGrupoComplementos.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    using DevExpress.Mvvm;

    using Otus.Infraestrutura.Models;

    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

    using Prism.Regions;

    public class AtualizacaoGrupoComplementoFichaViewModel : NavigationBase
    {
        #region Propriedades

        public Lista<GrupoComplementoMenuRapidoViewModel> GruposComplementoMenuRapido
        {
            get { return GetProperty(() => GruposComplementoMenuRapido); }
            set { SetProperty(() => GruposComplementoMenuRapido, value); }
        }

        public GrupoMenuRapidoDto GrupoMenuRapido
        {
            get { return GetProperty(() => GrupoMenuRapido); }
            set { SetProperty(() => GrupoMenuRapido, value); }
        }

        #endregion

        #region Comandos

        public ICommand PesquisarGrupoMenuRapidoCommand { get; set; }

        public ICommand AtualizarGrupoComplementoTodosItensCommand { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// The empty string goes to NavigationBase; loading is driven by the ParametroInformado
        /// event and the selection callback, not by constructor arguments.
        /// </summary>
        public AtualizacaoGrupoComplementoFichaViewModel() : base(string.Empty)
        {
            ParametroInformado += OnParametroInformado;
            PesquisarGrupoMenuRapidoCommand = new DelegateCommand(PesquisarGrupoMenuRapido);
            AtualizarGrupoComplementoTodosItensCommand = new DelegateCommand(AtualizarGrupoComplementoTodosItens, PodeAtualizarGrupoComplementoTodosItens);
        }

        private void PesquisarGrupoMenuRapido()
        {
            // Opens GrupoMenuListaView to pick a group, and the chosen GrupoMenuRapidoDto comes
            // back through PreencherGrupoMenuRapido.
            var command = new SelecaoCommandParameter<GrupoMenuRapidoDto>("GrupoMenuListaView", PreencherGrupoMenuRapido);
            Navegar(command);
        }

        private void PreencherGrupoMenuRapido(GrupoMenuRapidoDto dto)
        {
            GrupoMenuRapido = dto;

            // The group Id is sent as a string, and the returned menus are reversed, so rows are
            // built from the last menu the service returned to the first.
            var menusRapido = DadosSistema.GetService()
                .Canal<IMenuRapidoModuleService, IEnumerable<MenuRapidoDto>>(
                    service => service.ObterMenuRapidoPorGrupoMenuReferencia(dto.Id.ToString())).Reverse();

            // A new list replaces the old one, so a reload drops every previous row.
            GruposComplementoMenuRapido = new Lista<GrupoComplementoMenuRapidoViewModel>();

            foreach (var menu in menusRapido)
            {
                // Only items that list this group among their GruposMenuRapido become rows; for
                // example, two menus with one and two such items give three rows.
                foreach (var item in menu.ItensMenuRapido.Where(x => x.GruposMenuRapido.Any(y => y.GrupoReferencia.Equals(dto.Id))).ToListEmptyWhenNull())
                {
                    GruposComplementoMenuRapido.Adicionar(GrupoComplementoMenuRapidoViewModel.Init()
                        .ComMenuRapido(menu.Id)
                        .ComItemMenuRapido(item)
                        .ComGrupoComplementoReferencia(GrupoMenuRapido.Id)
                        .Criar());
                }
            }

            GruposComplementoMenuRapido.PosicionarNoPrimeiro();
        }

        private void AtualizarGrupoComplementoTodosItens()
        {
            var result = DialogoFactory.MostrarDialogoSimNao("Deseja atualizar o grupo de complemento de todos os itens?");

            if(result != MessageBoxResult.Yes)
            {
                return;
            }

            // Batch mode skips each row's own success dialog; if one call throws, the exception
            // leaves the loop, and the reload and the final dialog are skipped.
            foreach (var grupoComplemento in GruposComplementoMenuRapido.Itens)
            {
                grupoComplemento.ExecutarAtualizacao(true);
            }

            PreencherGrupoMenuRapido(GrupoMenuRapido);

            DialogoFactory.MostrarDialogoConfirma("Itens atualizados com sucesso!");
        }

        private bool PodeAtualizarGrupoComplementoTodosItens()
        {
            // False when the list is null because no group is loaded yet, and when the loaded
            // group has no matching items.
            return GruposComplementoMenuRapido?.Itens?.Any() ?? false;
        }

        private void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // A missing key or a value of another type yields null, and then nothing is loaded.
            var grupoMenuRapidoDto = navigationParameters["GrupoMenuRapidoDto"] as GrupoMenuRapidoDto;

            if (grupoMenuRapidoDto.IsNotNull())
            {
                PreencherGrupoMenuRapido(grupoMenuRapidoDto);
            }
        }

        #endregion

    }
}
