/*
 * Urano Top product record. Unlike IUranoMaximusETopmax, it has no measure or transmit flag but
 * adds int links to nutrition and recipe records.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Urano
{
    public interface IUranoTop : IRegistro
    {
        string CodigoInterno { get; }
        string Descricao { get; }
        decimal PrecoVenda { get; }
        int Validade { get; }
        IntervaloValidade TipoValidade { get; }
        int CodigoInformacaoNutricional { get; }
        int CodigoReceita { get; }
    }
}
