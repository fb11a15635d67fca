/*
 * Declares one item line of a document, identified by CNPJ, model, series and long number. It
 * carries CFOP, CST, item number, product code, quantity and decimal values for product, discount,
 * bases, IPI and ICMS rate.
 */
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro54 : IRegistro
    {
        string Cnpj { get; set; }
        string Modelo { get; set; }
        string Serie { get; set; }
        long Numero { get; set; }
        int Cfop { get; set; }
        int Cst { get; set; }
        int NumeroDoItem { get; set; }
        string CodigoDoProdutoOuServico { get; set; }
        decimal Quantidade { get; set; }
        decimal ValorDoProduto { get; set; }
        decimal ValorDoDescontoDespesaAcessoria { get; set; }
        decimal BaseCalculoIcms { get; set; }
        decimal BaseCalculoIcmsSt { get; set; }
        decimal ValorIpi { get; set; }
        decimal AliquotaIcms { get; set; }
    }
}
