/*
 * Builds the withheld ICMS ST balance form around a DTO. It projects a single main tab whose view
 * model wraps the same DTO instance that was passed to the base form.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.SaldosIcmsStRetido
{
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using System.Diagnostics.CodeAnalysis;

    public class SaldoIcmsStRetidoFormulario : FormularioEntity<SaldoIcmsStRetidoDto>
    {
        public SaldoIcmsStRetidoFormulario(SaldoIcmsStRetidoDto dto)
            : base(dto)
        {
            AdicionarProjetarAbas(new SaldoIcmsStRetidoAbaViewModel(new SaldoIcmsStRetidoViewModel(dto)));
        }                
    }
}
