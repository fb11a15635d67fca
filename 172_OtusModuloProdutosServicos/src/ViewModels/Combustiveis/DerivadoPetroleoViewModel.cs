/*
 * Edits the fuel fields of a company product: the ANP product type, the biodiesel blend
 * percentage, the origin states with their percentages, and the fuel card code.
 * ProjectedAsViewModel loads these from the DTO and builds the import-indicator and UF pick lists,
 * which AdicionarUf later reads, so it has to run first. AtualizarDto copies the edited values
 * back into a ProdutoServicoEmpresaDto. The chosen ANP type decides which sections are visible.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposProdutoANP;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.ViewModels;
using UF = MelriRa.Infrastructure.Crosscutting.Projection.UF;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Combustiveis
{
    public class DerivadoPetroleoViewModel : ViewModelDtoBase<ProdutoServicoEmpresaDto>
    {

        #region Ctor

        public DerivadoPetroleoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz) : base(produtoServicoEmpresaDto)
        {
            EmpresaIsMatriz = empresaIsMatriz;
            ValidarIndiceMisturaBiodieselCommand = new DelegateCommand(ValidarIndiceMisturaBiodieselDigitado);
            // CanExecute comes from PodeAdicionarUf, so adding is allowed only while the pending
            // percentage is above 0 and at most 100.
            AdicionarUfCommand = new DelegateCommand(AdicionarUf, PodeAdicionarUf);
        }

        #endregion

        #region Propriedades

        public bool EmpresaIsMatriz { get; }
        /// <summary>
        /// Builds a new parameter on each read; it names the list view to open and a callback that
        /// stores the chosen item in TipoProdutoAnp.
        /// </summary>
        public virtual SelecaoCommandParameter<TipoProdutoANPDto> TipoProdutoANPCommandParameter { get
        {
            return new SelecaoCommandParameter<TipoProdutoANPDto>("TipoProdutoANPListaView", tipoProdutoAnp => { TipoProdutoAnp = tipoProdutoAnp; }, true);
        } }

        public TipoProdutoANPDto TipoProdutoAnp
        {
            get { return GetProperty(() => TipoProdutoAnp); }
            // Changing the type re-raises the description and both visibility flags, since all
            // three are computed from TipoProdutoAnp.
            set { SetProperty(() => TipoProdutoAnp, value, () =>
            {
                RaisePropertiesChanged(() => TipoProdutoAnpDescricao, () => PercentualBiodieselVisivel, () => OrigemCombustivelVisivel);
            }); }
        }

        /// <summary>
        /// Yields null when the type is the TipoProdutoANPDtoNull placeholder, so the Required rule
        /// reports the field as empty.
        /// </summary>
        [Required(ErrorMessage = "O campo 'Tipo produto ANP' é obrigatório.")]
        public string TipoProdutoAnpDescricao { get { return !TipoProdutoAnp.Is<TipoProdutoANPDtoNull>() ? TipoProdutoAnp.Descricao : null; } }
        #region Percentual Misturas Biodies
        /// <summary>
        /// Holds the value the biodiesel percentage had before its last assignment, for the revert
        /// below.
        /// </summary>
        private decimal _percentualGasNaturalNacionalAnterior;
        /// <summary>
        /// Reverts an entry above 100 to the prior value. Example: the field holds 7, typing 120
        /// stores 7 in _percentualGasNaturalNacionalAnterior, and this sets the percentage back to
        /// 7; exactly 100 is kept.
        /// </summary>
        private void ValidarIndiceMisturaBiodieselDigitado()
        {
            if (PercentualMisturaBiodiesel <= 100)
            {
                return;
            }
            PercentualMisturaBiodiesel = _percentualGasNaturalNacionalAnterior;
        }

        public decimal PercentualMisturaBiodiesel
        {
            get { return GetProperty(() => PercentualMisturaBiodiesel); }
            set
            {
                _percentualGasNaturalNacionalAnterior = PercentualMisturaBiodiesel;
                SetProperty(() => PercentualMisturaBiodiesel, value);
            }
        }

        public bool PercentualBiodieselVisivel { get { return TipoProdutoAnp.IsBiodiesel; } }
        #endregion

        #region Origens Combustivel
        public Lista<CodigoDescricaoDto> IndicadorImportacao
        {
            get { return GetProperty(() => IndicadorImportacao); }
            set { SetProperty(() => IndicadorImportacao, value); }
        }

        public Lista<UFDto> Ufs
        {
            get { return GetProperty(() => Ufs); }
            set { SetProperty(() => Ufs, value); }
        }

        public decimal PercentualOrigemUf
        {
            get { return GetProperty(() => PercentualOrigemUf); }
            set { SetProperty(() => PercentualOrigemUf, value); }
        }

        /// <summary>
        /// Shown only when the selected ANP type has GerarOrigComb set, just as the biodiesel field
        /// follows IsBiodiesel.
        /// </summary>
        public bool OrigemCombustivelVisivel { get { return TipoProdutoAnp.GerarOrigComb; } }

        private void AdicionarUf()
        {
            // Adds the pending percentage to those already listed. Example: rows of 70 and 20 plus
            // a pending 15 give 105, which shows the dialog and returns without adding anything or
            // clearing the input.
            var percentual = OrigensViewModel.Itens.Sum(x => x.UfCombustivelDto.PercentualOrigemUf) + PercentualOrigemUf;

            if (percentual > 100)
            {
                DialogoFactory.MostrarDialogoConfirma("A soma dos percentuais ultrapassaram 100%.", false, HorizontalAlignment.Center);
                return;
                
            }
            // The row takes the code of the chosen import indicator (0 or 1 from the list built in
            // ProjectedAsViewModel) and the IBGE code of the chosen UF.
            var ufOrigem = new UfCombustivelDto
                   {
                       IndicadorImportacao = IndicadorImportacao.ItemSelecionado.Codigo,
                       CodigoUfOrigem = Ufs.ItemSelecionado.CodigoIbge,
                       PercentualOrigemUf = PercentualOrigemUf
                   };
            OrigensViewModel.Adicionar(ObterOrigemUfViewModel(ufOrigem));
            // After adding, the indicator goes back to the first entry and the percentage to 0,
            // which makes PodeAdicionarUf false until a new value is typed; the UF selection
            // stays.
            IndicadorImportacao.PosicionarNoPrimeiro();
            PercentualOrigemUf = 0;
        }

        private bool PodeAdicionarUf()
        {
            return PercentualOrigemUf > 0 && PercentualOrigemUf <= 100;
        }

        public Lista<OrigemUfViewModel> OrigensViewModel
        {
            get { return GetProperty(() => OrigensViewModel); }
            set { SetProperty(() => OrigensViewModel, value); }
        }

        private OrigemUfViewModel ObterOrigemUfViewModel(UfCombustivelDto origem)
        {
            return new OrigemUfViewModel(origem,RemoverUf);
        }

        private void RemoverUf(object origem)
        {
            // The row arrives as object; an argument that is not an OrigemUfViewModel is passed on
            // as null.
            OrigensViewModel.Remover(origem as OrigemUfViewModel);
        }
        #endregion
        #region Codigo Cartao Combustivel
        private string _codigoCartaoCombustivel;

        public string CodigoCartaoCombustivel
        {
            get { return GetProperty(() => CodigoCartaoCombustivel); }
            set
            {
                _codigoCartaoCombustivel = CodigoCartaoCombustivel;
                SetProperty(() => CodigoCartaoCombustivel, value);
            }
        }
        #endregion
        #endregion

        #region Overrides

        public override void ProjectedAsViewModel()
        {
            TipoProdutoAnp = TipoProdutoANPProjection.ProjectedAsDto(TipoProdutoANPValueObjectService.ObterPorCodigo(Dto.ProdutoServico.Produto.TipoProdutoAnp.Codigo));
            PercentualMisturaBiodiesel = Dto.ProdutoServico.Produto.PercentualMisturaBiodiesel;
            IndicadorImportacao = new Lista<CodigoDescricaoDto>();
            // Import indicator choices: code 0 is Nacional, 1 is Importado; the first is
            // preselected.
            IndicadorImportacao.Adicionar(new CodigoDescricaoDto { Codigo = 0, Descricao = "Nacional" }, new CodigoDescricaoDto { Codigo = 1, Descricao = "Importado" });
            IndicadorImportacao.PosicionarNoPrimeiro();
            Ufs = new Lista<UFDto>();
            Ufs.Adicionar(UFValueObjectService.ObterDtos());
            PercentualOrigemUf = 0;
            OrigensViewModel = new Lista<OrigemUfViewModel>();
            OrigensViewModel.Adicionar(Dto.ProdutoServico.Produto.OrigensUfCombustivel.UfOrigemCombustivel.Select(ObterOrigemUfViewModel));
            CodigoCartaoCombustivel = Dto.ProdutoServico.Produto.CodigoCartaoCombustivel;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Only a ProdutoServicoEmpresaDto is updated; for any other type the method returns
            // without touching it or calling the base.
            var innerDto = dto as ProdutoServicoEmpresaDto;
            if (innerDto == null)
            {
                return;
            }
            innerDto.ProdutoServico.Produto.TipoProdutoAnp = TipoProdutoAnp;
            innerDto.ProdutoServico.Produto.PercentualMisturaBiodiesel = PercentualMisturaBiodiesel;

            // The origins are replaced with a new wrapper over a deferred Select, so the rows'
            // DTOs are read when that sequence is enumerated.
            innerDto.ProdutoServico.Produto.OrigensUfCombustivel = new OrigemUfCombustivelDto { UfOrigemCombustivel = OrigensViewModel.Itens.Select(x => x.UfCombustivelDto) };
            innerDto.ProdutoServico.Produto.CodigoCartaoCombustivel = CodigoCartaoCombustivel;
            base.AtualizarDto(ref innerDto);
        }

        #endregion

        #region Commands
        public ICommand AdicionarUfCommand { get; set; }
        public ICommand ValidarIndiceMisturaBiodieselCommand { get; set; }
        #endregion
    }
}
