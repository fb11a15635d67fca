/*
 * Stores the EmailModelo template for Recibo emails on top of the shared ConfiguracaoEmail
 * settings, using a private backing field behind a virtual property.
 */
using MelriRa.Infrastructure.Crosscutting.Boleto.Interface;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    public class ConfiguracaoEmailRecibo : ConfiguracaoEmail
    {
        private EmailModelo _ModeloEmailRecibo;

        public virtual EmailModelo ModeloEmailRecibo
        {
            get
            {
                return _ModeloEmailRecibo;
            }
            // Only code in this class or a subclass can replace the template. The parameterless
            // constructor never sets it, so it reads as null by default.
            protected set
            {
                _ModeloEmailRecibo = value;
            }
        }

        public ConfiguracaoEmailRecibo()
            : base()
        {

        }
    }
}
