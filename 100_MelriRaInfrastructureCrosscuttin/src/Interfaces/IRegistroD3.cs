/*
 * Contract for one DAV item line, keyed by NumeroDoDav plus NumeroDoItem. It carries quantity,
 * unit price, per-item discount and surcharge, net total, taxation, rate and cancellation flag.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroD3 : IRegistroPafEcf
    {
        long NumeroDoDav { get; set; }
        DateTime DataInclusao { get; set; }
        int NumeroDoItem { get; set; }
        string CodigoDoProdutoOuServico { get; set; }
        string Descricao { get; set; }
        decimal Quantidade { get; set; }
        string Unidade { get; set; }
        decimal ValorUnitario { get; set; }
        decimal DescontoSobreItem { get; set; }
        decimal AcrescimoSobreItem { get; set; }
        decimal ValorTotalLiquido { get; set; }
        Tributacao SituacaoTributaria { get; set; }
        decimal Aliquota { get; set; }
        IndicadorDeCancelamento IndicadorDeCancelamento { get; set; }
        /// <summary>
        /// The decimal-place counts are kept as separate ints beside the decimal values they
        /// describe.
        /// </summary>
        int CasasDecimaisDaQuantidade { get; set; }
        int CasasDecimaisDoValorUnitario { get; set; }
    }
}
