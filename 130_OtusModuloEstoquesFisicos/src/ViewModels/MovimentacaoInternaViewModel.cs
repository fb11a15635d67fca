/*
 * Drives the internal stock movement form: the user picks an origin and a destination physical
 * stock, runs ExecutarCommand to load the origin's items through the service into a
 * ListaItensViewModel, and may attach a collaborator and a note. ProjectedAsViewModel fills the
 * selection lists from the DTO, and AtualizarDto writes the choices and the filtered items back.
 * Validity and pendencies come from the loaded item list, so nothing is valid until Executar has
 * run.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Industrias.EstoquesFisico;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Commands;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.EstoquesFisicos.ViewModels
{
    public class MovimentacaoInternaViewModel : ViewModelDtoBase<EstoqueFisicoMovimentacaoInternaDto>, IViewModelPrincipal, IViewModelTitulo
    {
        private readonly IWService _service;
        /// <summary>
        /// This constructor leaves _service and both commands null.
        /// </summary>
        public MovimentacaoInternaViewModel() { }
        public MovimentacaoInternaViewModel(EstoqueFisicoMovimentacaoInternaDto dto, IWService service) : base(dto)
        {
            _service = service;

            // The execute command is enabled only while PodeExecutar holds.
            ExecutarCommand = new AsyncCommand(Executar, PodeExecutar);
            DesvincularColaboradorCommand = new DelegateCommand(DesvincularColaborador, PodeDesvincularColaborador);
        }
        private bool PodeExecutar()
        {
            if (Origens.IsNotNull() && Destinos.IsNotNull())
            {
                // With no selected origin the null-conditional gives null, which is not false, so
                // the method returns false; with origin id 3 and destination id 3 it also returns
                // false, and with 3 and 5 it returns true.
                return Origens?.ItemSelecionado?.Id.Equals(Destinos.ItemSelecionado.Id) == false;
            }
            return false;
        }
        private async Task Executar()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Processando...");
                // Loads the items of the selected origin stock through the service channel,
                // awaited before the list is rebuilt.
                var itens = await _service.Canal<IEstoqueFisicoModuleService, Task<IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto>>>(
                    x => x.ObterItensMovimentacaoInternaDtoAsync(Origens.ItemSelecionado.Id));
                if (Itens.IsNotNull())
                {
                    // The old list is detached and disposed before it is replaced, so its events
                    // no longer refresh Valido.
                    Itens.PropertyChanged -= ItensOnPropertyChanged;
                    Itens.Dispose();
                }
                Itens = new ListaItensViewModel(itens);
                // Subscribing here keeps Valido current whenever the new item list changes.
                Itens.PropertyChanged += ItensOnPropertyChanged;

            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                // Runs in finally, so the loader is hidden after a failure as well.
                LoaderProcessoService.EsconderLoader();
            }
        }

        private void ItensOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Valido is derived from Itens, so each change in the list is forwarded as a change of
            // Valido.
            RaisePropertyChanged(() => Valido);
        }

        public Lista<EstoqueFisicoDto> Origens { get; set; }
        public Lista<EstoqueFisicoDto> Destinos { get; set; }

        public ListaItensViewModel Itens
        {
            get => GetProperty(() => Itens);
            set => SetProperty(() => Itens, value);
        }

        public SelecaoCommandParameter<PessoaDto> ColaboradorCommandParameter
        {
            // A new parameter object is built on each read; a pick from the list view is checked
            // by ValidacaoColaborador and then passed to SelecionouColaborador.
            get { return new SelecaoValidacaoCommandParameter<PessoaDto>("PessoaListaView", SelecionouColaborador, ValidacaoColaborador); }
        }
        private ValidateParameterPessoa<PessoaDto> ValidacaoColaborador
        {
            get
            {
                // A person is accepted only when Fisica.ColaboradorIndustria passes
                // IsExactlyObject; otherwise the given message is shown.
                return new ValidateParameterPessoa<PessoaDto>(x => x.Fisica.ColaboradorIndustria.IsExactlyObject(),
                    "Selecione uma pessoa do tipo 'Colaborador'!", TipoPessoaCadastro.Colaborador);
            }
        }
        private void SelecionouColaborador(PessoaDto pessoa)
        {
            Colaborador = pessoa;
            // After a 200 ms delay the flag is toggled rather than set to true, so its value
            // changes on every selection and the focus binding fires each time.
            DormirAsync(200, x => FocoNaObservacao = !FocoNaObservacao);
        }
        public ICommand PesquisarColaboradorCommand => new DelegateCommand<System.Windows.Input.ICommand>(PesquisarColaborador);
        private async void PesquisarColaborador(ICommand navegarCommand)
        {
            // Searches by the typed name, restricted to collaborators, and uses navegarCommand to
            // open the selection list.
            await PesquisaPessoa.ExecutarAsync(NomeColaborador, TipoPessoaCadastro.Colaborador,
                SelecionouColaborador,
                parametro => navegarCommand.Execute(parametro), true, ValidacaoColaborador);
        }

        public PessoaDto Colaborador
        {
            get => GetProperty(() => Colaborador);
            // Setting the collaborator rewrites NomeColaborador; for a PessoaDtoNull the name
            // becomes empty, and the guard in RemoverColaboradorQuandoNomeApagado stops the change
            // from looping back.
            set => SetProperty(() => Colaborador, value, () => NomeColaborador = ObterNomeColaborador());
        }
        public string NomeColaborador
        {
            get => GetProperty(() => NomeColaborador);
            set => SetProperty(() => NomeColaborador, value, RemoverColaboradorQuandoNomeApagado);
        }
        private string ObterNomeColaborador()
        {
            // A null reference or the PessoaDtoNull null-object both give an empty name.
            if (!Colaborador.IsNull() && !Colaborador.Is<PessoaDtoNull>())
            {
                return Colaborador.Nome;
            }
            return string.Empty;
        }
        private void RemoverColaboradorQuandoNomeApagado()
        {
            // Clearing the name text resets a real collaborator to the null-object, which disables
            // the unlink command.
            if (NomeColaborador.IsNullOrEmpty() && Colaborador.IsNotNull() && Colaborador.IsNot<PessoaDtoNull>())
            {
                Colaborador = new PessoaDtoNull();
            }
        }

        public string Observacao
        {
            get => GetProperty(() => Observacao);
            set => SetProperty(() => Observacao, value);
        }
        public bool FocoNaOrigem
        {
            get { return GetProperty(() => FocoNaOrigem); }
            set { SetProperty(() => FocoNaOrigem, value); }
        }
        public bool FocoNaObservacao
        {
            get { return GetProperty(() => FocoNaObservacao); }
            set { SetProperty(() => FocoNaObservacao, value); }
        }
        private bool PodeDesvincularColaborador()
        {
            return Colaborador.IsExactlyObject();
        }
        private void DesvincularColaborador()
        {
            Colaborador = new PessoaDtoNull();
        }

        public IFormulario CriarFormulario()
        {
            return new MovimentacaoInternaFormulario(Dto, _service);
        }
        /// <summary>
        /// Origins always list every physical stock and start on the first one.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Origens = new Lista<EstoqueFisicoDto>();
            Origens.Adicionar(Dto.EstoquesFisicos);
            Origens.PosicionarNoPrimeiro();

            Destinos = new Lista<EstoqueFisicoDto>();
            // A preset destination becomes the only destination choice; otherwise every stock is
            // offered.
            if (Dto.Destino.IsNot<EstoqueFisicoDtoNull>())
            {
                Destinos.Adicionar(Dto.Destino);
            }
            else
            {
                Destinos.Adicionar(Dto.EstoquesFisicos);
            }
            Destinos.PosicionarNoPrimeiro();
            // With stocks A, B and C, origin starts on A and destination moves from A to B, so the
            // two differ and PodeExecutar is true from the start.
            Destinos.PosicionarNoProximo();

            Colaborador = Dto.Colaborador;
            Observacao = Dto.Observacao;
            // Toggled after 200 ms so the origin field receives focus once the view is shown.
            DormirAsync(200, x => FocoNaOrigem = !FocoNaOrigem);
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            var model = dto as EstoqueFisicoMovimentacaoInternaDto;
            // A DTO of another type is left untouched.
            if (model.IsNull())
            {
                return;
            }
            model.Origem = Origens.ItemSelecionado;
            model.Destino = Destinos.ItemSelecionado;
            model.Itens = ObterItens();
            model.Colaborador = Colaborador;
            model.Observacao = Observacao;
            base.AtualizarDto(ref model);
        }

        private IEnumerable<EstoqueFisicoMovimentacaoInternaItemDto> ObterItens()
        {
            if (Itens.IsNull())
            {
                return Enumerable.Empty<EstoqueFisicoMovimentacaoInternaItemDto>();
            }
            // Only items with a real destination quantity are kept, and each one is stamped with
            // the selected destination id; the item objects are changed in place.
            return Itens
                .Itens
                .Where(item => item.EstoqueDestino.IsNot<EstoqueFisicoQuantidadeDtoNull>())
                .Select(item =>
                        {
                            item.EstoqueDestino.EstoqueFisicoReferencia = Destinos.ItemSelecionado.Id;
                            return item;
                        })
                .ToListEmptyWhenNull();
        }

        public ICommand ExecutarCommand { get; set; }
        public ICommand DesvincularColaboradorCommand { get; set; }
        public string ToTituloLista()
        {
            return string.Empty;
        }
        public string ToTituloFicha()
        {
            return "Movimentação interna";
        }
        public override bool Valido
        {
            // False until Executar has loaded items, then it follows the list's own validity.
            get { return Itens.IsNotNull() && Itens.Valido; }
        }
        public override string[] Pendencies
        {
            get
            {
                if (Valido == false)
                {
                    // When items exist their own pendencies are reported; otherwise the single
                    // missing-items message is returned.
                    if (Itens.IsNotNull())
                    {
                        return Itens.Pendencies;
                    }
                    return new[] { "Não existem itens na lista." };
                }
                // A valid model reports an empty pendency array.
                return new string[0];
            }
        }
        public override void Dispose()
        {
            Origens.Dispose();
            Destinos.Dispose();
            // Itens exists only after Executar, hence the null-conditional here; Origens and
            // Destinos are created in ProjectedAsViewModel.
            Itens?.Dispose();
            base.Dispose();
        }
    }
}
