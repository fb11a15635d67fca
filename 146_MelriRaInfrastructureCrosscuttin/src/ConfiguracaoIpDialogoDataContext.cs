using System.Windows;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    /// <summary>
    /// Asks for the address of the server that this computer connects to.
    /// </summary>
    public class ConfiguracaoIpDialogoDataContext : DialogoDataContext
    {
        protected ConfiguracaoIpDialogoDataContext()
            : base("Informe o IP do servidor.", false, HorizontalAlignment.Center, true)
        {
        }

        public override string Titulo => "Configuração do servidor";

        public string Ip
        {
            get { return GetProperty(() => Ip); }
            set { SetProperty(() => Ip, value); }
        }

        /// <summary>
        /// Unlike the other builders, the instance is ready to show.
        /// </summary>
        public static ConfiguracaoIpDialogoDataContext Criar()
        {
            return new ConfiguracaoIpDialogoDataContext();
        }
    }
}
