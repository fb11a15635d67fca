/*
 * Holds shift data (user, opening and closing times, TurnoDto) in an immutable form. Each Com*
 * method returns a new ItemTurno that copies every other field, so setters can be chained from
 * Criar without changing earlier instances.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    using System;

    using DevExpress.Mvvm;

    using MelriRa.Application.Main.Dto.Auxiliares.Turnos;

    public class ItemTurno : BindableBase
    {
        private ItemTurno()
        {
        }

        private ItemTurno(string usuario, DateTime dataAbertura, DateTime dataFechamento, TurnoDto turno)
        {
            Usuario = usuario;
            DataAbertura = dataAbertura;
            DataFechamento = dataFechamento;
            Turno = turno;
        }

        public string Usuario { get; protected set; }

        public DateTime DataAbertura { get; protected set; }

        public DateTime DataFechamento { get; protected set; }

        public TurnoDto Turno { get; protected set; }

        /// <summary>
        /// Starts with a null user, null TurnoDto and DateTime.MinValue for both dates until the
        /// Com* calls fill them.
        /// </summary>
        public static ItemTurno Criar()
        {
            return new ItemTurno();
        }

        /// <summary>
        /// Because a new instance is returned, the caller must keep the result; calling this and
        /// ignoring the return leaves the original unchanged.
        /// </summary>
        public ItemTurno ComUsuario(string usuario)
        {
            return new ItemTurno(usuario, DataAbertura, DataFechamento, Turno);
        }
        public ItemTurno ComDataAbertura(DateTime dataAbertura)
        {
            return new ItemTurno(Usuario, dataAbertura, DataFechamento, Turno);
        }
        public ItemTurno ComDataFechamento(DateTime dataFechamento)
        {
            return new ItemTurno(Usuario, DataAbertura, dataFechamento, Turno);
        }
        public ItemTurno ComTurno(TurnoDto turno)
        {
            return new ItemTurno(Usuario, DataAbertura, DataFechamento, turno);
        }
    }
}
