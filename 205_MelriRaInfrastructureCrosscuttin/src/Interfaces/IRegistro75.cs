/*
 * Declares a product or service entry valid between two dates. It holds the code, NCM,
 * description, unit, IPI and ICMS rates and a barcode.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro75 : IRegistro
    {
        DateTime DataInicial { get; set; }
        DateTime DataFinal { get; set; }
        string CodigoDoProdutoOuServico { get; set; }
        string CodigoNcm { get; set; }
        string Descricao { get; set; }
        string UnidadeDeMedidaDeComercializacao { get; set; }
        decimal AliquotaDoIpi { get; set; }
        decimal AliquotaDoIcms { get; set; }
        /// <summary>
        /// Both reduced amounts are get-only next to settable percentages, so callers set the
        /// percentage and the implementing class supplies the amount.
        /// </summary>
        decimal ReducaoDaBaseDeCalculoDoIcms { get; }
        decimal PercentualReducaoBaseCalculoIcms { get; set; }
        decimal BaseDeCalculoDoIcmsDeSubstituicaoTributaria { get; }
        decimal PercentualBaseCalculoIcmsSubstituicaoTributaria { get; set; }
        string CodigoDeBarra { get; set; }
        string Id { get; set; }
    }
}
