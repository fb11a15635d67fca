/*
 * Background task that calls Atualizar on every system in InstaladorBase.Sistemas in list order;
 * an exception stops the loop and reaches TerminouTarefa as the worker error.
 */
using System.ComponentModel;
using LordeTia.Infraestrutura.Interfaces;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Services.Tarefas
{
    public class Atualizar : Tarefa
    {
        public Atualizar(IEventosDeInstalacaoService eventos, IRegistroWindowsService registroWindowsService) : 
            base(eventos, registroWindowsService)
        {
        }

        public override void ExecutarTarefa(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            foreach (var sistemasInstalado in InstaladorBase.Sistemas)
            {
                 sistemasInstalado.Atualizar();
            }
        }
    }

}
