/*
 * An editable view model for a promotion that gives a fixed money discount. On construction it
 * copies the DTO's condition into an item view model and the amount into Desconto. AtualizarDto
 * writes both back and sets the type to DescontoValor. The pendency list merges the base, item and
 * discount checks.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class DescontoValorViewModel : TipoPromocaoScanntechViewModel
    {
        public DescontoValorViewModel(PromocaoScanntechDto promocaoScanntechDto) :
            base(promocaoScanntechDto.TipoToText)
        {
            Dto = promocaoScanntechDto;
            // Item is created before the projection, because ProjectedAsViewModel loads the DTO
            // through Item.
            Item = new ItemPromocaoViewModel();
            ProjectedAsViewModel();
        }

        public ItemPromocaoViewModel Item { get => GetProperty(() => Item); set => SetProperty(() => Item, value); }
        public PromocaoScanntechDto Dto { get; set; }
        public string PrefixoBeneficioToText => "O cliente recebe um desconto de R$";
        public string SufixoBeneficioToText => "no valor";

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O 'Desconto' deve ser maior que zero.")]
        public decimal Desconto { get => GetProperty(() => Desconto); set => SetProperty(() => Desconto, value); }

        public override void AtualizarDto(PromocaoScanntechDto promocaoScanntechDto)
        {
            promocaoScanntechDto.Tipo = MelriRa.Infrastructure.Crosscutting.Enum.Scanntech.TipoPromocao.DescontoValor;
            promocaoScanntechDto.Detalhe.Condicao = Item.ObterCondicao();
            // A new empty BeneficioDto replaces whatever benefit the DTO held, because this type
            // keeps its amount in Detalhe.Desconto.
            promocaoScanntechDto.Detalhe.Beneficio = new BeneficioDto();
            promocaoScanntechDto.Detalhe.Desconto = Desconto;
        }

        public void ProjectedAsViewModel()
        {
            Item.ProjectedAsViewModel(Dto);
            Desconto = Dto.Detalhe.Desconto;
        }
        #region Validation
        /// <summary>
        /// Valid looks only at Item, so a missing or zero discount shows up in Pendencies but not
        /// in Valid.
        /// </summary>
        public override bool Valid => Item?.Valid ?? true; public override string[] Pendencies
        {
            get
            {
                var listaPendencia = base.Pendencies.ToList();
                listaPendencia.AddRange(Item.Pendencies);
                // A zero or negative amount adds the pendency, which matches the attribute on
                // Desconto.
                if (Desconto <= decimal.Zero) listaPendencia.Add("O 'Desconto' é obrigatório.");
                return listaPendencia.ToArray();
            }
        }
        #endregion
    }
}
