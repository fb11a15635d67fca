/*
 * A Texto setting holding a value with the fixed label "Validade do certificado digital"; the
 * parameterless constructor passes no value or label.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public class ValidadeCertificado : Texto
    {
        public ValidadeCertificado(string valor)
            : base(valor, "Validade do certificado digital")
        {
        }

        public ValidadeCertificado()
        {
        }
    }
}
