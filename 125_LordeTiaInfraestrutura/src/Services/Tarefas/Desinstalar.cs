/*
 * Background task that calls Remover on every system in InstaladorBase.Sistemas; the first
 * exception ends the loop and is reported through TerminouTarefa.
 */
using System.ComponentModel;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Services.Tarefas
{
    public class Desinstalar : Tarefa
    {
        public Desinstalar(IEventosDeInstalacaoService eventos, IRegistroWindowsService registroWindowsService) : 
            base(eventos, registroWindowsService)
        {
        }

        public override void ExecutarTarefa(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            foreach (var sistemasInstalado in InstaladorBase.Sistemas)
            {
                sistemasInstalado.Remover();
            }
        }
    }

}
