/*
 * Groups server-start and proxy settings. BackupIniciarServidor holds one flag for making a backup
 * when the server starts, while EnderecoProxy and PortaProxy wrap the proxy address text and
 * integer port with fixed labels.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public class BackupIniciarServidor
    {
        private bool gerarBackupIniciarServidor;

        public BackupIniciarServidor(bool gerarBackupIniciarServidor)
        {
            GerarBackupIniciarServidor = gerarBackupIniciarServidor;
        }

        public virtual bool GerarBackupIniciarServidor
        {
            get { return gerarBackupIniciarServidor; }
            // The setter is protected, so after construction only this class or a subclass can
            // change the flag.
            protected set { gerarBackupIniciarServidor = value; }
        }

        public BackupIniciarServidor()
        {

        }
    }

    public class EnderecoProxy : Configuracoes.Tipos.Texto
    {
        public EnderecoProxy(string valor) : base(valor, "Endereço")
        {
        }

        public EnderecoProxy() : base()
        {
        }
    }

    public class PortaProxy : Configuracoes.Tipos.Inteiro
    {
        public PortaProxy(int valor) : base(valor, "Porta")
        {
        }

        public PortaProxy() : base()
        {
        }
    }
}
