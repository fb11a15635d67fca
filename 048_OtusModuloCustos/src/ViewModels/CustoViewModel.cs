/*
 * Backs the cost form. It mirrors a CustoDto's status, description and profit percentage, and
 * keeps a list of cost items, each pointing to an incidence picked from a second list.
 * ProjectedAsViewModel fills both lists from the DTO. The add and remove commands edit the item
 * list and recompute Soma, and AtualizarDto copies the edited values back. Focus flags are toggled
 * to move between input fields after each step.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCusto;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Custos.Views;

namespace Otus.Modulo.Custos.ViewModels
{
    public class CustoViewModel : ViewModelAtivoBase<CustoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public CustoViewModel()
        {
        }

        /// <summary>
        /// Only this constructor assigns the two item commands.
        /// </summary>
        public CustoViewModel(CustoDto dto)
            : base(dto)
        {
            AdicionarItemCustoCommand = new DelegateCommand(AdicionarItemCusto, PodeAdicionarItemCusto);
            RemoverItemCustoCommand = new DelegateCommand<object>(RemoverItemCusto, PodeRemoverItemCusto);
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public decimal PercentualLucro
        {
            get { return GetProperty(()=> PercentualLucro); }
            set { SetProperty(()=> PercentualLucro, value); }
        }

        /// <summary>
        /// Percentage typed for the next item; AdicionarItemCusto copies it into the new item, then
        /// resets it to zero.
        /// </summary>
        public decimal PercentualItemCusto
        {
            get { return GetProperty(()=> PercentualItemCusto); }
            set { SetProperty(()=> PercentualItemCusto, value); }
        }

        /// <summary>
        /// A new selection parameter is built on every read; its callback receives the
        /// IncidenciaCustoDto chosen in IncidenciaCustoListaView.
        /// </summary>
        public ISelecaoCommandParameter PesquisarIncidenciaCustoCommand
        {
            get
            {
                return new SelecaoCommandParameter<IncidenciaCustoDto>(nameof(IncidenciaCustoListaView), dto =>
                {
                    // Matching is by Id, so picking an incidence already in the list selects it
                    // instead of adding a duplicate.
                    if (!IncidenciasCusto.Existe(x => x.Id.Equals(dto.Id)))
                    {
                        IncidenciasCusto.Adicionar(dto);
                    }

                    IncidenciasCusto.Posicionar(x => x.Id.Equals(dto.Id));

                    // Toggling rather than setting true guarantees the flag value changes on every
                    // pick, even when it was already true.
                    DormirAsync(100, x =>
                    {
                        FocoPercentualItemCusto = !FocoPercentualItemCusto;
                    });
                },true);
            }
        }

        /// <summary>
        /// Each call appends a new item, even for an incidence already present in Incidencias.
        /// </summary>
        private void AdicionarItemCusto()
        {
            var item = new ItemCustoDto
            {
                IncidenciaCustoReferencia = IncidenciasCusto.ItemSelecionado.Id,
                Descricao = IncidenciasCusto.ItemSelecionado.Descricao,
                Percentual = PercentualItemCusto
            };

            Incidencias.Adicionar(item);
            SomarPercentuais();

            // Resetting to zero also makes PodeAdicionarItemCusto false until a positive
            // percentage is typed again.
            PercentualItemCusto = decimal.Zero;

            DormirAsync(100, x =>
            {
                FocoDescricaoItemCusto = !FocoDescricaoItemCusto;
            });
        }

        /// <summary>
        /// Soma counts only item percentages: items of 10 and 15.5 give 25.5, and PercentualLucro
        /// is added separately in TotalIncidencias.
        /// </summary>
        private void SomarPercentuais()
        {
            Soma = Incidencias.Itens.Sum(x => x.Percentual);
        }

        /// <summary>
        /// Needs the pick list to exist, an incidence to be selected and a percentage above zero;
        /// zero or negative keeps the command disabled.
        /// </summary>
        private bool PodeAdicionarItemCusto()
        {
            return HelperObject.IsNotNull(IncidenciasCusto) && IncidenciasCusto.PossuiItemSelecionado && PercentualItemCusto > decimal.Zero;
        }

        private void RemoverItemCusto(object obj)
        {
            // The cast yields null for any other type; PodeRemoverItemCusto disables the command
            // for such arguments.
            var itemCusto = obj as ItemCustoDto;

            ThreadPrincipal.Executar(() => Incidencias.Remover(itemCusto));

            SomarPercentuais();
        }

        private bool PodeRemoverItemCusto(object obj)
        {
            return obj is ItemCustoDto;
        }

        public Lista<ItemCustoDto> Incidencias
        {
            get { return GetProperty(()=> Incidencias); }
            set { SetProperty(()=> Incidencias, value); }
        }

        [NaoPermitirValorMenorIgualZeroMaiorQueCem(ErrorMessage = "O valor não pode ultrapassar 100%")]
        public decimal Soma
        {
            get { return GetProperty(() => Soma); }
            set { SetProperty(() => Soma, value); }
        }

        /// <summary>
        /// With Soma 25.5 and PercentualLucro 20, this returns 45.5.
        /// </summary>
        public decimal TotalIncidencias => Soma + PercentualLucro;

        /// <summary>
        /// Pick list of incidences; only its selected item feeds AdicionarItemCusto, and
        /// AtualizarDto never writes it back to the DTO.
        /// </summary>
        public Lista<IncidenciaCustoDto> IncidenciasCusto { get; protected set; }

        public bool FocoDescricaoItemCusto
        {
            get { return GetProperty(()=> FocoDescricaoItemCusto); }
            set { SetProperty(()=> FocoDescricaoItemCusto, value); }
        }

        public bool FocoPercentualItemCusto
        {
            get { return GetProperty(()=> FocoPercentualItemCusto); }
            set { SetProperty(()=> FocoPercentualItemCusto, value); }
        }

        /// <summary>
        /// Both lists are created here, so the item commands, AtualizarDto and Dispose depend on
        /// this having run first.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            IncidenciasCusto = new Lista<IncidenciaCustoDto>();
            IncidenciasCusto.Adicionar(Dto.IncidenciasCusto);
            IncidenciasCusto.PosicionarNoPrimeiro();

            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            PercentualLucro = Dto.PercentualLucro;
            Incidencias = new Lista<ItemCustoDto>();
            Incidencias.Adicionar(Dto.Incidencias);
            // Soma is recomputed so it matches the loaded items.
            SomarPercentuais();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var custo = dto as CustoDto;

            // A DTO that is not a CustoDto is left untouched and the base update is skipped.
            if (custo == null)
            {
                return;
            }

            custo.Ativo = Ativo;
            custo.Descricao = Descricao;
            custo.PercentualLucro = PercentualLucro;
            // The DTO receives the list's item collection, so it reflects the adds and removals
            // made here.
            custo.Incidencias = Incidencias.Itens;

            // Runs after the cost fields are set, passing the same reference.
            base.AtualizarDto(ref custo);
        }

        public ICommand AdicionarItemCustoCommand { get; protected set; }
        public ICommand RemoverItemCustoCommand { get; protected set; }

        public IFormulario CriarFormulario()
        {
            return new CustoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Listagem de custos";
        }

        public string ToTituloFicha()
        {
            return "Custo";
        }

        /// <summary>
        /// Disposes both lists before the base class.
        /// </summary>
        public override void Dispose()
        {
            Incidencias.Dispose();
            IncidenciasCusto.Dispose();

            base.Dispose();
        }
    }
}
