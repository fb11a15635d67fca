/*
 * Label data source: person at 1 or product/service at 2.
 */
namespace TalriBex.Framework.Models.Enums.Etiquetas
{
    public enum TipoOrigemDado
    {
        Pessoa = 1,
        ProdutoEServico = 2,
    }
}
