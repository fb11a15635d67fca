/*
 * Boolean setting labelled as allowing fiscal documents to be sent to the accountant portal; it
 * only forwards value and label to the base type.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public class PermitirEnvioDeArquivosFiscaisZenrizoContabil : Boleano
    {
        public PermitirEnvioDeArquivosFiscaisZenrizoContabil(bool valor)
            : base(valor, "Permitir o envio de documentos fiscais para o portal do contador")
        {
        }

        public PermitirEnvioDeArquivosFiscaisZenrizoContabil()
        {
        }
    }
}
