/*
 * Declares an S3 item record tied to a CNPJ, an opening date-time and a table or account number,
 * with product, quantity, unit and unit price fields.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroS3 : IRegistroPafEcf, IRegistro
    {
        string CNPJ { get; set; }
        DateTime DataHoraDeAbertura { get; set; }
        string CodigoDoProdutoOuServico { get; set; }
        string Descricao { get; set; }
        decimal Quantidade { get; set; }
        string Unidade { get; set; }
        decimal ValorUnitario { get; set; }
        int CasasDecimaisQuantidade { get; set; }
        /// <summary>
        /// This is get-only, unlike CasasDecimaisQuantidade, so the value can't be assigned through
        /// this interface.
        /// </summary>
        int CasasDecimaisValorUnitario { get; }
        long NumeroMesaContaCliente { get; set; }
    }
}
