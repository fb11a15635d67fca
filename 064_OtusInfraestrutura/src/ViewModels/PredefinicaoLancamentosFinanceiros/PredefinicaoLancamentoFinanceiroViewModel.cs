/*
 * View model for one financial entry predefinition. ProjectedAsViewModel copies the DTO into
 * bindable properties, and AtualizarDto writes the edited values back. Account plans and cost
 * centers are Lista collections whose selected item is positioned from the DTO or, for plans, from
 * a default rule. The selection command parameters let the user pick further items from list
 * views, adding an item only when it is missing. Through IViewModelPrincipal the class also
 * supplies the form, the list and card titles, and a selection toggle.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.PredefinicaoLancamentosFinanceiros
{
    public class PredefinicaoLancamentoFinanceiroViewModel : ViewModelDtoBase<PredefinicaoLancamentoFinanceiroDto>, IViewModelPrincipal
    {
        public PredefinicaoLancamentoFinanceiroViewModel()
        {
        }

        public PredefinicaoLancamentoFinanceiroViewModel(PredefinicaoLancamentoFinanceiroDto dto) : base(dto)
        {
        }

        public bool Ativo
        {
            get { return GetProperty(() => Ativo); }
            set { SetProperty(() => Ativo, value); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Descrição' é obrigatório.")]
        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public string Observacao
        {
            get { return GetProperty(() => Observacao); }
            set { SetProperty(() => Observacao, value); }
        }
        
        public Lista<PlanoContaDto> PlanosConta
        {
            get { return GetProperty(() => PlanosConta); }
            set { SetProperty(() => PlanosConta, value); }
        }

        public Lista<CentroCustoDto> CentrosCusto
        {
            get { return GetProperty(() => CentrosCusto); }
            set { SetProperty(() => CentrosCusto, value); }
        }

        /// <summary>
        /// Assigned only in ProjectedAsViewModel. AtualizarDto reads its selected item, so
        /// projection must happen before the DTO is updated.
        /// </summary>
        public CreditoDebitoComboBoxViewModel CreditoDebitoComboBox { get; set; }

        public override void ProjectedAsViewModel()
        {
            Ativo = Dto.Ativo;
            Descricao = Dto.Descricao;
            Observacao = Dto.Observacao;
            
            // A new list is created on every projection and filled from the DTO's PlanosConta.
            PlanosConta = new Lista<PlanoContaDto>();
            PlanosConta.Adicionar(Dto.PlanosConta);
            
            // With no plan on the DTO (the null object), the selection goes to the item with
            // IsPrincipal true and Tipo Despesa. Otherwise it goes to the item whose CodigoUnico
            // equals that of the DTO's plan.
            if (Dto.PlanoConta.Is<PlanoContaDtoNull>())
            {
                PlanosConta.Posicionar(x => x.IsPrincipal && x.Tipo == TipoPlanoConta.Despesa);
            }
            else
            {
                PlanosConta.Posicionar(x => x.CodigoUnico.Equals(Dto.PlanoConta.CodigoUnico));
            }


            CentrosCusto = new Lista<CentroCustoDto>();
            CentrosCusto.Adicionar(Dto.CentrosCusto);
            // Unlike plans, cost centers have no default rule. The selection follows only the
            // CodigoUnico of the DTO's CentroCusto, which must therefore be non-null.
            CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(Dto.CentroCusto.CodigoUnico));

            CreditoDebitoComboBox = new CreditoDebitoComboBoxViewModel(Dto.CreditoDebito);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a PredefinicaoLancamentoFinanceiroDto is filled. Any other T leaves dto
            // untouched and skips the base call.
            var dtoBase = dto as PredefinicaoLancamentoFinanceiroDto;

            if (dtoBase == null)
            {
                return;
            }

            dtoBase.Ativo = Ativo;
            dtoBase.Descricao = Descricao;
            dtoBase.Observacao = Observacao;
            // The lists' selected items become the DTO's cost center and plan. CreditoDebito takes
            // the Codigo of the combo selection, which must be non-null.
            dtoBase.CentroCusto = CentrosCusto.ItemSelecionado;
            dtoBase.PlanoConta = PlanosConta.ItemSelecionado;
            dtoBase.CreditoDebito =  CreditoDebitoComboBox.ItemSelecionado.Codigo;
            base.AtualizarDto(ref dtoBase);
        }

        /// <summary>
        /// A new parameter is built on each read. Its callback adds the chosen cost center only
        /// when no item has the same CodigoUnico, then selects it, so picking the same item twice
        /// never duplicates it.
        /// </summary>
        public SelecaoCommandParameter<CentroCustoDto> CentroCustoCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<CentroCustoDto>(
                    "CentroCustoListaView",
                    centroCusto =>
                    {
                        if (!CentrosCusto.Existe(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico)))
                        {
                            CentrosCusto.Adicionar(centroCusto);
                        }

                        CentrosCusto.Posicionar(x => x.CodigoUnico.Equals(centroCusto.CodigoUnico));
                    },
                    isIncluir: true);
            }
        }

        /// <summary>
        /// Same pattern for account plans: add the plan when its CodigoUnico is missing, then
        /// select it.
        /// </summary>
        public SelecaoCommandParameter<PlanoContaDto> PlanoContaCommandParameter
        {
            get
            {
                return new SelecaoCommandParameter<PlanoContaDto>("PlanoContaListaView",
                    planoConta =>
                    {
                        if (!PlanosConta.Existe(x => x.CodigoUnico.Equals(planoConta.CodigoUnico)))
                        {
                            PlanosConta.Adicionar(planoConta);
                        }

                        PlanosConta.Posicionar(x => x.CodigoUnico.Equals(planoConta.CodigoUnico));
                    },
                    isIncluir: true);
            }
        }

        /// <summary>
        /// Passes the current Dto to a new form, which wraps it in a fresh view model of this class
        /// as its tab.
        /// </summary>
        public IFormulario CriarFormulario()
        {
            return new PredefinicaoLancamentoFinanceiroFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Predefinições para lançamentos financeiros";
        }

        public string ToTituloFicha()
        {
            return "Predefinições para lançamento financeiro";
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        /// <summary>
        /// Flips Selecionado, so true becomes false and false becomes true.
        /// </summary>
        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }
    }
}
