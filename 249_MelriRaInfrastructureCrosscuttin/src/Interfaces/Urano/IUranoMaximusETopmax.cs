/*
 * Urano Maximus/Topmax product record with a transmit flag and its own measure enum.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Urano
{
    public interface IUranoMaximusETopmax : IRegistro
    {
        string CodigoInterno { get; }
        TransmitirProdutoParaBalanca TransmitirProdutoParaBalanca { get; }
        MedidaDoProdutoBalancaUranoMaximusETopmax TipoMedidaDoProdutoBalancaUranoMaximusETopmax { get; }
        string Descricao { get; }
        decimal PrecoVenda { get; }
        int Validade { get; }
        /// <summary>
        /// TipoValidade (Dias or Meses) qualifies the number held in Validade.
        /// </summary>
        IntervaloValidade TipoValidade { get; }
    }
}
