/*
 * Product or service catalogue contract extending IRegistroPafEcf. It holds the codes, NCM/NBS,
 * description, unit, the Iat and Ippt indicators, taxation situation, rate and unit price.
 */
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Interfaces
{
    public interface IRegistroP2 : IRegistroPafEcf
    {
        string CNPJ { get; set; }
        string Codigo { get; set; }
        string CodigoEspecificadorSubstituicaoTributaria { get; set; }
        string NcmNbs { get; set; }
        string Descricao { get; set; }
        string Unidade { get; set; }
        string Iat { get; set; }
        string Ippt { get; set; }
        Tributacao SituacaoTributaria { get; set; }
        decimal Aliquota { get; set; }
        decimal ValorUnitario { get; set; }
    }
}
