/*
 * Configuration step that comes before the chosen task runs. It offers SAT and ECF brand lists
 * built from enum name-value pairs, plus a shortcut flag. Each setter writes the choice into the
 * matching system inside the shared InstaladorBase.Sistemas list. Avancar runs the installer task
 * selected earlier.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using LordeTia.Infraestrutura.Interfaces;
using LordeTia.Infraestrutura.Models.Sistemas;
using LordeTia.Infraestrutura.Services;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class Passo4ViewModel : BindableBase, IViewModelBase
    {
        public ICor Cor { get; }

        /// <summary>
        /// The list is rebuilt from the enum on every read.
        /// </summary>
        public IList<KeyValuePair<string, MarcaSat>> ListaMarcaSat =>
            HelperEnum.ObterParDeValores<MarcaSat>();

        public IList<KeyValuePair<string, MarcaEcf>> ListaMarcaEcf =>
            HelperEnum.ObterParDeValores<MarcaEcf>();

        public MarcaEcf MarcaEcf
        {
            get { return GetProperty(() => MarcaEcf); }
            set
            {
                // The callback pushes the brand into the shared list, but only after SetProperty
                // has stored a changed value.
                SetProperty(() => MarcaEcf, value,
                    () =>
                    {
                        // The match is on the exact type, so a subclass of Sistema is skipped. If
                        // no Sistema is present, the brand is kept only in this view model.
                        var sistema = InstaladorBase.Sistemas?.FirstOrDefault(x => x.GetType() == typeof(Sistema)) as Sistema;
                        if (sistema != null)
                            sistema.MarcaEcf = value;
                    });
            }
        }
        public MarcaSat MarcaSat
        {
            get { return GetProperty(() => MarcaSat); }
            set
            {
                SetProperty(() => MarcaSat, value,
                    () =>
                    {
                        // Same exact-type lookup, here for the SAT server. Without one, the chosen
                        // brand only lives in this property.
                        var servidorSat = InstaladorBase.Sistemas?.FirstOrDefault(x => x.GetType() == typeof(ServidorSat)) as ServidorSat;
                        if (servidorSat != null)
                            servidorSat.Marca = value;
                    });
            }
        }


        /// <summary>
        /// Each read returns a new snapshot collection, so later changes to InstaladorBase.Sistemas
        /// do not show up in a collection already bound.
        /// </summary>
        public ObservableCollection<SistemaBase> Sistemas => new ObservableCollection<SistemaBase>(
            InstaladorBase.Sistemas);

       

        public bool CriarAtalho
        {
            get { return GetProperty(() => CriarAtalho); }
            set
            {
                // A change is copied to every system in the shared list. Nothing is copied when
                // the list is null.
                SetProperty(() => CriarAtalho, value,
                    () => InstaladorBase.Sistemas?.ForEach(x => x.CriarAtalho = CriarAtalho));
            }
        }

        public bool Valido { get; set; } = true;

        public string DiretorioPadrao => ConstantesDeNomes.DiretorioPadrao;

        public Passo4ViewModel(ICor cor)
        {
            Cor = cor;
            RaisePropertyChanged(()=>DescricaoBotaoAvancar);
        }

        public string DescricaoBotaoAvancar => "Instalar";
        public void Avancar()
        {
            // Runs whichever task earlier steps stored in InstaladorBase.Tarefa. That task must
            // already be set before this step advances.
            InstaladorBase.Tarefa.Executar();
        }
    }
}
