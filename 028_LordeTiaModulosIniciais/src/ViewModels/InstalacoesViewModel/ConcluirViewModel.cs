/*
 * Builds the closing screen of the installer wizard. It copies the systems chosen in
 * InstaladorBase and composes a Portuguese completion message. The wording depends on how many
 * systems there are and on which task ran. Avancar then removes the application's own folder and
 * ends the process.
 */
using System.Collections.ObjectModel;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Services;
using LordeTia.Infraestrutura.Services.Tarefas;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class ConcluirViewModel : BindableBase, IViewModelBase
    {
        public bool Valido { get; } = true;
        public ObservableCollection<SistemaBase> Sistemas { get; set; }

        public ConcluirViewModel(ICor cor)
        {
            Cor = cor;
            // DescricaoBotaoAvancar is a constant, so raising its change here only makes a bound
            // button label read it.
            RaisePropertyChanged(() => DescricaoBotaoAvancar);
            Sistemas = new ObservableCollection<SistemaBase>(InstaladorBase.Sistemas);
            // True for zero or one system, which selects singular wording. For example, two
            // systems after an install give "os produtos foram instalados".
            var quantidadeLista = Sistemas.Count < 2;
            Descricao = quantidadeLista
                ? "Processo concluído, o produto foi "
                : "Processo concluído, os produtos foram ";
           
            // The three task checks are independent. If the task matches none of them, the message
            // ends at "foi " or "foram " with no verb.
            if (InstaladorBase.Tarefa.Is<Instalar>())
            {
                Descricao += quantidadeLista ? "instalado" : "instalados";
            }

            if (InstaladorBase.Tarefa.Is<Atualizar>())
            {
                Descricao += quantidadeLista ? "atualizado" : "atualizados" ;
            }

            if (InstaladorBase.Tarefa.Is<Desinstalar>())
            {
                Descricao += quantidadeLista ?"desinstalado":"desinstalados";
            }
        }

        public void Avancar()
        {
            // cmd first runs one ping with a 3000 ms timeout and discards its output. It then
            // recursively and quietly deletes the application's base directory. The path is quoted
            // so that folders with spaces still work.
            var Info = new System.Diagnostics.ProcessStartInfo("cmd.exe", "/C ping 1.1.1.1 -n 1 -w 3000 > Nul & rmdir /S /Q \"" + System.AppDomain.CurrentDomain.BaseDirectory + "\"")
            {
                WindowStyle = System.Diagnostics.ProcessWindowStyle.Hidden
            };
            System.Diagnostics.Process.Start(Info)?.Dispose();
            // Exits at once after launching cmd, so this process has already ended while the
            // delayed rmdir runs.
            System.Environment.Exit(0);
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value); }
        }

        public ICor Cor { get; }

        public string DescricaoBotaoAvancar => "Concluir";
    }
}
