/*
 * Adds settable item details to the read-only IRegistroJ2 key. These are product code,
 * description, quantity, unit, unit price, discount, surcharge, net value, partial totalizer and
 * access key.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroJ2PafEcf : IRegistroJ2, IRegistroPafEcf
    {
        string CodigoProdutoServico { get; set; }
        string Descricao { get; set; }
        decimal Quantidade { get; set; }
        string Unidade { get; set; }
        decimal ValorUnitario { get; set; }
        decimal Desconto { get; set; }
        decimal Acrescimo { get; set; }
        decimal ValorLiquido { get; set; }
        string TotalizadorParcial { get; set; }
        /// <summary>
        /// The decimal-place counts for quantity and unit price are separate ints.
        /// </summary>
        int CasasDecimaisQuantidade { get; set; }
        int CasasDecimaisValorUnitario { get; set; }
        string ChaveAcesso { get; set; }
    }
}
