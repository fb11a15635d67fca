/*
 * Holds the email template for the ComprovanteEntrega email configuration, adding one EmailModelo
 * reference to ConfiguracaoEmail through a virtual property.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Interface;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class ConfiguracaoEmailComprovanteEntrega : ConfiguracaoEmail
    {
        private EmailModelo _ModeloEmailComprovanteEntrega;

        public virtual EmailModelo ModeloEmailComprovanteEntrega
        {
            get
            {
                return _ModeloEmailComprovanteEntrega;
            }
            // The setter is protected, so only this class or a subclass can assign the template.
            // The parameterless constructor never sets it, so it stays null until then.
            protected set
            {
                _ModeloEmailComprovanteEntrega = value;
            }
        }

        public ConfiguracaoEmailComprovanteEntrega()
            : base()
        {

        }
    }
}
