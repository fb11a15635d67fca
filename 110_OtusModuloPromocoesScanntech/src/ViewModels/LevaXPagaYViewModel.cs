/*
 * Edits a "leva X paga Y" promotion. It combines an ItemPromocaoViewModel for the condition
 * (products and quantity taken) with QuantidadePaga for the benefit. The constructor loads the
 * given dto into both parts. AtualizarDto later writes the type, the condition, an empty benefit
 * and Paga into whichever dto the caller passes. The form is valid only when the item is valid and
 * QuantidadePaga is positive.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System.Linq;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class LevaXPagaYViewModel : TipoPromocaoScanntechViewModel
    {
        public LevaXPagaYViewModel(PromocaoScanntechDto promocaoScanntechDto)
            : base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;

            // Item must exist before ProjectedAsViewModel runs, because that method loads the
            // dto's condition into it.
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

        public string PrefixoBeneficioToText => "O cliente paga";

        public string SufixoBeneficioToText => QuantidadePaga > 1 ? "unidades" : "unidade";

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "A 'Quantidade paga' deve ser maior que zero.")]
        public decimal QuantidadePaga
        {
            get => GetProperty(() => QuantidadePaga);
            // The unit suffix and Valid depend on QuantidadePaga, so both are raised after each
            // change.
            set => SetProperty(() => QuantidadePaga, value, () =>
            {
                RaisePropertyChanged(() => SufixoBeneficioToText);
                RaisePropertyChanged(() => Valid);
            });
        }

        #endregion

        #region Métodos públicos

        public override void AtualizarDto(PromocaoScanntechDto promocaoScanntechDto)
        {
            promocaoScanntechDto.Tipo = MelriRa.Infrastructure.Crosscutting.Enum.Scanntech.TipoPromocao.LevaXPagaY;
            promocaoScanntechDto.Detalhe.Condicao = Item.ObterCondicao();
            // This promotion type keeps no benefit items, so any earlier benefit in the dto is
            // replaced by an empty BeneficioDto.
            promocaoScanntechDto.Detalhe.Beneficio = new BeneficioDto();
            promocaoScanntechDto.Detalhe.Paga = QuantidadePaga;
        }

        public void ProjectedAsViewModel()
        {
            Item.ProjectedAsViewModel(Dto);

            // Called after the item projection, so the paid quantity comes straight from
            // Detalhe.Paga.
            QuantidadePaga = Dto.Detalhe.Paga;
        }

        #endregion

        #region Validação

        /// <summary>
        /// A null Item counts as valid here; the paid quantity must still be above zero.
        /// </summary>
        public override bool Valid => (Item?.Valid ?? true) && QuantidadePaga > 0;

        public override string[] Pendencies
        {
            get
            {
                // Messages are gathered in order: the base class's first, then the item's, then
                // this form's own check.
                var pendencies = base.Pendencies.ToList();
                pendencies.AddRange(Item.Pendencies);

                if (QuantidadePaga <= 0)
                    pendencies.Add("A 'Quantidade paga' é obrigatória.");

                return pendencies.ToArray();
            }
        }

        #endregion
    }
}
