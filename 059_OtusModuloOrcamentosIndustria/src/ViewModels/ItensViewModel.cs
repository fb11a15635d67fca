/*
 * Manages the line items of an industrial budget. It projects the budget DTO's items into item
 * view models and keeps at most one item open for adding or editing in FichaItemViewModel.
 * AtualizarDto writes the listed items back into the DTO. Items are built by CriarItem, which
 * gives them callbacks for remove, edit, save and cancel and subscribes to their change events so
 * Total and Valido are re-raised here. SetarService also reaches items already listed, while
 * SetarSimuladorCustoDto only reaches items created after it is called.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Application.Main.Dto.Industrias.Orcamentos;
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using NClone;
using Otus.Infraestrutura.ViewModels;
using DevExpress.Mvvm;

namespace Otus.Modulo.OrcamentosIndustria.ViewModels
{
    public class ItensViewModel : ViewModelDtoBase<OrcamentoIndustriaDto>
    {
        /// <summary>
        /// Cost simulator handed to every item built by CriarItem; items created before
        /// SetarSimuladorCustoDto get whatever value the field held then.
        /// </summary>
        private SimuladorCustoDto _simuladorCustoDto;
        /// <summary>
        /// Fallback technical sheet built in ProjectedAsViewModel, used when a new item has no
        /// sheet from the selected product.
        /// </summary>
        private FichaTecnicaDto _fichaTecnicaDtoDefault;
        /// <summary>
        /// Deep copy of the DTO of the item being edited, so CancelarItem can restore it after
        /// EditarItem has removed the original from the list.
        /// </summary>
        private ItemOrcamentoIndustriaDto _edicao;
        private IWService _service;
        
        public ItensViewModel(OrcamentoIndustriaDto dto) : base(dto)
        {
            AdicionarItemCommand = new DelegateCommand(AdicionarItem, PodeAdicionarItem);
        }

        private SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto> ObterCommandParameter()
        {
            // Opens the product list view; the callback copies the chosen product's code,
            // description and technical sheet here, and the validator accepts only products of
            // type ProdutoProduzido.
            var commandParameter = new SelecaoValidacaoCommandParameter<ProdutoServicoEmpresaDto>("ProdutoServicoListaView", produtoDto =>
                {
                    CodigoInterno = produtoDto.ProdutoServico.CodigoInterno;
                    DescricaoItem = produtoDto.ProdutoServico.Descricao;
                    FichaTecnicaDto = produtoDto.ProdutoEmpresa.FichaTecnica;
                },
                new ValidateParameter<ProdutoServicoEmpresaDto>(x => x.ProdutoServico.Tipo == TipoProdutoServico.ProdutoProduzido,
                    "Selecione um registro do tipo 'Produto produzido'!"));
            // The current description is passed as the initial search text.
            commandParameter.AdicionarParametro("InformacaoPesquisa", DescricaoItem);
            return commandParameter;
        }

        /// <summary>
        /// Adding is enabled only once a product code has been chosen.
        /// </summary>
        private bool PodeAdicionarItem()
            =>!String.IsNullOrWhiteSpace(CodigoInterno);

        private void AdicionarItem()
        {
            // Index -1 marks a new item, which GravarItem appends instead of inserting at a
            // position.
            FichaItemViewModel = CriarItem(-1, new ItemOrcamentoIndustriaDto
            {
                FichaTecnica = HelperObject.IsNull(FichaTecnicaDto) ? _fichaTecnicaDtoDefault : FichaTecnicaDto,
                Descricao = DescricaoItem,
                CodigoInterno = CodigoInterno
            });
            
            // Opening the editor makes Valido false, so validity is re-raised at once.
            RaisePropertyChanged(() => Valido);
            FichaTecnicaDto = null;
            DescricaoItem = null;
        }

        public string DescricaoItem
        {
            get { return GetProperty(() => DescricaoItem); }
            set
            {
                SetProperty(() => DescricaoItem, value, () =>
                {
                    // Rebuilds the selection parameter so the next product search starts from the
                    // new description.
                    RaisePropertyChanged(() => ProdutoCommandParameter);
                });
            }
        }

        public string CodigoInterno { get; set; }
        public FichaTecnicaDto FichaTecnicaDto { get; set; }
        /// <summary>
        /// Built anew on every read, so it always carries the current DescricaoItem.
        /// </summary>
        public ISelecaoCommandParameter ProdutoCommandParameter => ObterCommandParameter();

        [Valid]
        public Lista<ItemOrcamentoIndustriaViewModel> Lista { get; set; }

        public ItemOrcamentoIndustriaViewModel FichaItemViewModel
        {
            get { return GetProperty(() => FichaItemViewModel); }
            set { SetProperty(() => FichaItemViewModel, value); }
        }

        public decimal Total
        {
            get
            {
                // Sum of listed item totals; an empty list gives 0, and the item open in the
                // editor is not counted.
                return Lista.Itens.Sum(x => x.Total);
            }
        }

        public override void ProjectedAsViewModel()
        {
            // The default sheet shares the budget's production phases and costs, with a production
            // forecast of 1.
            _fichaTecnicaDtoDefault = new FichaTecnicaDto
            {
                FasesProducaoDto = Dto.FasesProducaoDto,
                Custos = Dto.Custos,
                PrevisaoProducao = 1
            };
            
            Lista = new Lista<ItemOrcamentoIndustriaViewModel>();
            Lista.Adicionar(Dto.Itens.Select((dto, i) =>
            {
                // Each loaded item's sheet is overwritten with the budget's costs and phases
                // before projection, and its position i becomes its list index.
                dto.FichaTecnica.Custos = Dto.Custos;
                dto.FichaTecnica.FasesProducaoDto = Dto.FasesProducaoDto;
                return CriarItem(i, dto);
            }));
        }

        private ItemOrcamentoIndustriaViewModel CriarItem(int indiceLista, ItemOrcamentoIndustriaDto dto)
        {
            // The item gets callbacks into this class; the one it invokes decides whether it is
            // removed, reopened for editing, stored or discarded.
            var viewModel = new ItemOrcamentoIndustriaViewModel(indiceLista, dto, _simuladorCustoDto,
                RemoverItem, EditarItem, GravarItem, CancelarItem);
            viewModel.SetarService(_service);
            // Lets item changes bubble up; each path that drops an item (RemoverItem,
            // CancelarItem, Dispose) unsubscribes it again.
            viewModel.PropertyChanged += ViewmodelOnPropertyChanged;
            viewModel.ProjectedAsViewModel();
            return viewModel;
        }

        private void ViewmodelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a change to an item's Total affects the summed Total, but any change may affect
            // validity.
            if (e.PropertyName.Equals("Total"))
            {
                RaisePropertyChanged(()=> Total);
            }
            
            RaisePropertyChanged(() => Valido);
        }

        private void RemoverItem(ItemOrcamentoIndustriaViewModel viewModel)
        {
            viewModel.PropertyChanged -= ViewmodelOnPropertyChanged;
            viewModel.Dispose();
            Lista.Remover(viewModel);
            // Later items shift down after a removal, so each index is refreshed; e.g. removing
            // index 1 of three items turns the former index 2 into 1.
            foreach (var item in Lista.Itens)
            {
                item.SetarIndiceLista(Lista.Indice(item));
            }
            RaisePropertyChanged(() => Total);
        }

        private void EditarItem(ItemOrcamentoIndustriaViewModel viewModel)
        {
            try
            {
                // Cloned before removal so the editor works on a copy and CancelarItem can still
                // rebuild the item.
                _edicao = Clone.ObjectGraph(viewModel.ObterDto());
                RemoverItem(viewModel);

                // The recreated item keeps its old index, so GravarItem reinserts it at its
                // previous position.
                FichaItemViewModel = CriarItem(viewModel.IndiceLista, _edicao);
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }
        
        private void GravarItem(ItemOrcamentoIndustriaViewModel viewModel)
        {
            // A non-negative index puts a previously listed item back at its position; -1 appends
            // a new item and then gives it its real index.
            if (viewModel.IndiceLista >= 0)
            {
                Lista.Inserir(viewModel.IndiceLista, viewModel);
            }
            else
            {
                Lista.Adicionar(viewModel);
                viewModel.SetarIndiceLista(Lista.Indice(viewModel));
            }
            
            // Closing the editor is what allows Valido to become true again.
            FichaItemViewModel = null;
            RaisePropertyChanged(() => Total);
            RaisePropertyChanged(() => Valido);
        }
        
        private void CancelarItem(ItemOrcamentoIndustriaViewModel viewModel)
        {
            viewModel.PropertyChanged -= ViewmodelOnPropertyChanged;
            viewModel.Dispose();
            
            // A cancelled edit rebuilds an item from the clone and saves it back at its old index;
            // a cancelled new item just closes the editor.
            if (HelperObject.IsNotNull(_edicao))
            {
                GravarItem(CriarItem(viewModel.IndiceLista, _edicao));
                _edicao = null;
            }
            else
            {
                FichaItemViewModel = null;
            }
            
        }

        public void SetarSimuladorCustoDto(SimuladorCustoDto simuladorCustoDto)
        {
            _simuladorCustoDto = simuladorCustoDto;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var orcamentoDto = dto as OrcamentoIndustriaDto;
            // Replaces the DTO's item list with the listed items' DTOs.
            orcamentoDto.Itens = Lista.Itens.Select(x => x.ObterDto()).ToList();
            base.AtualizarDto(ref orcamentoDto);
        }

        public ICommand AdicionarItemCommand { get; set; }

        public override bool Valido
        {
            get
            {
                // Valid only when the list exists, holds at least one item and no item is open in
                // the editor.
                var lista = HelperObject.IsNotNull(Lista) && Lista.Numero > 0 && HelperObject.IsNull(FichaItemViewModel);
                
                if (HelperObject.IsNotNull(FichaItemViewModel))
                {
                    return lista && FichaItemViewModel.Valido;
                }
                
                return lista;
            }
        }

        public override String[] Pendencies
        {
            get
            {
                var lista = new List<string>();
                if (Valido)
                {
                    return lista.ToArray();
                }
                
                // List pendencies are reported only while the list is empty.
                if (Lista.Numero == 0)
                {
                    lista.AddRange(Lista.Pendencies);                    
                }
                
                if (HelperObject.IsNotNull(FichaItemViewModel))
                {
                    lista.AddRange(FichaItemViewModel.Pendencies);
                }
                
                return lista.ToArray();
            }
        }

        public override void Dispose()
        {
            // Every listed item is detached and disposed before the list itself.
            foreach (var item in Lista.Itens)
            {
                item.PropertyChanged -= ViewmodelOnPropertyChanged;
                item.Dispose();
            }
            
            Lista.Dispose();
            base.Dispose();
        }

        public void SetarService(IWService service)
        {
            _service = service;
            
            // The service is still stored for later items when this is called before
            // ProjectedAsViewModel has built the list.
            if (HelperObject.IsNull(Lista))
            {
                return;
            }
            
            foreach (var item in Lista.Itens)
            {
                item.SetarService(service);
            }
        }
    }
}
