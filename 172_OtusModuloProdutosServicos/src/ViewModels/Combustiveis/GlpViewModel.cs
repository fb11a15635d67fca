/*
 * Edits a product's GLP data: the gas natural percentage, its split into national and imported
 * parts, and the list of origin states with percentages. Each percentage setter remembers the
 * previous value, and the matching Validar command restores it when the typed value breaks its
 * limit. Changing the gas natural percentage resets both split parts to 0. ProjectedAsViewModel
 * reads the values from the ProdutoDto it was built with, while AtualizarDto writes them into the
 * Produto of a ProdutoServicoEmpresaDto.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensCombustivel;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using Otus.Infraestrutura.ViewModels;
using UF = MelriRa.Infrastructure.Crosscutting.Projection.UF;
namespace Otus.Modulo.ProdutosServicos.ViewModels.Combustiveis
{
    public class GlpViewModel : ViewModelDtoBase<ProdutoDto>
    {
        #region Ctor

        public GlpViewModel(ProdutoDto glpDto, bool empresaIsMatriz) : base(glpDto)
        {
            EmpresaIsMatriz = empresaIsMatriz;
            ValidarPercentualGasNaturalCommand = new DelegateCommand(ValidarPercentualGasNaturalDigitado);
            ValidarPercentualGasNaturalNacionalDigitadoCommand = new DelegateCommand(ValidarPercentualGasNaturalNacionalDigitado);
            ValidarPercentualGasNaturalImportadoDigitadoCommand = new DelegateCommand(ValidarPercentualGasNaturalImportadoDigitado);
            // Adding is enabled while the pending origin percentage is above 0; no upper bound or
            // total across rows is checked for it.
            AdicionarUfCommand = new DelegateCommand(AdicionarUf,PodeAdicionarUf);
        }

        #endregion

        #region Propriedades
        public bool EmpresaIsMatriz { get; }
        #region Percentual Gás Natural

        private decimal _percentualGasNaturalAnterior;
        /// <summary>
        /// Validation rejects 0 and negatives; the upper bound of 100 is applied only by
        /// ValidarPercentualGasNaturalDigitado.
        /// </summary>
        [NaoPermitirValorMenorIgualZero(ErrorMessage = "O 'Percentual de gás natural' deve ser maior que zero")]
        public decimal PercentualGasNatural
        {
            get { return GetProperty(() => PercentualGasNatural); }
            set
            {
                // Saved before SetProperty so the validation command can restore it.
                _percentualGasNaturalAnterior = PercentualGasNatural;
                SetProperty(() => PercentualGasNatural
                    , value,
                    () =>
                    {
                        // Any change to the total clears the split: both parts are set to 0.
                        PercentualGasNaturalNacional = 0;
                        PercentualGasNaturalImportado = 0;
                    });
            }
        }

        /// <summary>
        /// Restores the prior value when the entry exceeds 100; exactly 100 is accepted.
        /// </summary>
        private void ValidarPercentualGasNaturalDigitado()
        {
            if (PercentualGasNatural <= 100)
            {
                return;
            }
            PercentualGasNatural = _percentualGasNaturalAnterior;
        }

        private decimal _percentualGasNaturalNacionalAnterior;
        public decimal PercentualGasNaturalNacional
        {
            get { return GetProperty(() => PercentualGasNaturalNacional); }
            set
            {
                _percentualGasNaturalNacionalAnterior = PercentualGasNaturalNacional;
                SetProperty(() => PercentualGasNaturalNacional
                    , value);
            }
        }

        private decimal _percentualGasNaturalImportadoAnterior;
        public decimal PercentualGasNaturalImportado
        {
            get { return GetProperty(() => PercentualGasNaturalImportado); }
            set
            {
                _percentualGasNaturalImportadoAnterior = PercentualGasNaturalImportado;
                SetProperty(() => PercentualGasNaturalImportado, value);
            }
        }

        /// <summary>
        /// Room left for the national part. Example: total 60 and imported 15 leave 25, so typing
        /// 30 is reverted by the validation below.
        /// </summary>
        private decimal PercentualGasNaturalNacionalMaxValue
        {
            get { return 100 -
                         PercentualGasNatural - 
                         PercentualGasNaturalImportado; }
        }

        /// <summary>
        /// Same rule for the imported part, using the national part instead; with total 60 and
        /// national 25 the cap is 15.
        /// </summary>
        private decimal PercentualGasNaturalImportadoMaxValue
        {
            get
            {
                return 100 -
                       PercentualGasNatural - 
                       PercentualGasNaturalNacional;
            }
        }

        /// <summary>
        /// Compares after the value is already set; on failure the setter runs again with the saved
        /// prior value.
        /// </summary>
        private void ValidarPercentualGasNaturalNacionalDigitado()
        {
            if (PercentualGasNaturalNacional <= PercentualGasNaturalNacionalMaxValue)
            {
                return;
            }
            PercentualGasNaturalNacional = _percentualGasNaturalNacionalAnterior;
        }

        private void ValidarPercentualGasNaturalImportadoDigitado()
        {
            if (PercentualGasNaturalImportado <= PercentualGasNaturalImportadoMaxValue)
            {
                return;
            }
            PercentualGasNaturalImportado = _percentualGasNaturalImportadoAnterior;
        }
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

        private void AdicionarUf()
        {
            // The row takes the chosen import indicator's code and the chosen UF's IBGE code
            // together with the pending percentage.
            var ufOrigem = new UfCombustivelDto
            {
                IndicadorImportacao = IndicadorImportacao.ItemSelecionado.Codigo,
                CodigoUfOrigem = Ufs.ItemSelecionado.CodigoIbge,
                PercentualOrigemUf = PercentualOrigemUf
            };
            OrigensViewModel.Adicionar(ObterOrigemUfViewModel(ufOrigem));
            // Resets the indicator to its first entry and the percentage to 0, which disables the
            // command until a new positive value is entered; the UF stays selected.
            IndicadorImportacao.PosicionarNoPrimeiro();
            PercentualOrigemUf = 0;
        }

        private bool PodeAdicionarUf()
        {
            return PercentualOrigemUf > 0;
        }

        public Lista<OrigemUfViewModel> OrigensViewModel
        {
            get { return GetProperty(() => OrigensViewModel); }
            set { SetProperty(() => OrigensViewModel, value); }
        }

        private OrigemUfViewModel ObterOrigemUfViewModel(UfCombustivelDto origem)
        {
            // Each row receives RemoverUf as its delete callback.
            return new OrigemUfViewModel(origem, RemoverUf);
        }

        private void RemoverUf(object origem)
        {
            // A non-OrigemUfViewModel argument is passed to Remover as null by the as cast.
            OrigensViewModel.Remover(origem as OrigemUfViewModel);
        }
        #endregion

        #endregion

        #region Overrides

        public override void ProjectedAsViewModel()
        {
            // Order matters: assigning the total may run its change callback, which zeroes both
            // split parts, so they are loaded after it.
            PercentualGasNatural = Dto.PercentualGlp;
            PercentualGasNaturalNacional = Dto.PercentualGlpNacional;
            PercentualGasNaturalImportado = Dto.PercentualGlpImportado;
            IndicadorImportacao = new Lista<CodigoDescricaoDto>();
            // Import indicator choices: code 0 is Nacional, 1 is Importado; the first is
            // preselected.
            IndicadorImportacao.Adicionar(new CodigoDescricaoDto { Codigo = 0, Descricao = "Nacional" }, new CodigoDescricaoDto { Codigo = 1, Descricao = "Importado" });
            IndicadorImportacao.PosicionarNoPrimeiro();
            Ufs = new Lista<UFDto>();
            Ufs.Adicionar(UFValueObjectService.ObterDtos());
            PercentualOrigemUf = 0;
            OrigensViewModel = new Lista<OrigemUfViewModel>();
            // One row view model is built per stored origin.
            OrigensViewModel.Adicionar(Dto.OrigensUfCombustivel.UfOrigemCombustivel.Select(ObterOrigemUfViewModel));
        }
        public override void AtualizarDto<T>(ref T dto)
        {
            // Returns without writing, and without calling the base, unless the target is a
            // ProdutoServicoEmpresaDto.
            var innerDto = dto as ProdutoServicoEmpresaDto;
            if (innerDto == null)
            {
                return;
            }
            innerDto.ProdutoServico.Produto.PercentualGlp = PercentualGasNatural;
            innerDto.ProdutoServico.Produto.PercentualGlpNacional = PercentualGasNaturalNacional;
            innerDto.ProdutoServico.Produto.PercentualGlpImportado = PercentualGasNaturalImportado;
            // The origins are replaced with a wrapper over a deferred Select of the rows' DTOs.
            innerDto.ProdutoServico.Produto.OrigensUfCombustivel = new OrigemUfCombustivelDto { UfOrigemCombustivel = OrigensViewModel.Itens.Select(x => x.UfCombustivelDto) };
            base.AtualizarDto(ref innerDto);
        }
        #endregion

        #region Commands
        public ICommand ValidarPercentualGasNaturalCommand { get; set; }
        public ICommand ValidarPercentualGasNaturalNacionalDigitadoCommand { get; set; }
        public ICommand ValidarPercentualGasNaturalImportadoDigitadoCommand { get; set; }
        public ICommand AdicionarUfCommand { get; set; }
        #endregion
    }
}
