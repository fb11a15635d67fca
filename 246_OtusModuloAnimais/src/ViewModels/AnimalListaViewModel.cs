/*
 * Lists animal records on top of ListaReferencia, which gets two entity sources (ativos,
 * inactivos) plus the add and update view names. Editing reloads the animal from the module
 * service, may warn that another user left an edit open, then navigates to the update view with a
 * fresh AnimalViewModel. Search text from navigation parameters runs a search on the list. Other
 * commands open the report screen, print documents built from a DTO filled with vaccines and
 * consultations, and start a WhatsApp conversation with the owner on a phone number the user picks
 * or types.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Animais.Reports;
using Otus.Modulo.Animais.Views;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Otus.Modulo.Animais.ViewModels
{
    public class AnimalListaViewModel
        : ListaReferencia<AnimalDto, AnimalViewModel, IAnimalModuleService, Animal>
    {
        /// <summary>
        /// The add and update form names are given to the base class as nameof strings, so renaming
        /// those view classes keeps the navigation targets in step.
        /// </summary>
        public AnimalListaViewModel(
            ISessao sessao
            , MelriRa.Infrastructure.Crosscutting.Interfaces.IWService service
            , IEntityAtivos<AnimalDto, IAnimalModuleService> ativos
            , IEntityInativos<AnimalDto, IAnimalModuleService> inativos) :
            base(
                 sessao
                 , nameof(AnimalFichaAdicionarView)
                 , nameof(AnimalFichaAtualizarView)
                 , service
                 , new IEntityBase<AnimalDto, IAnimalModuleService>[] { ativos, inativos }
                )
        {
            // Only the report and WhatsApp commands have a CanExecute predicate; the print
            // commands are always enabled.
            VisualizarRelatorioCommand = new DelegateCommand(Visualizar, PodeVisualizar);
            ImprimirFichaCadastralCommand = new DelegateCommand(ImprimirFichaCadastral);
            ImprimirFichaClinicaCommand = new DelegateCommand(ImprimirFichaClinica);
            ImprimirTermoCirurgicoAnestesicoCommand = new DelegateCommand(ImprimirTermoCirurgicoAnestesico);
            ImprimirTermoEutanasiaCommand = new DelegateCommand(ImprimirTermoEutanasia);
            ImprimirTermoRetiradaSemAltaCommand = new DelegateCommand(ImprimirTermoRetiradaSemAlta);
            IniciarConversaWhatsAppCommand = new AsyncCommand(IniciarConversaWhatsApp, PodeIniciarConversaWhatsApp);
        }

        /// <summary>
        /// Reloads the animal by Id instead of using the list copy, so Edicao and DataUltimaEdicao
        /// reflect the server's current state.
        /// </summary>
        protected override async Task Editar()
        {
            var dto = await _service.Canal(service => service.ObterAnimal(Itens.Selecionado.Dto.Id));

            // The warning appears only when the VerificarAnimalEdicao setting is on and the
            // reloaded record is marked as being edited.
            if (DadosSistema.ConfiguracaoDto.Geral.VerificarAnimalEdicao.Valor && dto.Edicao)
            {
                var _resp = DialogoFactory.MostrarDialogoSimNao($"Uma edição teve inicio em {dto.DataUltimaEdicao:dd/MM/yyyy HH:mm} \n" +
                                                "e não foi finalizada/concluída por outro usuário. Verifique antes de continuar!\n" +
                                                "Deseja continuar? ");

                // Any answer other than Yes leaves without navigating or logging.
                if (_resp != MessageBoxResult.Yes)
                {
                    return;
                }
                if (_resp == MessageBoxResult.Yes)
                {
                    new GerarLog().GravarLog($"Usuário: {DadosSistema.NomeUsuario} aceitou edição de pet que já estava em andamento");
                }
            }
            // The list state switches to editing only when navigation reports success; the update
            // view receives the view model under the key nameof(AnimalViewModel).
            Navegar(ViewAtualizarFicha, navigationResult =>
            {
                if (navigationResult.Result == true)
                {
                    Itens.Estado.AlterarEdicao();
                }
            }, new NavigationParameters
            {
                { nameof(AnimalViewModel), Activator.CreateInstance(typeof(AnimalViewModel), dto) as IViewModelPrincipal }
            });
        }

        /// <summary>
        /// If an AnimalDto comes with the search text, or there is no search text, the base handler
        /// alone runs. Otherwise the text searches the list first, and the base handler still runs
        /// exactly once afterwards.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {

            if (!string.IsNullOrEmpty(navigationParameters["InformacaoPesquisa"] as string))
            {
                var informacao = navigationParameters["InformacaoPesquisa"] as string;

                if (HelperObject.IsNotNull(navigationParameters[nameof(AnimalDto)] as AnimalDto))
                {
                    base.OnParametroInformado(sender, navigationParameters);
                    return;
                }

                // First() needs at least one search option; the text goes into the first one and
                // the search command runs with argument 1.
                Pesquisa.Opcoes.First().Informacao = informacao.ToStringEmptyWhenNull();
                Pesquisa.Contexto.PesquisarCommand.Execute(1);
                // Clears the search field afterwards unless IsObjectIdDefaultOrEmpty is true for
                // the text.
                if (!HelperString.IsObjectIdDefaultOrEmpty(informacao))
                {
                    Pesquisa.Opcoes.First().Informacao = string.Empty;
                }

            }
            base.OnParametroInformado(sender, navigationParameters);
        }

        /// <summary>
        /// The window is maximized for the report screen. The VoltarAction passed with it restores
        /// the window when the report view goes back.
        /// </summary>
        private void Visualizar()
        {
            Resolucao.To<ResolucaoBase>().Maximizar();
            var param = new NavigationParameters()
            {
                { "ItemModuloCreator", (int)ItensModulo.Animal },
                { "VoltarAction", new Action(() => {
                    Resolucao.To<ResolucaoBase>().Restaurar();
                })}
            };
            Navegar("RelatorioFichaView", navigationResult =>
            {

            }, param);
        }

        /// <summary>
        /// Needs the VisualizarRelatorio permission on Animal and an allowed administrator
        /// function, and is disabled while PodeSelecionar is true.
        /// </summary>
        private bool PodeVisualizar()
        {
            return (Sessao.VerificarPermissao<Animal, VisualizarRelatorio>()
                && DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)))
                && (!PodeSelecionar());
        }

        public System.Windows.Media.Imaging.BitmapSource ImagemAnimal
        {
            get { return Itens.Selecionado.Imagem; }
        }

        /// <summary>
        /// The null-conditional chain makes this false when nothing is selected, there is no owner,
        /// or the owner has no WhatsApp number.
        /// </summary>
        private bool PodeIniciarConversaWhatsApp()
        {
            return !String.IsNullOrEmpty(Itens?.Selecionado?.Dto?.Proprietario?.TelefoneWhatsApp?.Numero);
        }

        /// <summary>
        /// A null number means the user cancelled a dialog, so nothing is sent.
        /// </summary>
        private async Task IniciarConversaWhatsApp()
        {
            string numeroDestinatario = RetornarNumeroWhatsAppDestinatario();
            if (HelperObject.IsNull(numeroDestinatario))
            {
                return;
            }

            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(numeroDestinatario)
                .ComMensagemWhatsApp(DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor)
                .IniciarConversa()
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                });
        }

        /// <summary>
        /// Loads the owner's current record and builds a list: the WhatsApp phone if it has a
        /// number, then every cellphone. If that list is empty, the main phone is added. For
        /// example, a WhatsApp number plus two cellphones gives three entries and a choice dialog.
        /// A single entry is shown pre-filled in a text prompt.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario()
        {
            var pessoaDto = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(Itens?.Selecionado?.Dto?.Proprietario?.Id));
            var telefones = new List<TelefoneDto>();
            if (!String.IsNullOrEmpty(pessoaDto.TelefoneWhatsApp.Numero))
            {
                telefones.Add(pessoaDto.TelefoneWhatsApp);
            }
            telefones.AddRange(pessoaDto.Celulares);

            if (!telefones.Any())
            {
                telefones.Add(pessoaDto.TelefonePrincipal);
            }

            if (telefones.Count > 1)
            {
                // Entries are displayed through their ToText member; cancelling the choice returns
                // null through ?.Numero.
                return DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", telefones, "ToText", true)?.Numero;
            }

            string numeroWhatsApp = String.Empty;
            if (telefones.Count == 1)
            {
                numeroWhatsApp = telefones.FirstOrDefault().Numero;
            }

            // Only OK returns the edited text; any other result returns null.
            return DialogoFactory.MostrarDialogoEntradaString(ref numeroWhatsApp, "WhatsApp", "Informe o celular com DDD e número.", null, false, false, true, numeroWhatsApp) == MessageBoxResult.OK ? numeroWhatsApp : null;
        }

        public ICommand VisualizarRelatorioCommand { get; set; }
        public ICommand ImprimirFichaClinicaCommand { get; set; }
        public ICommand ImprimirFichaCadastralCommand { get; set; }
        public ICommand ImprimirAtestadoTransitoCommand { get; set; }
        public ICommand ImprimirAtestadoVacinacaoCommand { get; set; }
        public ICommand ImprimirTermoCirurgicoAnestesicoCommand { get; set; }
        public ICommand ImprimirTermoEutanasiaCommand { get; set; }
        public ICommand ImprimirTermoRetiradaSemAltaCommand { get; set; }
        public ICommand IniciarConversaWhatsAppCommand { get; set; }

        /// <summary>
        /// The module service returns the animal with its vaccines and consultations filled in.
        /// Every print command calls this so the documents include them.
        /// </summary>
        private AnimalDto PreencherDto(AnimalDto dto)
        {
            return _service.Canal(service => service.PreencherVacinasConsultas(dto));
        }

        /// <summary>
        /// Each print builds its report from the filled DTO of the selected item, processes it and
        /// opens a modal preview.
        /// </summary>
        private void ImprimirFichaCadastral()
        {
            new ImpressoFichaCadastral(PreencherDto(Itens.Selecionado.Dto)).Processar().ShowPreviewDialog();
        }


        private void ImprimirFichaClinica()
        {
            new ImpressoFichaClinicaAnimal(PreencherDto(Itens.Selecionado.Dto)).Processar().ShowPreviewDialog();
        }



        private void ImprimirTermoCirurgicoAnestesico()
        {
            new ImpressoTermoCirurgicoAnestesico(PreencherDto(Itens.Selecionado.Dto)).Processar().ShowPreviewDialog();
        }

        private void ImprimirTermoEutanasia()
        {
            new ImpressoTermoEutanasia(PreencherDto(Itens.Selecionado.Dto)).Processar().ShowPreviewDialog();
        }

        /// <summary>
        /// The release-without-discharge term follows the same fill, process and preview flow as
        /// the other documents.
        /// </summary>
        private void ImprimirTermoRetiradaSemAlta()
        {
            new ImpressoTermoRetiradaSemAlta(PreencherDto(Itens.Selecionado.Dto)).Processar().ShowPreviewDialog();
        }
    }
}
