/*
 * Lists inutilizacao records in active and inactive sets and opens the add and update views by
 * their type names. It adds an Inutilizar command that sends the selected record to the client
 * service and refreshes the list with the returned record. Records already marked Efetivado can be
 * neither edited nor sent.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Inutilizacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Modulo.Inutilizacoes.Views;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using System.Windows;
using Otus.Infraestrutura;

namespace Otus.Modulo.Inutilizacoes.ViewModels
{
    public class InutilizacaoListaViewModel : ListaEntityService<InutilizacaoDto, InutilizacaoViewModel, IInutilizacaoModuleService, Inutilizacao>
    {
        private readonly IInutilizacaoClientService _inutilizacaoClientService;

        public InutilizacaoListaViewModel(Otus.Infraestrutura.Interfaces.ISessao sessao, IEntityAtivos<InutilizacaoDto, IInutilizacaoModuleService> ativos, IEntityInativos<InutilizacaoDto, IInutilizacaoModuleService> inativos, IWService service, IInutilizacaoClientService inutilizacaoClientService) : base(sessao, typeof(InutilizacaoFichaAdicionarView).Name, typeof(InutilizacaoFichaAtualizarView).Name, service, ativos, inativos)
        {
            _inutilizacaoClientService = inutilizacaoClientService;

            // PodeInutilizar acts as the command's CanExecute, so the command stays disabled until
            // it returns true.
            InutilizarCommand = new AsyncCommand(Inutilizar, PodeInutilizar);
        }

        private async Task Inutilizar()
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // The continuation runs whether the call succeeds or fails, so the loader is always
            // hidden and errors are handled here rather than surfacing from the await.
            await _inutilizacaoClientService.InutilizarAsync(Itens.ObterDtoItemSelecionado()).ContinueWith((task)=>
            {
                LoaderProcessoService.EsconderLoader();
                // List state is changed on the main thread; a faulted call shows the exception and
                // leaves the list as it was, while a successful one switches the list to add state
                // and refreshes it with the returned DTO.
                ThreadPrincipal.Executar(() =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }
                    var dtoRetorno = task.Result;
                    Itens.Estado.AlterarAdicao();
                    Itens.Atualizar(dtoRetorno);
                });
            });
        }

        private bool PodeInutilizar()
        {
            if (Itens == null) return false;
            return Itens.SelecionadoValido && !Itens.Selecionado.Dto.Efetivado && Itens.Selecionado.Dto.Ativo;
        }

        public override bool PodeEditar()
        {
            // The base check runs first, so Selecionado is read only when the base already allows
            // editing.
            return base.PodeEditar() && !Itens.Selecionado.Dto.Efetivado;
        }

        protected override void Adicionar()
        {
            // When the logged-in company has a CPF, a confirmation dialog is shown and the add
            // flow stops before the base class runs.
            if (Infraestrutura.Models.DadosSistema.EmpresaLogada.IsCpf)
            {
                DialogoFactory.MostrarDialogoConfirma("Função não suportada para emitente do tipo Pessoa Física(CPF), conforme nota técnica 2018/001", false, HorizontalAlignment.Center);
                return;
            }
            base.Adicionar();
        }

        public ICommand InutilizarCommand { get; set; }
    }
}
