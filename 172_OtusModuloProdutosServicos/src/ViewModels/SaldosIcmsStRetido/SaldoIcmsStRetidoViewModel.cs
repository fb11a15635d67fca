/*
 * Edits a product's withheld ICMS ST balance. The ST base, ST value and ICMS value are copied from
 * the DTO into properties, checked to be non-negative and written back. The validation attributes
 * allow saving only when the remaining stock is positive and at least one figure differs from the
 * DTO. The view model also creates its own form and supplies the list and record titles.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.SaldosIcmsStRetido
{
    using System.ComponentModel.DataAnnotations;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Attribute;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using Otus.Infraestrutura.ViewModels;

    public class SaldoIcmsStRetidoViewModel : ViewModelDtoBase<SaldoIcmsStRetidoDto>, IViewModelPrincipal
    {
        public SaldoIcmsStRetidoViewModel()
        {

        }
        public SaldoIcmsStRetidoViewModel(SaldoIcmsStRetidoDto saldoIcmsStRetido) : base(saldoIcmsStRetido)
        {
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "A base de cálculo do ICMS ST retido deve ser maior ou igual a zero.")]
        public decimal BaseCalculoStRetido
        {
            get { return GetProperty(() => BaseCalculoStRetido); }
            set { SetProperty(() => BaseCalculoStRetido, value); }
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "O valor do ICMS ST retido deve ser maior ou igual a zero.")]
        public decimal ValorStRetido
        {
            get { return GetProperty(() => ValorStRetido); }
            set { SetProperty(() => ValorStRetido, value); }
        }

        [NaoPermitirValorMenorZero(ErrorMessage = "O valor do ICMS deve ser maior ou igual a zero.")]
        public decimal ValorIcms
        {
            get { return GetProperty(() => ValorIcms); }
            set { SetProperty(() => ValorIcms, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // The DTO's purchase fields feed the edited properties, and AtualizarDto writes the
            // edits back to those same fields.
            BaseCalculoStRetido = Dto.BaseCalculoStCompra;
            ValorStRetido = Dto.ValorStCompra;
            ValorIcms = Dto.ValorIcms;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var saldoIcmsStRetido = dto as SaldoIcmsStRetidoDto;

            if (HelperObject.IsNull(saldoIcmsStRetido))
                return;

            saldoIcmsStRetido.BaseCalculoStCompra = BaseCalculoStRetido;
            saldoIcmsStRetido.ValorStCompra = ValorStRetido;
            saldoIcmsStRetido.ValorIcms = ValorIcms;
            // The product reference comes from the wrapped Dto rather than the edited copy, so the
            // saved record keeps the original link.
            saldoIcmsStRetido.ProdutoEmpresaReferencia = Dto.ProdutoEmpresaReferencia;

            base.AtualizarDto(ref saldoIcmsStRetido);
        }
                
        /// <summary>
        /// A Range from true to true makes validation fail whenever this is false. Example: with
        /// SaldoRestante 5 and ValorStRetido changed from 10 to 12, it is true. With all three
        /// values unchanged, it is false and saving is blocked.
        /// </summary>
        [Range(typeof(bool), "true", "true", ErrorMessage = "Sem alteração de valores para gravar.")]
        public bool PodeGravar
        {
            get
            {
                return QuantidadeValida &&
                    !(ValorStRetido.Equals(Dto.ValorStCompra) &&
                    BaseCalculoStRetido.Equals(Dto.BaseCalculoStCompra) &&
                    ValorIcms.Equals(Dto.ValorIcms));
            }
        }

        [Range(typeof(bool), "true", "true", ErrorMessage = "Quantidade em estoque zerada ou negativa.")]
        public bool QuantidadeValida
        {
            get
            {
                // Zero remaining stock is rejected as well as negative stock, which also blocks
                // PodeGravar.
                return Dto.SaldoRestante > 0;
            }
        }

        public IFormulario CriarFormulario()
        {
            return new SaldoIcmsStRetidoFormulario(Dto);
        }

        public string ToTituloLista() => "Gerenciar saldo ICMS ST retido";

        public string ToTituloFicha() => "Gerenciar saldo ICMS ST retido: " + Dto.ToText;
    }
}
