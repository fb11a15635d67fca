/*
 * Drives a commission search screen where a chosen collaborator, a date range and a status filter
 * feed a paged service query, and each returned DTO becomes a selectable ItemComissaoViewModel
 * row. Changing the collaborator clears the rows. Pesquisar resets paging and loads page one, and
 * scrolling to the bottom appends the next page. Each row receives AtualizarTotalSelecionado as a
 * callback so that Total, the sum of the selected rows, can be refreshed. That total becomes the
 * value of the payable installment built by ObterParcelaPagamentoDto, and marking selected rows as
 * paid reruns the search.
 */
#region

using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.Comissoes;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Controles;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Protocolo.Wcf.Wrapper;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Input;
#endregion

namespace Otus.Modulo.Comissoes.ViewModels
{
    public class ComissaoViewModel : ViewModelDtoBase<ComissaoDto>, IViewModelPrincipal
    {
        private readonly IWService _service;

        /// <summary>
        /// Leaves _service, Comissoes and every command null; only the other constructor sets them
        /// up.
        /// </summary>
        public ComissaoViewModel()
        {

        }

        /// <summary>
        /// Comissoes starts empty. PesquisarCommand runs asynchronously and is enabled through
        /// PodePesquisar.
        /// </summary>
        public ComissaoViewModel(ComissaoDto dto, IWService service)
            : base(dto)
        {
            _service = service;
            Comissoes = new Lista<ItemComissaoViewModel>();
            RemoverColaboradorCommand = new DelegateCommand(RemoverColaborador, PodeRemoverColaborador);
            SelecionarTodosCommand = new DelegateCommand(SelecionarTodos);
            PesquisarCommand = new AsyncCommand(Pesquisar, PodePesquisar);
            ScrollChangedCommand = new DelegateCommand<object>(ScrollChanged);
        }

        /// <summary>
        /// Copies the header Selecionado flag onto every loaded row, so the same toggle both
        /// selects and deselects all of them.
        /// </summary>
        private void SelecionarTodos()
        {
            foreach (var item in Comissoes.Itens)
            {
                item.Selecionado = Selecionado;
            }
        }

        #region Metodos Privados

        /// <summary>
        /// Runs from the Colaborador setter. It refreshes the name text and drops rows that
        /// belonged to the previous collaborator.
        /// </summary>
        private void AlterouColaborador()
        {
            NomeColaborador = ObterNomeColaborador();
            Limpar();
        }

        /// <summary>
        /// Cast is deferred, so a list element that is not a ComissaoDto throws inside the try
        /// while the rows are built, and the error is shown instead of being rethrown.
        /// </summary>
        private void Adicionar(PaginaEntityDto pagina)
        {
            var comissoes = pagina.Lista.Cast<ComissaoDto>();
            try
            {
                Comissoes.Adicionar(comissoes.Select(dto =>
                     new ItemComissaoViewModel(dto,AtualizarTotalSelecionado)));
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
        }

        private void Limpar()
        {
            Comissoes.Limpar();
            AtualizarTotalSelecionado();
            RecuperarFoco();
        }

        /// <summary>
        /// Requests page Pagina, of size RegistrosPorPagina, for the collaborator, the selected
        /// status and the dates. The continuation hides the loader and reports any fault, then
        /// appends the rows on the main thread. A full page signals that more may exist: with a
        /// page size of 1000, 1000 results show the notice but 999 do not.
        /// </summary>
        private async Task ObterComissoes()
        {
            LoaderProcessoService.MostrarLoader("Pesquisando comissões");
            await
                _service.Canal<IComissaoModuleService, Task<PaginaEntityDto>>(
                    async service =>
                    await service.ObterComissoesColaborador(Colaborador.Id, Situacoes.ItemSelecionado.Value, DataInicial,
                                                            DataFinal, Pagina, RegistrosPorPagina))
                        .ContinueWith(task =>
                            {
                                LoaderProcessoService.EsconderLoader();
                                if (task.IsFaulted)
                                {
                                    HelperException.ShowLastException(task.Exception);
                                    return;
                                }
                                ThreadPrincipal.Executar(() =>
                                    {
                                        Adicionar(task.Result);
                                        if (task.Result.Lista.Count() < RegistrosPorPagina)
                                            return;

                                        DialogoFactory.MostrarDialogoConfirma("Existem mais comissões no período selecionado!\r\nRole até o final da página para continuar a pesquisa.");  
                                    }
                                    );
                            });
        }

        /// <summary>
        /// DateTime.MinValue counts as an unset date. The collaborator must be a real person rather
        /// than the PessoaDtoNull placeholder.
        /// </summary>
        private bool PodePesquisar()
        {
            return Colaborador.IsNotNull() &&
                   Colaborador.IsNot<PessoaDtoNull>() && DataInicial > DateTime.MinValue && DataFinal > DateTime.MinValue;
        }

        /// <summary>
        /// Paging is reset before the list is cleared on the main thread, so the new results never
        /// mix with an earlier search.
        /// </summary>
        private async Task Pesquisar()
        {
            RegistrosPorPagina = 1000;
            Pagina = 1;
            ThreadPrincipal.Executar(Limpar);
            await ObterComissoes();
        }

        private bool PodeRemoverColaborador()
        {
            return Colaborador.IsNotNull() && Colaborador.IsNot<PessoaDtoNull>();
        }

        /// <summary>
        /// Assigns the null-object instead of null, and the setter's callback then clears the name
        /// and the results.
        /// </summary>
        private void RemoverColaborador()
        {
            Colaborador = new PessoaDtoNull();
        }
        #endregion

        #region Propriedades publicas

        /// <summary>
        /// Builds a fresh parameter on each read. A person picked from "PessoaListaView" becomes
        /// Colaborador only if it passes ValidacaoColaborador.
        /// </summary>
        public ISelecaoCommandParameter ColaboradorCommandParameter
        {
            get
            {
                return new SelecaoValidacaoCommandParameter<PessoaDto>(
                    "PessoaListaView", pessoa => 
                        Colaborador = pessoa, ValidacaoColaborador);
            }
        }

        /// <summary>
        /// Accepts a person whose Fisica data marks them as a seller or a technician; anyone else
        /// gets the message.
        /// </summary>
        private ValidateParameterPessoa<PessoaDto> ValidacaoColaborador
        {
            get
            {
                return new ValidateParameterPessoa<PessoaDto>(
                    x => x.Fisica.Vendedor.IsVendedor || x.Fisica.Tecnico.IsTecnico, "Selecione uma pessoa do tipo 'Técnico' ou 'Vendedor'!", TipoPessoaCadastro.Colaborador);
            }
        }

        public ICommand PesquisarColaboradorCommand
        {
            get
            {
                return new DelegateCommand<ICommand>(PesquisarColaborador);
            }
        }

        /// <summary>
        /// Searches by the typed name. navegarCommand is passed along so the helper can navigate
        /// with the parameter it builds, and an accepted person is assigned to Colaborador.
        /// </summary>
        private async void PesquisarColaborador(ICommand navegarCommand)
        {
            await PesquisaPessoa.ExecutarAsync(NomeColaborador, TipoPessoaCadastro.Colaborador, (pessoa) => Colaborador = pessoa,
                (parametro) => navegarCommand.Execute(parametro),
                true, ValidacaoColaborador);

        }

        #region Paginacao

        public short RegistrosPorPagina
        {
            get; set;
        }

        public short Pagina
        {
            get; set;
        }

        /// <summary>
        /// Acts only on a downward scroll that ends within one unit of the bottom. A further page
        /// is requested only when every page so far came back full: on page 2 with 1000 per page,
        /// 2000 rows load page 3, while 1500 rows mean the last page was short and nothing is
        /// requested.
        /// </summary>
        public async void ScrollChanged(object obj)
        {
            var eventArgs = obj as ScrollChangedEventArgs;
            if (eventArgs != null && eventArgs.VerticalChange > 0 &&
                Math.Abs(eventArgs.VerticalOffset + eventArgs.ViewportHeight - eventArgs.ExtentHeight) <= 1)
            {
                if (Comissoes.Numero < (RegistrosPorPagina * Pagina))
                    return;

                Pagina++;
                await ObterComissoes();
            }
        }
        #endregion

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// SetProperty invokes AlterouColaborador only when the value actually changes.
        /// </summary>
        public PessoaDto Colaborador
        {
            get { return GetProperty(() => Colaborador); }
            set { SetProperty(() => Colaborador, value, AlterouColaborador); }
        }

        public string NomeColaborador
        {
            get { return GetProperty(() => NomeColaborador); }
            // Clearing the text box drops the selected collaborator through
            // RemoverColaboradorQuandoNomeApagado.
            set { SetProperty(() => NomeColaborador, value, RemoverColaboradorQuandoNomeApagado); }
        }

        private string ObterNomeColaborador()
        {
            if (Colaborador.IsNotNull() && Colaborador.IsNot<PessoaDtoNull>())
                return Colaborador.Nome;

            return string.Empty;
        }

        /// <summary>
        /// The PessoaDtoNull check stops a second reassignment when AlterouColaborador empties the
        /// name after the collaborator was already removed.
        /// </summary>
        private void RemoverColaboradorQuandoNomeApagado()
        {
            if (NomeColaborador.IsNullOrEmpty() && Colaborador.IsNotNull() &&
                Colaborador.IsNot<PessoaDtoNull>())
                Colaborador = new PessoaDtoNull();
        }

        public Lista<ItemComissaoViewModel> Comissoes
        {
            get { return GetProperty(() => Comissoes); }
            set { SetProperty(() => Comissoes, value); }
        }

        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }

        public Lista<KeyValuePair<string,SituacaoComissao>> Situacoes
        {
            get { return GetProperty(() => Situacoes); }
            set { SetProperty(() => Situacoes, value); }
        }

        /// <summary>
        /// Fills the status list from the enum and preselects Gerado. It also sets the date range
        /// from the first day to the last day of the current month, and DaysInMonth accounts for
        /// month length and leap years. Assigning Colaborador here also clears the rows through
        /// AlterouColaborador.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Situacoes = new Lista<KeyValuePair<string, SituacaoComissao>>();
            Situacoes.Adicionar(HelperEnum.ObterParDeValores<SituacaoComissao>());
            Situacoes.Posicionar(x=>((int)x.Value == (int) SituacaoComissao.Gerado));
            Colaborador = Dto.Colaborador;
            DataInicial = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            DataFinal = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));
        }

        /// <summary>
        /// Blocks on .Result to get a template PagamentoDto from the payment service. It then fills
        /// in a single installment due five days from today, a document number formatted ddMMyy
        /// from today's date, the collaborator and the selected Total.
        /// </summary>
        public PagamentoDto ObterParcelaPagamentoDto()
        {
            var parcela = _service.Canal<IPagamentoModuleService, Task<PagamentoDto>>(x => x.ObterDtoAsync()).Result;
            parcela.Descricao = "Comissão - gerado pelo sistema. ";
            parcela.Ativo = true;
            parcela.DataEmissao = DateTime.Today;
            parcela.DataVencimento = DateTime.Today.AddDays(5);
            parcela.Documento = DateTime.Now.Date.ToString("ddMMyy");
            parcela.Ordem = 1;
            parcela.Pessoa = Colaborador;
            parcela.Valor = Total;
            return parcela;
        }

        /// <summary>
        /// The query is deferred, so it reflects the selection at the moment the caller enumerates
        /// it, not at the moment it is called.
        /// </summary>
        public IEnumerable<string> ObterComissoesReferencias()
        {
            return Comissoes.Itens.Where(c => c.Selecionado).Select(i => i.Id);
        }

        /// <summary>
        /// ContinueWith with an async lambda yields a nested task, so the outer await ends once the
        /// continuation starts the new search. After a successful update, Pesquisar reloads from
        /// page 1 and the rows show their new status.
        /// </summary>
        public async void SetarComissoesParaQuitado(IEnumerable<string> comissoesReferencias)
        {
            LoaderProcessoService.MostrarLoader("Quitando comissões");
            await
               _service.Canal<IComissaoModuleService, Task>(
                   service =>
                   service.SetarParaQuitado(comissoesReferencias))
                       .ContinueWith(async task =>
                       {
                           LoaderProcessoService.EsconderLoader();
                           if (task.IsFaulted)
                           {
                               HelperException.ShowLastException(task.Exception);
                               return;
                           }
                           await Pesquisar();

                       });
        }
        /// <summary>
        /// Total is computed on read, so bindings learn about changes only through this explicit
        /// notification.
        /// </summary>
        private void AtualizarTotalSelecionado()
        {
            RaisePropertyChanged(()=>Total);
        }

        /// <summary>
        /// True only when at least one row is selected and all selected rows are still Gerado. A
        /// single selected row in another status makes it false.
        /// </summary>
        public bool PodeGerarParcelaPagar
        {
            get
            {
                if (Comissoes.IsNotNull())
                {
                    if (Comissoes.Itens.Any(i => i.Selecionado))
                    {
                        return Comissoes.Itens.Where(i => i.Selecionado).All(x => x.Situacao == SituacaoComissao.Gerado);
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Sums Comissao over the selected rows and yields 0 when none are selected.
        /// </summary>
        public decimal Total
        {
            get { return Comissoes.Itens.Where(i => i.Selecionado).Sum(x => x.Comissao); }
        }
        #endregion

        public string ToTituloLista()
        {
            return "Comissões";
        }

        public string ToTituloFicha()
        {
            return "";
        }

        /// <summary>
        /// The form receives the same DTO and service instance as this view model.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new ComissaoFormulario(Dto ,_service);
        }

        public ICommand RemoverColaboradorCommand { get; set; }
        public ICommand SelecionarTodosCommand { get; set; }
        public ICommand PesquisarCommand { get; set; }
        public DelegateCommand<object> ScrollChangedCommand { get; set; }

        /// <summary>
        /// Printing requires at least one selected row.
        /// </summary>
        public bool PodeImprimir
        {
            get
            {
                if (Comissoes.IsNotNull())
                {
                    return Comissoes.Itens.Any(i => i.Selecionado);
                }
                return false;
            }
        }
    }
}
