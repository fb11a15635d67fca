/*
 * Background task that installs each system in InstaladorBase.Sistemas, so that one failure does
 * not stop the others.
 */
using System;
using System.ComponentModel;
using System.Windows;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using MelriRa.Infrastructure.Crosscutting.RegistroSistema.Service;

namespace LordeTia.Infraestrutura.Services.Tarefas
{
    public class Instalar : Tarefa
    {
        public Instalar(IEventosDeInstalacaoService eventos, IRegistroWindowsService registroWindowsService) : 
            base(eventos, registroWindowsService)
        {
        }

        public override void ExecutarTarefa(object sender, DoWorkEventArgs doWorkEventArgs)
        {
            InstalarSistemasZenriZo();
        }

        /// <summary>
        /// Errors are handled per system: each exception shows its message and the loop moves on to
        /// the next system, so TerminouTarefa reports success even when some installs failed.
        /// </summary>
        private void InstalarSistemasZenriZo()
        {
            foreach (var sistema in  InstaladorBase.Sistemas)
            {
                try
                {
                    sistema.Instalar();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
               
            }
        }
    }   

}
