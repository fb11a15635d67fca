/*
 * Supplies BackupSistema with the server's concrete settings: the folder under the running
 * executable that holds each group of files, the subfolder name each group gets inside a backup,
 * the database name and password, and the action run after an automatic backup. Instances are
 * created only through Criar. Each construction overwrites a static event publisher shared by all
 * instances, which AposGerarBackup uses to report errors and results.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using MelriRa.Distributed.Wcf.Main.Events;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core;

namespace Servidor.Infra.Services
{
    public class BackupServidor : BackupSistema
    {
        /// <summary>
        /// Static because AposGerarBackup is static; every instance reports through the publisher
        /// passed to the most recent constructor call.
        /// </summary>
        private static IEventPublisher _eventPublisher;

        private BackupServidor(IEventPublisher eventPublisher, ConfiguracaoBackup configuracaoBackup) : base(configuracaoBackup)
        {
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// Recomputed on each access from the current process's main module, so every directory
        /// below follows the location the executable runs from.
        /// </summary>
        private string PastaExecutavel => Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName);

        /// <summary>
        /// Paired with NomeSubdiretorioBackupArquivos further down rather than next to it; with the
        /// executable in C:\App this resolves to C:\App\DFe.
        /// </summary>
        protected override string DiretorioArquivos => Path.Combine(PastaExecutavel, "DFe");

        protected override string DiretorioImagens => Path.Combine(PastaExecutavel, "Ecommerce", "Imagens");

        protected override string NomeSubdiretorioBackupImagens => "Imagens";

        protected override string DiretorioImagensGestaoContratos => Path.Combine(PastaExecutavel, "Contrato", "Imagens");

        protected override string NomeSubdiretorioBackupImagensGestaoContratos => "Contrato_Imagens";

        protected override string DiretorioArquivosGestaoContratos => Path.Combine(PastaExecutavel, "Contrato", "Arquivos");

        protected override string NomeSubdiretorioBackupArquivosGestaoContratos => "Contrato_Arquivos";

        protected override string DiretorioModelosGestaoContratos => Path.Combine(PastaExecutavel, "Contrato", "Modelos");

        protected override string NomeSubdiretorioBackupModelosGestaoContratos => "Contrato_Modelos";

        /// <summary>
        /// Each Diretorio property pairs with a NomeSubdiretorioBackup property, here with
        /// Imagens_DavOs; with the executable in C:\App this directory is
        /// C:\App\Anexos\Dav-os\Imagens.
        /// </summary>
        protected override string DiretorioImagensDavOs => Path.Combine(PastaExecutavel, "Anexos", "Dav-os", "Imagens");

        protected override string NomeSubdiretorioBackupImagensDavOs => "Imagens_DavOs";

        protected override string DiretorioImagensPagamento => Path.Combine(PastaExecutavel, "Anexos", "Pagamento", "Imagens");

        protected override string NomeSubdiretorioBackupImagensPagamento => "Imagens_Pagamento";

        protected override string DiretorioArquivosPagamento => Path.Combine(PastaExecutavel, "Anexos", "Pagamento", "Arquivos");

        protected override string NomeSubdiretorioBackupArquivosPagamento => "Arquivos_Pagamento";

        protected override string DiretorioImagensRecebimento => Path.Combine(PastaExecutavel, "Anexos", "Recebimento", "Imagens");

        protected override string NomeSubdiretorioBackupImagensRecebimento => "Imagens_Recebimento";

        protected override string DiretorioArquivosRecebimento => Path.Combine(PastaExecutavel, "Anexos", "Recebimento", "Arquivos");

        protected override string NomeSubdiretorioBackupArquivosRecebimento => "Arquivos_Recebimento";

        protected override string DiretorioArquivosHospedagem => Path.Combine(PastaExecutavel, "Anexos", "Hospedagens", "Arquivos");

        protected override string NomeSubdiretorioBackupArquivosHospedagem => "Arquivos_Hospedagem";

        /// <summary>
        /// For Hospedagem and Pessoa the subfolder names sit between or before the directory paths,
        /// so match pairs by name, not by position.
        /// </summary>
        protected override string NomeSubdiretorioBackupImagensHospedagem => "Imagens_Hospedagem";

        protected override string DiretorioImagensHospedagem => Path.Combine(PastaExecutavel, "Anexos", "Hospedagens", "Imagens");

        protected override string DiretorioArquivosPessoa => Path.Combine(PastaExecutavel, "Anexos", "Pessoas", "Arquivos");

        protected override string NomeSubdiretorioBackupArquivosPessoa => "Arquivos_Pessoa";

        protected override string NomeSubdiretorioBackupImagensPessoa => "Imagens_Pessoa";

        protected override string DiretorioImagensPessoa => Path.Combine(PastaExecutavel, "Anexos", "Pessoas", "Imagens");

        protected override string DiretorioImagensObjeto => Path.Combine(PastaExecutavel, "Objetos", "Imagens");

        protected override string NomeSubdiretorioBackupImagensObjeto => "Imagens_Objeto";

        protected override string DiretorioArquivosObjeto => Path.Combine(PastaExecutavel, "Objetos", "Arquivos");

        protected override string NomeSubdiretorioBackupArquivosObjeto => "Arquivos_Objeto";

        protected override string NomeSubdiretorioBackupArquivos => "DocumentosFiscaisEletronicos";

        protected override string NomeSubdiretorioBackupDados => "Dados";

        /// <summary>
        /// The database name and password come from shared helpers, not from the ConfiguracaoBackup
        /// passed in.
        /// </summary>
        protected override string NomeBaseDados => Util<string>.GetDefaultMongoDbDatabaseName();

        protected override string SenhaBaseDados => DatabaseUtil.DefaultPass;

        protected override bool CopiarArquivosAntesGerarBackup => false;

        /// <summary>
        /// Exposes AposGerarBackup as the action that receives the finished automatic-backup task,
        /// whose result is a sequence of strings.
        /// </summary>
        protected override System.Action<Task<IEnumerable<string>>> AcaoAposGerarBackupAutomatico => AposGerarBackup;

        private static void AposGerarBackup(Task<IEnumerable<string>> task)
        {
            // A faulted task publishes only the innermost exception's message and never reads
            // Result, which would throw on a faulted task.
            if (task.IsFaulted)
            {
                _eventPublisher.Publish(new MostrarErroEvent($"Falha ao gerar backup automático. {HelperException.GetLastException(task.Exception).Message}"));
                return;
            }

            // The same result feeds both messages, so one run can publish both an error event and
            // a success message; each is published only when non-empty.
            var mesangemErro = ObterMensagemErro(task.Result);
            if (!string.IsNullOrEmpty(mesangemErro))
            {
                _eventPublisher.Publish(new MostrarErroEvent(mesangemErro));
            }

            var mensagem = ObterMensagem(task.Result, "Backup automático gerado em\n");
            if (!string.IsNullOrEmpty(mensagem))
            {
                _eventPublisher.Publish(new MostrarMensagemEvent(mensagem));
            }
        }

        /// <summary>
        /// The only way to construct an instance, since the constructor is private; each call also
        /// replaces the shared static publisher.
        /// </summary>
        public static BackupServidor Criar(IEventPublisher eventPublisher, ConfiguracaoBackup configuracaoBackup)
        {
            return new BackupServidor(eventPublisher, configuracaoBackup);
        }
    }
}
