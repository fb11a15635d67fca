/*
 * Holds the installer's shared static state: the install configuration, the current task, the
 * systems chosen for the task and the systems detected as installed. Tarefa reads Configuracao for
 * release data, and the Instalar, Atualizar and Desinstalar tasks loop over Sistemas.
 * CarregarListaDeSistemasInstalados builds every known system with the same three services and
 * keeps those reporting Instalado. It then appends MongoDb and Sincronizador as dependents of the
 * main systems.
 */
using System.Collections.Generic;
using System.Linq;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Services
{
    public static class InstaladorBase
    {
        /// <summary>
        /// Created once with no setter, so Tarefa's reads of Release and VersaoPaf always find an
        /// instance.
        /// </summary>
        public static ConfiguracaoInstalacao Configuracao { get;  } = new ConfiguracaoInstalacao();
        public static Tarefas.Tarefa Tarefa { get; set; }
        /// <summary>
        /// Must be assigned before a task runs, because the task loops read it with no null check.
        /// </summary>
        public static IList<SistemaBase> Sistemas { get; set; }
        public static IList<SistemaBase> SistemasInstalados { get; private set; }

        public static void CarregarListaDeSistemasInstalados(IEventosDeInstalacaoService eventosDeInstalacao, IArquivoService arquivoService, IRegistroWindowsService registroWindowsService)
        {
            // Each candidate is built first and then filtered on its own Instalado flag.
            SistemasInstalados = new List<SistemaBase>
            {
                new Sistema(eventosDeInstalacao, arquivoService, registroWindowsService),
                new Servidor(eventosDeInstalacao, arquivoService, registroWindowsService),
                new MicroTerminal(eventosDeInstalacao, arquivoService, registroWindowsService),
                new ServidorSat(eventosDeInstalacao, arquivoService,registroWindowsService),
                new ServidorPosto(eventosDeInstalacao, arquivoService, registroWindowsService),
                new TerminalDeConsulta(eventosDeInstalacao, arquivoService, registroWindowsService),
                new ServidorCardapio(eventosDeInstalacao, arquivoService, registroWindowsService),
                new MasterRemote(eventosDeInstalacao, arquivoService, registroWindowsService),
                new Nfse(eventosDeInstalacao, arquivoService, registroWindowsService)
            }.Where(x => x.Instalado).ToList();

            // MongoDb is added whenever Sistema or Servidor is present, without checking its own
            // Instalado flag.
            if(SistemasInstalados.Any(x => x.Is<Sistema>() || x.Is<Servidor>()))
                SistemasInstalados.Add(new MongoDb(eventosDeInstalacao, arquivoService, registroWindowsService));

            // Sincronizador depends only on Sistema and always lands after MongoDb when both are
            // added.
            if (SistemasInstalados.Any(x => x.Is<Sistema>()))
                SistemasInstalados.Add(new Sincronizador(eventosDeInstalacao, arquivoService, registroWindowsService));
        }

    }
}
