/*
 * Form state for editing the flat slave, pump and nozzle rows of a master configuration. The user
 * fills in four numbers and picks an operating mode. AdicionarCommand then appends these as a
 * SlaveViewModel row to Slaves, and RemoverCommand drops a chosen row. Master creates an instance
 * prefilled from its saved slaves and reads Slaves back when saving. Adding is enabled only when
 * all four numbers are positive and the new row does not clash with an existing one, and Valid
 * reports whether at least one row exists.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public class ConfiguracaoSlave : BindableBase
    {
        public ConfiguracaoSlave()
        {
            // Adicionar maps the selected text back to ModoOperacaoBomba by comparing it with
            // "Bloqueada", so these strings must match that comparison.
            Slaves = new Lista<SlaveViewModel>();
            ModoOperacao = new Lista<string>();
            ModoOperacao.Adicionar("Bloqueada");
            ModoOperacao.Adicionar("Liberada");

            AdicionarCommand =
                new DelegateCommand(          Adicionar, PodeAdicionar);
            RemoverCommand =
                new DelegateCommand<SlaveViewModel>(x => Slaves.Remover(x));
        }

        /// <summary>
        /// Builds the row from the current field values, then clears the pump and both nozzle
        /// numbers. NumeroSlave and the selected mode are kept, so the next row for the same slave
        /// can reuse them.
        /// </summary>
        void Adicionar()
        {
            // Any selection other than the exact text Bloqueada, including no selection at all,
            // becomes Liberada.
            Slaves.Adicionar(new SlaveViewModel()
            {
                ModoOperacao =
                ModoOperacao.ItemSelecionado == "Bloqueada"
                    ? ModoOperacaoBomba.Bloqueada
                    : ModoOperacaoBomba.Liberada,
                NumeroSlave = NumeroSlave,
                NumeroBomba = NumeroBomba,
                NumeroBicoNoConcentrador = NumeroBicoNoConcentrador,
                NumeroBicoNoSoftware =NumeroBicoNoSoftware
            });

            NumeroBomba = 0;
            NumeroBicoNoConcentrador = 0;
            NumeroBicoNoSoftware = 0;
        }

        bool PodeAdicionar()
        {
            // Zero means unset here, so the fields cleared after an add keep the command disabled
            // until they are filled again.
            if (NumeroSlave <= 0 || NumeroBomba <= 0 || NumeroBicoNoSoftware <= 0 || NumeroBicoNoConcentrador <= 0)
                return false;

            // A concentrator nozzle number may repeat only under a different slave or pump; for
            // example, the combination slave 1, pump 2, nozzle 3 can be added just once.
            if (Slaves.Existe(x => x.NumeroSlave == NumeroSlave
                                   && x.NumeroBomba == NumeroBomba
                                   && x.NumeroBicoNoConcentrador == NumeroBicoNoConcentrador))
                return false;
            


            // The software nozzle number must be unique across all rows: if slave 1 pump 1 uses
            // software nozzle 5, then slave 2 pump 4 cannot use 5.
            if (Slaves.Existe(x => x.NumeroBicoNoSoftware == NumeroBicoNoSoftware))
                return false;

            return true;
        }
        public ICommand AdicionarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }

        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Número Slave/Mab' é obrigatório")]
        public int NumeroSlave
        {
            get { return GetProperty(() => NumeroSlave); }
            set { SetProperty(() => NumeroSlave, value); }
        }
        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Número Bomba' é obrigatório")]
        public int NumeroBomba
        {
            get { return GetProperty(() => NumeroBomba); }
            set { SetProperty(() => NumeroBomba, value); }
        }

        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Número Bico no Concentrador' é obrigatório")]
        public int NumeroBicoNoConcentrador
        {
            get { return GetProperty(() => NumeroBicoNoConcentrador); }
            set { SetProperty(() => NumeroBicoNoConcentrador, value); }
        }


        [Range(1, int.MaxValue, ErrorMessage = "O campo 'Número Bico no Software' é obrigatório")]

        public int NumeroBicoNoSoftware
        {
            get { return GetProperty(() => NumeroBicoNoSoftware); }
            set { SetProperty(() => NumeroBicoNoSoftware, value); }
        }

        public Lista<string> ModoOperacao
        {
            get { return GetProperty(() => ModoOperacao); }
            set { SetProperty(() => ModoOperacao, value); }
        }
        public Lista<SlaveViewModel> Slaves
        {
            get { return GetProperty(() => Slaves); }
            set { SetProperty(() => Slaves, value); }
        }

        /// <summary>
        /// True once at least one row exists; Master.PodeGravar requires this before saving.
        /// </summary>
        public bool Valid => Slaves.Itens.Any();
    }
}
