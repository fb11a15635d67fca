/*
 * Abstract communication option that owns a tree of slaves, each with pumps and nozzles, and lets
 * the user edit that tree through a flat form. Adicionar flattens the tree into a
 * ConfiguracaoSlave held in Ficha, with one row per nozzle, and sets IsFicha. Gravar regroups
 * those rows by slave and pump to rebuild Slaves, while Voltar discards the form. IsFicha gates
 * the commands: adding works only while no form is open, and saving or going back only while one
 * is. The configuration constructor preloads Slaves from a saved XmlMaster.
 */
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace MelriRa.Other.PostoService.Infraestrutura.Types
{
    public abstract class Master:TipoComunicacao
    {
        /// <summary>
        /// configuracaoPosto must not be null. When its saved type is not an XmlMaster, Slaves
        /// stays empty; otherwise the saved slaves are passed to Slaves.
        /// </summary>
        public Master(ConfiguracaoPosto configuracaoPosto):this()
        {
            var masterValidar = configuracaoPosto.TipoComunicacao as XmlMaster;
            if (masterValidar == null)return;
            Slaves.Adicionar(masterValidar.Slaves);
        }

        /// <summary>
        /// Every constructor path runs this one, so Slaves and all four commands are always
        /// created.
        /// </summary>
        public Master()
        {
            Slaves = new Lista<Slave>();

            // Opening the form is allowed only while none is open, and going back only while one
            // is.
            AdicionarCommand = new DelegateCommand(Adicionar, () => IsFicha==false);

            VoltarCommand = new DelegateCommand(Voltar, () => IsFicha);
            GravarCommand = new DelegateCommand(Gravar, PodeGravar);
            RemoverCommand = new DelegateCommand<Slave>(x => Slaves.Remover(x));
        }

        /// <summary>
        /// Saving needs an open form with at least one row; the null check covers Ficha having been
        /// cleared by Voltar or Gravar.
        /// </summary>
        private bool PodeGravar()
        {
            return IsFicha && Ficha.IsNotNull()&& Ficha.Valid;
        }

        void Voltar()
        {
            Ficha = null;
            IsFicha = false;
        }
        /// <summary>
        /// Ficha is rebuilt from the saved tree each time, so edits dropped with Voltar do not
        /// carry over. For example, slave 1 with pump 2 holding nozzles (3,7) and (4,8) yields two
        /// rows, 1/2/3/7 and 1/2/4/8, both with slave 1's mode.
        /// </summary>
        void Adicionar()
        {
            Ficha = new ConfiguracaoSlave();

            foreach (var slave in Slaves.Itens)
            {
                foreach (var bomba in slave.Bombas)
                {
                    foreach (var bico in bomba.Bicos)
                    {
                        Ficha.Slaves.Adicionar(new SlaveViewModel()
                        {
                            ModoOperacao =slave.ModoOperacao,
                            NumeroSlave = slave.NumeroSlave,
                            NumeroBomba = bomba.Numero,
                            NumeroBicoNoConcentrador = bico.NumeroNoConcentrador,
                            NumeroBicoNoSoftware = bico.NumeroNoSoftware
                        });
                    }
                    
                }
                
            }
            IsFicha = true;
        }

        /// <summary>
        /// Rebuilds Slaves from the flat rows, grouping them by slave and then by pump. For
        /// example, rows 1/2/3/7, 1/2/4/8 and 5/1/1/9 give slave 1 with pump 2 (nozzles 3→7 and
        /// 4→8) and slave 5 with pump 1 (nozzle 1→9). Slaves and pumps appear in the order of their
        /// first row.
        /// </summary>
        void Gravar()
        {
            // The query is deferred and runs during the loop below over Ficha's current rows; the
            // Where on yg matches every row of its pump group.
            var model = Ficha.Slaves.Itens.GroupBy(x => new { NumeroSlave = x.NumeroSlave }).Select(xg =>new {
                slave = xg.Key.NumeroSlave,
                bombas = Ficha.Slaves.Itens.Where(z => z.NumeroSlave == xg.Key.NumeroSlave).GroupBy(y => new { NumeroBomba = y.NumeroBomba })
                                             .Select(yg => new {
                                                 bomba = yg.Key.NumeroBomba,
                                                 bicos = yg.Where(b => b.NumeroBomba == yg.Key.NumeroBomba)
                                             })
            });

            // Clearing first loses nothing, because the query reads Ficha and not Slaves.
            Slaves.Limpar();

            foreach (var slavevm in model)
            {
                // A slave's operating mode comes from its first row, and different modes on later
                // rows of that slave are ignored.
                var slave = new Slave(slavevm.slave, Ficha.Slaves.Itens.FirstOrDefault(x=> x.NumeroSlave== slavevm.slave).ModoOperacao);


                foreach (var bombavm in slavevm.bombas)
                {

                    var bomba = new Bomba(bombavm.bomba);
                    foreach (var bicovm in bombavm.bicos)
                        bomba.Bicos.Add(new Bico(bicovm.NumeroBicoNoConcentrador,bicovm.NumeroBicoNoSoftware));

                    slave.Bombas.Add(bomba);
                }
                Slaves.Adicionar(slave);
            }
            // Closing the form enables adding again and disables saving and going back.
            Ficha = null;
            IsFicha = false;
        }

        public bool IsFicha
        {
            get { return GetProperty(() => IsFicha); }
            set { SetProperty(() => IsFicha, value); }
        }
        public ConfiguracaoSlave Ficha
        {
            get { return GetProperty(() => Ficha); }
            set { SetProperty(() => Ficha, value); }
        }

        public Lista<Slave> Slaves
        {
            get { return GetProperty(() => Slaves); }
            set { SetProperty(() => Slaves, value); }
        }

        public ICommand AdicionarCommand { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand RemoverCommand { get; set; }
        public ICommand VoltarCommand { get; set; }
        public override string Descricao => "Master";
    }
}
