/*
 * Edits one indirect cost. ProjectedAsViewModel copies a CustoIndiretoDto into bindable properties
 * and creates two lists. The selection command adds a chosen incidence, and the add command turns
 * the selected incidence plus Valor into an ItemCustoIndiretoDto. Soma and Total are recomputed
 * after each add or remove. AtualizarDto writes Data, the items and Ativo back.
 */
using System;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Industrias.CustosIndiretos;
using MelriRa.Application.Main.Dto.Industrias.IncidenciasCustoIndireto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.CustosIndiretos.ViewModels
{
    public class CustoIndiretoViewModel : ViewModelAtivoBase<CustoIndiretoDto>, IViewModelPrincipal, IViewModelTitulo
    {
        public CustoIndiretoViewModel()
        {
        }

        public CustoIndiretoViewModel(CustoIndiretoDto dto)
            : base(dto)
        {
            AdicionarItemCustoIndiretoCommand = new DelegateCommand(AdicionarItemCustoIndireto, PodeAdicionarItemCusto);
            RemoverItemCustoIndiretoCommand = new DelegateCommand<object>(RemoverItemCusto, PodeRemoverItemCusto);
        }

        /// <summary>
        /// A new parameter is built on each read. Its callback adds the chosen incidence only if no
        /// entry has the same Id, so picking it twice keeps one copy, then makes it current and
        /// moves focus to the percentage field.
        /// </summary>
        public ISelecaoCommandParameter PesquisarIncidenciaCustoIndiretoCommand => new SelecaoCommandParameter<IncidenciaCustoIndiretoDto>("IncidenciaCustoIndiretoListaView", dto =>
        {
            if (!IncidenciasCustoIndireto.Existe(f => f.Id.Equals(dto.Id)))
            {
                IncidenciasCustoIndireto.Adicionar(dto);
            }

            IncidenciasCustoIndireto.Posicionar(f => f.Id.Equals(dto.Id));
            // Flipping the flag instead of setting it to true means each call changes its value,
            // even when it was already true.
            DormirAsync(100, x =>
            {
                FocoPercentualItemCustoIndireto = !FocoPercentualItemCustoIndireto;
            });
        }, true);

        public decimal Valor
        {
            get { return GetProperty(() => Valor); }
            set { SetProperty(() => Valor, value); }
        }

        public DateTime Data
        {
            get { return GetProperty(() => Data); }
            set { SetProperty(() => Data, value); }
        }

        public decimal Soma
        {
            get { return GetProperty(() => Soma); }
            set { SetProperty(() => Soma, value); }
        }

        public decimal Total
        {
            get { return GetProperty(() => Total); }
            set { SetProperty(() => Total, value); }
        }

        public bool FocoDescricaoItemCustoIndireto
        {
            get { return GetProperty(() => FocoDescricaoItemCustoIndireto); }
            set { SetProperty(() => FocoDescricaoItemCustoIndireto, value); }
        }

        public bool FocoPercentualItemCustoIndireto
        {
            get { return GetProperty(() => FocoPercentualItemCustoIndireto); }
            set { SetProperty(() => FocoPercentualItemCustoIndireto, value); }
        }

        public Lista<IncidenciaCustoIndiretoDto> IncidenciasCustoIndireto { get; set; }
        public Lista<ItemCustoIndiretoDto> Incidencias { get; set; }


        /// <summary>
        /// A DataReferencia of DateTime.MinValue, the default for an unset date, is shown as today.
        /// Both lists are rebuilt from the DTO and put on their first entry, and then totals are
        /// recomputed.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Data = Dto.DataReferencia == DateTime.MinValue ? DateTime.Today : Dto.DataReferencia;
            IncidenciasCustoIndireto = new Lista<IncidenciaCustoIndiretoDto>();
            IncidenciasCustoIndireto.Adicionar(Dto.IncidenciasCustoIndireto);
            IncidenciasCustoIndireto.PosicionarNoPrimeiro();
            Incidencias = new Lista<ItemCustoIndiretoDto>();
            Incidencias.Adicionar(Dto.Incidencias);
            Incidencias.PosicionarNoPrimeiro();
            SomarPercentuais();
        }

        /// <summary>
        /// Does nothing when dto is not a CustoIndiretoDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var @dtoReal = dto as CustoIndiretoDto;
            if (HelperObject.IsNull(@dtoReal))
            {
                return;
            }

            @dtoReal.DataReferencia = Data;
            @dtoReal.Incidencias = Incidencias.Itens;
            @dtoReal.Ativo = Ativo;
            base.AtualizarDto(ref @dtoReal);
        }

        public ICommand AdicionarItemCustoIndiretoCommand { get; set; }
        public ICommand RemoverItemCustoIndiretoCommand { get; set; }

        /// <summary>
        /// Runs only when an incidence is selected and Valor is positive. The item takes the
        /// selected incidence's Descricao and Id.
        /// </summary>
        private void AdicionarItemCustoIndireto()
        {
            Incidencias.Adicionar(new ItemCustoIndiretoDto
            {
                Descricao = IncidenciasCustoIndireto.ItemSelecionado.Descricao,
                Valor = Valor,
                IncidenciaReferencia = IncidenciasCustoIndireto.ItemSelecionado.Id
            });

            // Resetting Valor makes PodeAdicionarItemCusto false until a new positive amount is
            // entered.
            Valor = decimal.Zero;

            SomarPercentuais();

            DormirAsync(100, p =>
            {
                FocoDescricaoItemCustoIndireto = !FocoDescricaoItemCustoIndireto;
            });
        }

        /// <summary>
        /// Example: items of 10 and 5.5 with a salary of 100 give a Soma of 15.5 and a Total of
        /// 115.5. With no items, Soma is 0 and Total equals the salary.
        /// </summary>
        private void SomarPercentuais()
        {
            Soma = Incidencias.Itens.Sum(x => x.Valor);
            Total = Soma + Dto.SalarioAdministrativo;
        }

        /// <summary>
        /// The null check covers calls made before ProjectedAsViewModel creates the list.
        /// </summary>
        private bool PodeAdicionarItemCusto()
        {
            return HelperObject.IsNotNull(IncidenciasCustoIndireto) &&
                   IncidenciasCustoIndireto.PossuiItemSelecionado &&
                   Valor > decimal.Zero;
        }

        /// <summary>
        /// The cast succeeds whenever PodeRemoverItemCusto accepted the argument. Removal runs
        /// through ThreadPrincipal.Executar, and then totals are recomputed.
        /// </summary>
        private void RemoverItemCusto(object obj)
        {
            var @itemCusto = obj as ItemCustoIndiretoDto;

            ThreadPrincipal.Executar(() => Incidencias.Remover(@itemCusto));

            SomarPercentuais();
        }

        private bool PodeRemoverItemCusto(object obj)
        {
            return obj is ItemCustoIndiretoDto;
        }

        public IFormulario CriarFormulario()
        {
            return new CustoIndiretoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Custos indiretos";
        }

        public string ToTituloFicha()
        {
            return "Custo indireto";
        }

        public override void Dispose()
        {
            Incidencias.Dispose();
            IncidenciasCustoIndireto.Dispose();
            base.Dispose();
        }
    }
}
