/*
 * Edits a fixed-price promotion: the condition items sell for a total Preco. It composes an
 * ItemPromocaoViewModel for the condition and projects the given dto into it and into Preco on
 * construction. AtualizarDto writes the type, the condition, an empty benefit and the price.
 * Validity requires the item to be valid and Preco to be positive.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System.Linq;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PrecoFixoViewModel : TipoPromocaoScanntechViewModel
    {
        public PrecoFixoViewModel(PromocaoScanntechDto promocaoScanntechDto)
            : base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;
            // Item is created before ProjectedAsViewModel, which fills it from Dto.
            Item = new ItemPromocaoViewModel();

            ProjectedAsViewModel();
        }

        #region Propriedades

        public ItemPromocaoViewModel Item
        {
            get => GetProperty(() => Item);
            set => SetProperty(() => Item, value);
        }

        public PromocaoScanntechDto Dto { get; set; }

        public string PrefixoBeneficioToText => "O cliente paga o total de R$";

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Preço' deve ser maior que zero.")]
        public decimal Preco
        {
            get => GetProperty(() => Preco);
            set => SetProperty(() => Preco, value, () =>
            {
                RaisePropertyChanged(() => Valid);
            });
        }

        #endregion

        #region Métodos públicos

        public override void AtualizarDto(PromocaoScanntechDto promocaoScanntechDto)
        {
            promocaoScanntechDto.Tipo = MelriRa.Infrastructure.Crosscutting.Enum.Scanntech.TipoPromocao.PrecoFixo;
            promocaoScanntechDto.Detalhe.Condicao = Item.ObterCondicao();
            // A fixed price has no benefit products, so any earlier benefit in the dto is replaced
            // by an empty BeneficioDto.
            promocaoScanntechDto.Detalhe.Beneficio = new BeneficioDto();
            promocaoScanntechDto.Detalhe.Preco = Preco;
        }

        public void ProjectedAsViewModel()
        {
            Item.ProjectedAsViewModel(Dto);

            Preco = Dto.Detalhe.Preco;
        }

        #endregion

        #region Validação

        /// <summary>
        /// A null Item counts as valid; the price must still be above zero.
        /// </summary>
        public override bool Valid => (Item?.Valid ?? true) && Preco > 0;

        public override string[] Pendencies
        {
            get
            {
                var pendencies = base.Pendencies.ToList();
                pendencies.AddRange(Item.Pendencies);

                if (Preco <= 0)
                    pendencies.Add("O 'Preço' é obrigatório.");

                return pendencies.ToArray();
            }
        }

        #endregion
    }
}
