/*
 * Drives the right-hand panel for one internação, holding the current InternacaoDto and exposing
 * one keyboard-named command per action. Most actions follow the same path: reload a fresh DTO
 * through IInternacaoModuleService.AtualizarDtoAsync, fill the matching sibling panel taken from
 * the right-side Seletor, then select that panel so it replaces this one. The can-execute methods
 * gate actions by whether an internação is loaded, whether it is still in progress (no óbito and
 * no alta), its situação, and the user's permissions. Actions that save (Internar,
 * CancelarPrescricaoMedica, ExcluirRelatoMedico) then hand the internação to
 * PainelEsquerdoInternacao so the left side shows the new state. Preencher and UnLoad set and
 * clear Internacao, which drives the visibility properties.
 */
namespace Otus.Modulo.Internacoes.ViewModels.Paineis
{
	using DevExpress.Mvvm;
	using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
	using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
	using MelriRa.Infrastructure.Crosscutting.Enum;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Mvvm;
	using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
	using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
	using Infraestrutura.Models;
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Input;
	using MelriRa.Infrastructure.Crosscutting.Function;
	using MelriRa.Infrastructure.Crosscutting.Module;
	using MelriRa.Infrastructure.Crosscutting.Right;
	using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
	using MelriRa.Application.Main.Dto.Movimentacoes;
	using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;

    public class PainelDireitoInternacao : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Right-side selector: each action gets a sibling panel from it, fills it, and then
        /// selects it so it is shown in place of this panel.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Left-side selector, used here only to reach PainelEsquerdoInternacao and pass it the
        /// internação after a save.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        /// <summary>
        /// Navigation callback supplied by the host; GerarDavOs and VisualizarDavOs pass it a
        /// SelecaoCommandParameter describing the target view.
        /// </summary>
        private readonly Action<object> _navegar;

        #region [ Construtor ]

        /// <summary>
        /// Commands whose handlers await the service are AsyncCommand; Internar,
        /// VisualizarPrescricaoMedica and VisualizarDavOs are synchronous and use DelegateCommand.
        /// </summary>
        public PainelDireitoInternacao(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, Action<object> navegar)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _navegar = navegar;

            CtrlBCommand = new AsyncCommand(DefinirBox, PodeDefinirBox);
            CtrlOCommand = new AsyncCommand(RegistrarObito, PodeRegistrarObito);
            AltICommand = new DelegateCommand(Internar, PodeInternar);
            CtrlF6Command = new AsyncCommand(Editar, PodeEditar);
            CtrlF5Command = new AsyncCommand(AdicionarItens, PodeAdicionarItens);
            CtrlACommand = new AsyncCommand(RegistrarAlta, PodeRegistrarAlta);
            CtrlPCommand = new AsyncCommand(Imprimir, PodeImprimir);
            CtrlECommand = new AsyncCommand(AdicionarPesagem, PodeAdicionarPesagem);
            F2Command = new AsyncCommand(AdicionarOcorrencia, PodeAdicionarOcorrencia);
            F3Command = new AsyncCommand(AdicionarRelatoMedico, PodeAdicionarRelatoMedico);
            F6Command = new AsyncCommand(AdicionarPrescricaoMedica, PodeAdicionarPrescricaoMedica);
            AltHCommand = new AsyncCommand(AbrirHistorico, PodeAbrirHistorico);
            // No can-execute is given, so this command is enabled whenever it is bound; the
            // handler itself ignores parameters that are not a PrescricaoMedicaDto.
            VisualizarPrescricaoMedicaCommand = new DelegateCommand<object>(VisualizarPrescricaoMedica);
            CancelarPrescricaoMedicaCommand = new AsyncCommand<object>(CancelarPrescricaoMedica,PodeCancelarPrescricaoMedica);
            F9Command = new AsyncCommand(GerarDavOs, PodeGerarDavOs);
            ExcluirRelatoMedicoCommand = new AsyncCommand<object>(ExcluirRelatoMedico,PodeExcluirRelatoMedico);
            VisualizarDavOsGeradoCommand = new DelegateCommand(VisualizarDavOs);
        }

        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Reloads the internação from the service before filling the box panel, so that panel
        /// works on the server copy rather than on the Internacao held here, which may be older.
        /// </summary>
        private async Task DefinirBox()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            // Preencher comes before Selecionar so the panel already holds the data when it
            // becomes visible.
            _seletorDireito.Get<PainelDireitoBox>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoBox>();
        }

        private bool PodeDefinirBox()
        {
            return PodeInternacaoEmAndamento && DadosSistema.VerificarPermissao<Internacao, Atualizar>();
        }

        private async Task RegistrarObito()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            _seletorDireito.Get<PainelDireitoObito>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoObito>();
        }

        private bool PodeRegistrarObito()
        {
            // Óbito is offered only for an admitted internação still in progress; unlike
            // DefinirBox, no permission is checked here.
            return PodeInternacaoEmAndamento && Internacao.SituacaoInternacao == SituacaoInternacao.Admitido;
        }


        /// <summary>
        /// After a Yes answer, marks the internação Admitido locally, sends it to AtualizarAsync,
        /// and gives the left panel the locally changed object rather than a DTO returned by the
        /// service.
        /// </summary>
        private void Internar()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Deseja admitir o pet na internação?") != MessageBoxResult.Yes)
                return;

            Internacao.SituacaoInternacao = SituacaoInternacao.Admitido;
            DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarAsync(Internacao));
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
        }

        private bool PodeInternar()
        {
            // Only an internação in EmEspera can be admitted, so once Internar sets Admitido this
            // command turns off and RegistrarAlta and RegistrarObito can apply.
            return PodeInternacaoEmAndamento && Internacao.SituacaoInternacao == SituacaoInternacao.EmEspera && DadosSistema.VerificarPermissao<Internacao, Atualizar>();
        }

        /// <summary>
        /// When the VerificarAnimalEdicao setting is on and the reloaded DTO reports Edicao, the
        /// user is warned that an edit started at DataUltimaEdicao is still open; answering
        /// anything but Yes returns without opening the ficha.
        /// </summary>
        private async Task Editar()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            if ((DadosSistema.ConfiguracaoDto.Geral.VerificarAnimalEdicao.Valor && internacaoDto.Edicao))
            {
                 var resultadoDialogo = DialogoFactory.MostrarDialogoSimNao($"Uma edição teve inicio em {internacaoDto.DataUltimaEdicao:dd/MM/yyyy HH:mm} \n" +
                "e não foi finalizada/concluída por outro usuário. Verifique antes de continuar!\nDeseja continuar? ");

                if (resultadoDialogo != MessageBoxResult.Yes)
                    return;

                // Reaching this point means the user answered Yes, so the log records which user
                // chose to continue over the open edit.
                if (resultadoDialogo == MessageBoxResult.Yes)
                new GerarLog().GravarLog($"Usuário: {DadosSistema.NomeUsuario} aceitou edição de internação que já estava em andamento");
            }

            // Unlike the other panels, the ficha's Preencher returns a Task and is awaited, so the
            // ficha is filled before it is selected.
            await _seletorDireito.Get<PainelDireitoFichaInternacao>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoFichaInternacao>();
        }

        private bool PodeEditar()
        {
            return PodeInternacaoEmAndamento && DadosSistema.VerificarPermissao<Internacao, Atualizar>();
        }

        private async Task AdicionarItens()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));
            _seletorDireito.Get<PainelDireitoProdutosServicosInternacao>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoProdutosServicosInternacao>();
        }

        private bool PodeAdicionarItens()
        {
            // Items can be added whenever a real internação is loaded and the user has Atualizar
            // permission, even after alta or óbito, because PodeInternacaoEmAndamento is not
            // required.
            return Internacao != null && Internacao.IsNot<InternacaoDtoNull>() && DadosSistema.VerificarPermissao<Internacao, Atualizar>();
        }

        private async Task RegistrarAlta()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            _seletorDireito.Get<PainelDireitoAlta>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoAlta>();
        }

        private bool PodeRegistrarAlta()
        {
            // Alta needs the internação both in progress and in Admitido, so an internação in
            // EmEspera cannot be discharged.
            return PodeInternacaoEmAndamento && Internacao.SituacaoInternacao == SituacaoInternacao.Admitido;
        }

        private async Task Imprimir()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            _seletorDireito.Get<PainelDireitoImprimir>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoImprimir>();
        }

        private bool PodeImprimir()
        {
            // Printing only needs a loaded internação that is not InternacaoDtoNull; no permission
            // is checked.
            return Internacao != null && Internacao.IsNot<InternacaoDtoNull>();
        }

        private async Task AdicionarPesagem()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            _seletorDireito.Get<PainelDireitoPesagem>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoPesagem>();
        }

        private bool PodeAdicionarPesagem()
        {
            return PodeInternacaoEmAndamento && DadosSistema.VerificarPermissao<Internacao, Atualizar>();
        }

        /// <summary>
        /// True when an internação is loaded and is not InternacaoDtoNull, and both Obito and Alta
        /// are still their null-object types. Example: once an alta is saved, Alta is no longer
        /// AltaDtoNull, so this is false and every command that depends on it disables.
        /// </summary>
        private bool PodeInternacaoEmAndamento
        {
            get
            {
                return Internacao != null &&
                   Internacao.IsNot<InternacaoDtoNull>() &&
                   Internacao.Obito.Is<ObitoDtoNull>() &&
                   Internacao.Alta.Is<AltaDtoNull>();
            }
        }

        private async Task AdicionarOcorrencia()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            _seletorDireito.Get<PainelDireitoOcorrencia>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoOcorrencia>();
        }

        private bool PodeAdicionarOcorrencia()
        {
            return PodeInternacaoEmAndamento && DadosSistema.VerificarPermissao<Internacao, Atualizar>();
        }

        private async Task AdicionarRelatoMedico()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            _seletorDireito.Get<PainelDireitoRelatoMedico>().Preencher(internacaoDto);
            _seletorDireito.Selecionar<PainelDireitoRelatoMedico>();
        }

        private bool PodeAdicionarRelatoMedico()
        {
            // Relato médico uses its own permission, PermitirAdicionarPrescricaoERelatoMedico,
            // instead of the Atualizar permission used by most other actions.
            return PodeInternacaoEmAndamento &&
                DadosSistema.VerificarPermissao<Internacao, PermitirAdicionarPrescricaoERelatoMedico>();
        }
        
        /// <summary>
        /// Sets up the prescrição panel for a new entry: a fresh internação, an empty
        /// PrescricaoMedicaDtoNull and the visualizar flag false, all set before the panel is
        /// selected.
        /// </summary>
        private async Task AdicionarPrescricaoMedica()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().PreencherInternacao(internacaoDto);
            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().PreencherPrescricaoMedica(new PrescricaoMedicaDtoNull());
            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().SetarVisualizar(false);
            _seletorDireito.Selecionar<PainelDireitoPrescricaoMedica>();
        }

        private bool PodeAdicionarPrescricaoMedica()
        {
            return PodeInternacaoEmAndamento &&
                DadosSistema.VerificarPermissao<Internacao, PermitirAdicionarPrescricaoERelatoMedico>();
        }

        private async Task AbrirHistorico()
        {
            var internacaoDto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));

            _seletorDireito.Get<PainelDireitoHistorico>().Preencher(internacaoDto);
            // Also clears the visualizar flag on the prescrição panel, which this method fills
            // with nothing and does not select.
            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().SetarVisualizar(false);
            _seletorDireito.Selecionar<PainelDireitoHistorico>();
        }
        private bool PodeAbrirHistorico()
        {
            return Internacao != null && Internacao.IsNot<InternacaoDtoNull>();
        }

        /// <summary>
        /// Opens an existing prescrição with the visualizar flag true, using the in-memory
        /// Internacao without reloading it from the service.
        /// </summary>
        private void VisualizarPrescricaoMedica(object item)
        {
            var prescricaoMedica = item as PrescricaoMedicaDto;
            if(prescricaoMedica == null)
                return;

            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().PreencherInternacao(Internacao);
            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().PreencherPrescricaoMedica(prescricaoMedica);
            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().SetarVisualizar(true);
            _seletorDireito.Selecionar<PainelDireitoPrescricaoMedica>();
        }

        /// <summary>
        /// A null argument or one that is not a PrescricaoMedicaDto gives null from ?., and null ==
        /// false is false, so the command is disabled; it is enabled only for a prescrição not yet
        /// cancelled.
        /// </summary>
        private bool PodeCancelarPrescricaoMedica(object arg)
        {
            return DadosSistema.VerificarPermissao<Internacao, Visualizar>() &&
                Internacao != null &&
                Internacao.IsNot<InternacaoDtoNull>() &&
                (arg as PrescricaoMedicaDto)?.Cancelada == false;
        }

        /// <summary>
        /// Finds the matching prescrição in Internacao by Controle, keeps only its executions with
        /// Realizado, marks it Cancelada, saves the whole internação and hands the saved DTO to the
        /// left panel. Example: with 5 executions of which 2 are realizadas, 2 remain. The user may
        /// then reopen the prescrição panel to record a copy.
        /// </summary>
        private async Task CancelarPrescricaoMedica(object item)
        {
            var prescricaoMedica = item as PrescricaoMedicaDto;
            if (prescricaoMedica == null)
                return;

            if (DialogoFactory.MostrarDialogoSimNao("Cancelar a prescrição médica e eliminar todas as execuções atrasadas e pendentes?") != MessageBoxResult.Yes)
                return;

            // Where is lazy and reads the current Execucoes list; the new List on the next line
            // enumerates it before the property is replaced, so the filter runs against the old
            // executions.
            var execucoesRealizadas = Internacao.PrescricoesMedicas
                .FirstOrDefault(x => x.Controle.Equals(prescricaoMedica.Controle)).Execucoes.Where(x => x.Realizado);

            Internacao.PrescricoesMedicas.FirstOrDefault(x => x.Controle.Equals(prescricaoMedica.Controle)).Execucoes = new List<ExecucaoDto>(execucoesRealizadas);
            Internacao.PrescricoesMedicas.FirstOrDefault(x => x.Controle.Equals(prescricaoMedica.Controle)).Cancelada = true;

            var dto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarAsync(Internacao));
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(dto);
            if (DialogoFactory.MostrarDialogoSimNao("Deseja criar outro registro de prescrição médica com as mesmas informações?") != MessageBoxResult.Yes)
                return;

            // Refills the prescrição panel with the in-memory Internacao and the item that was
            // cancelled so a new record can be made from the same data; the visualizar flag is not
            // changed here.
            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().PreencherInternacao(Internacao);
            _seletorDireito.Get<PainelDireitoPrescricaoMedica>().PreencherPrescricaoMedica(prescricaoMedica);
            _seletorDireito.Selecionar<PainelDireitoPrescricaoMedica>();
        }


        /// <summary>
        /// If DavOsGerado is already above zero, the user must confirm before another is generated;
        /// the number is shown padded to nine digits, e.g. 42 becomes 000000042. Any exception
        /// along the way is shown through HelperException instead of leaving the method.
        /// </summary>
        private async Task GerarDavOs()
        {
            try
            {
                if (Internacao.DavOsGerado > 0 && DialogoFactory.MostrarDialogoSimNao($"Essa internação já gerou o DAV-OS: {Internacao.DavOsGerado:000000000}. Prosseguir?") != MessageBoxResult.Yes)
                    return;
                // The movimentação service builds the DAV-OS from this internação using the
                // DepartamentoVendaReferencia of the current sale department.
                var davOs = await DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service =>
                    service.GerarDavOsDaInternacao(Internacao, DadosSistema.ObterDepartamentoVenda().DepartamentoVendaReferencia));
                // Reloads before writing DavOsGerado so the save starts from the server copy;
                // assigning the saved result to Internacao raises GerouDavOsVisivel.
                Internacao = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));
                Internacao.DavOsGerado = davOs.Numero;
                Internacao = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarAsync(Internacao));
                // When the setting requires an open turno and none is open, the DAV-OS is still
                // generated and saved, but navigation to the list is skipped.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor &&
                    !DadosSistema.TurnoAberto)
                    return;

                // Opens MovimentacaoSaidaListaView with Identificador set to the new DAV-OS Id;
                // the selection callback does nothing.
                var selecao =
                    new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao => { }, true);
                selecao.AdicionarParametro("Identificador", davOs.Id);
                _navegar(selecao);
            }

            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }
        /// <summary>
        /// Requires ManterDavOs permission on MovimentacaoSaida, one of the two administrator
        /// functions, and an internação that has ended, meaning Obito is an ObitoDto or Alta is an
        /// AltaDto by IsExactlyObject.
        /// </summary>
        private bool PodeGerarDavOs()
        {
            return DadosSistema.VerificarPermissao<MovimentacaoSaida, ManterDavOs>() &&
                   DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria)) &&
                   Internacao != null &&
                   Internacao.IsNot<InternacaoDtoNull>() &&
                   (Internacao.Obito.IsExactlyObject<ObitoDto>() || Internacao.Alta.IsExactlyObject<AltaDto>());
        }

        /// <summary>
        /// Reloads the internação, removes relatos médicos whose DataHora equals the selected one,
        /// saves, and passes the saved result to both Internacao and the left panel. Every relato
        /// sharing that exact DataHora is removed, not only the clicked item.
        /// </summary>
        private async Task ExcluirRelatoMedico(object item)
        {
            var relatoMedico = item as RelatoMedicoDto;
            if (relatoMedico == null)
                return;

            var dto = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(Internacao));
            // ToListEmptyWhenNull turns the filtered sequence back into a list for the DTO.
            dto.RelatosMedicos = dto.RelatosMedicos.Where(x => x.DataHora != relatoMedico.DataHora)
                .ToListEmptyWhenNull();

            Internacao = await DadosSistema.GetService().Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarAsync(dto));
            _seletorEsquerdo.Get<PainelEsquerdoInternacao>().AtualizarInternacao(Internacao);
        }

        private bool PodeExcluirRelatoMedico(object arg)
        {
            return PodeInternacaoEmAndamento &&
                DadosSistema.VerificarPermissao<Internacao, PermitirAdicionarPrescricaoERelatoMedico>();
        }

        /// <summary>
        /// Opens the movimentação list with PesquisarDavOs holding an empty MovimentacaoDto and
        /// CampoDestaque set to the stored number as text. There is no can-execute, so it runs even
        /// when DavOsGerado is 0.
        /// </summary>
        private void VisualizarDavOs()
        {
            var selecao =
                new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao => { }, true);
            selecao.AdicionarParametro("PesquisarDavOs", new MovimentacaoDto());
            selecao.AdicionarParametro("CampoDestaque" ,Internacao.DavOsGerado.ToString());
            _navegar(selecao);
        }
        #endregion

        #region [ Commands ]

        /// <summary>
        /// Command names follow their keyboard shortcuts; each property is assigned once, in the
        /// constructor.
        /// </summary>
        public ICommand CtrlF5Command { get; set; }

        public ICommand CtrlF6Command { get; set; }

        public ICommand AltICommand { get; set; }

        public ICommand CtrlACommand { get; set; }

        public ICommand CtrlOCommand { get; set; }

        public ICommand CtrlBCommand { get; set; }

        public ICommand CtrlPCommand { get; set; }

        public ICommand CtrlECommand { get; set; }

        public ICommand F2Command { get; set; }

        public ICommand F3Command { get; set; }

        public ICommand F6Command { get; set; }

        public ICommand AltHCommand { get; set; }

        public ICommand F9Command { get; set; }

        public ICommand VisualizarPrescricaoMedicaCommand { get; set; }
        public ICommand VisualizarDavOsGeradoCommand { get; set; }

        public ICommand CancelarPrescricaoMedicaCommand { get; set; }

        public ICommand ExcluirRelatoMedicoCommand { get; set; }

        #endregion

        #region [ Propriedades ]

        /// <summary>
        /// Stored through GetProperty/SetProperty; the callback given to SetProperty raises change
        /// notifications for the four derived properties so their bindings re-read them when
        /// Internacao changes.
        /// </summary>
        public InternacaoDto Internacao
        {
            get { return GetProperty(() => Internacao); }
            set
            {
                SetProperty(() => Internacao, value,
                    () =>
                    {
                        RaisePropertyChanged(() => DadosVisiveis);
                        RaisePropertyChanged(() => AltaVisivel);
                        RaisePropertyChanged(() => ObitoVisivel);
                        RaisePropertyChanged(() => GerouDavOsVisivel);
                    });
            }
        }

        /// <summary>
        /// False both for null and for the InternacaoDtoNull object, so bound details hide until a
        /// real internação is loaded.
        /// </summary>
        public bool DadosVisiveis
        {
            get
            {
                return Internacao != null && Internacao.IsNot<InternacaoDtoNull>();
            }
        }

        /// <summary>
        /// A null Internacao or Alta makes the ?. chain null, and null == true is false, so the
        /// result is Collapsed.
        /// </summary>
        public Visibility AltaVisivel => Internacao?.Alta?.IsExactlyObject<AltaDto>() == true ? Visibility.Visible : Visibility.Collapsed;

        public Visibility ObitoVisivel => Internacao?.Obito?.IsExactlyObject<ObitoDto>() == true ? Visibility.Visible : Visibility.Collapsed;

        /// <summary>
        /// A null Internacao counts as 0, so it is Collapsed; a DavOsGerado of 15 is Visible.
        /// </summary>
        public Visibility GerouDavOsVisivel => (Internacao?.DavOsGerado ?? 0) <= 0 ? Visibility.Collapsed : Visibility.Visible;
        /// <summary>
        /// Plain auto-property with no change notification; it is set only through
        /// SetarFocoAdicionarInternacao.
        /// </summary>
        public bool FocoAdicionarInternacao { get; set; }

        public void SetarFocoAdicionarInternacao(bool valor)
        {
            FocoAdicionarInternacao = valor;
        }
        #endregion
        
        #region [ Interface ]


        /// <summary>
        /// Goes through the Internacao setter, so the visibility notifications fire for the new
        /// internação.
        /// </summary>
        public void Preencher(InternacaoDto internacaoDto)
        {
            Internacao = internacaoDto;
        }

        public void FecharMethod()
        {
            
        }

        public void Load()
        {
           
        }

        /// <summary>
        /// Clearing Internacao disables commands that need a loaded internação and collapses the
        /// alta, óbito and DAV-OS indicators.
        /// </summary>
        public void UnLoad()
        {
            Internacao = null;
        }

        /// <summary>
        /// Returns true, so this panel does not stop the user from going back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        #endregion

        
    }
}
