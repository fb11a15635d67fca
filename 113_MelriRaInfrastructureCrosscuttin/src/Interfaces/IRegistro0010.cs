/*
 * Contract for the record that carries the apuration form chosen from FormaApuracao.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Interfaces
{
    public interface IRegistro0010 : IRegistro
    {
        FormaApuracao FORMA_APUR { get; set; }
    }
}
