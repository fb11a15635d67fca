/*
 * Boolean configuration setting that passes its flag and a fixed display label to Boleano; the
 * empty constructor passes neither.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares
{
    public class IgnorarCertificadoInvalido: Boleano
    {
        public IgnorarCertificadoInvalido(bool valor)
            : base(valor, "Ignorar certificado inválido")
        {
        }

        public IgnorarCertificadoInvalido()
        {
        }
    }
}
