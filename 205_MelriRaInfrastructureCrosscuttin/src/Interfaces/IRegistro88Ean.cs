/*
 * Declares the Sintegra type 88 EAN record fields on top of the shared File.IRegistro contract.
 */
namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces
{
    public interface IRegistro88Ean : File.IRegistro
    {
        /// <summary>
        /// Subtype and EAN version are get-only, so each implementation supplies them.
        /// </summary>
        string SubTipo { get; }
        string VersaoDoCodigoEan { get; }                   
        string CodigoDoProdutoOuServico { get; set; }              
        string Descricao { get; set; }       
        string UnidadeDeMedidaDeComercializacao { get; set; }                 
        string CodigoDeBarras { get; set; }       
    }
}
