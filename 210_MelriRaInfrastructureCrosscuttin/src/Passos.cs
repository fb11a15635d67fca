/*
 * Tracks the position in a fixed sequence of MtPasso steps. It supports moving forward and back,
 * jumping to the step flagged principal, and a timed detour to a message step. After the interval,
 * a System.Timers.Timer handler restores the saved position from a thread-pool thread.
 */
using System;
using System.Linq;
using System.Timers;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.MicroTerminal.Classes
{
    public class Passos
    {
        private readonly MtPasso[] _listaPassos;
        private int _indice;
        private Timer _timer;
        private int _indiceAnteriorMensagem;

        public Passos(System.Collections.Generic.IEnumerable<MtPasso> passos)
        {
            _listaPassos = passos.ToArray();
            ReiniciarPassos();
        }

        public MtPasso Corrente { get { return _listaPassos[_indice]; } }
       
        public void ReiniciarPassos()
        {
            _indice = 0;
            foreach (var passo in _listaPassos)
                passo.Reset();
        }

        public void PosicionarPassoPrincipal()
        {
            // Yields -1 when no step is flagged principal, after which Corrente throws.
            _indice = Array.FindIndex(_listaPassos, p => p.PassoPrincipal == true);
        }
      
        public void Proximo()
        {
            // Stays on the last step rather than moving past it. Landing on a message step
            // redirects to the principal step.
            if (_indice < _listaPassos.Length - 1)
                _indice++;

            if(Corrente is MtPassoMensagem)
                PosicionarPassoPrincipal();
        }

        public void Anterior()
        {
            Corrente.Reset();
            if (_indice == 0)
                return;

            _indice--;
            Corrente.Reset();
            // Recurses so that consecutive automatic product steps are all skipped. Recursion ends
            // at index 0, where the step is reset and left in place.
            if(Corrente is MtPassoProdutoAutomatico)
                Anterior();
        }

        public bool Ultimo { get { return _indice == _listaPassos.Length - 1 && !(_listaPassos[_indice] is MtPassoMensagem); } }

        public bool Primeiro { get { return _indice == 0; } }

        public void PosicionarPassoMensagem(int intervalo = 3000)
        {
            // Leaving an automatic product step saves the index of the first step whose exact type
            // is MtPassoProduto, not the automatic step itself.
            _indiceAnteriorMensagem = Corrente is MtPassoProdutoAutomatico ? Array.FindIndex(_listaPassos, p => p.IsExactlyObject<MtPassoProduto>()) : _indice;

            _indice = Array.FindIndex(_listaPassos, p => p is MtPassoMensagem);
            _timer = new Timer { Interval = intervalo };
            _timer.Elapsed += TimerOnElapsed;
            _timer.Start();
        }

        private void TimerOnElapsed(object sender, ElapsedEventArgs elapsedEventArgs)
        {
            _timer.Elapsed -= TimerOnElapsed;
            _timer.Stop();
            _indice = _indiceAnteriorMensagem;
        }
    }
}
