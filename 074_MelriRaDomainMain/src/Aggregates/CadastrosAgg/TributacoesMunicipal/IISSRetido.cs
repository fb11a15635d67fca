/*
 * Retained ISS: all the IISSNormal figures plus a retention start value.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal
{
    public interface IISSRetido : IISSNormal
    {
        decimal ValorIniciarRetencaoIss { get; }
    }
}
