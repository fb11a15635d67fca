/*
 * Holds a weekday and the start and end times when a promotion applies. Instances start from Criar
 * and are set up through chained Com calls. Each Com call writes one value into the current
 * object, then returns a new copy built from all three values, so the next call in the chain works
 * on that copy.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Promocoes
{
    /// <summary>
    /// Dia da semana, horário de vigência da promoção
    /// </summary>
    public class DiaPromocao
    {
        public virtual System.DayOfWeek Dia { get; protected set; }

        public virtual System.DateTime HoraVigenciaInicial { get; protected set; }

        public virtual System.DateTime HoraVigenciaFinal { get; protected set; }

        #region Constructors

        /// <summary>
        /// Only Criar reaches this constructor, so Dia starts as Sunday and both times start as
        /// default DateTime values.
        /// </summary>
        private DiaPromocao()
        {
        }

        public DiaPromocao(System.DayOfWeek dia, System.DateTime horaVigenciaInicial, System.DateTime horaVigenciaFinal)
        {
            this.Dia = dia;
            this.HoraVigenciaInicial = horaVigenciaInicial;
            this.HoraVigenciaFinal = horaVigenciaFinal;
        }

        public static DiaPromocao Criar()
        {
            return new DiaPromocao();
        }

        #endregion Constructors

        #region Methods

        public virtual DiaPromocao ComDia(System.DayOfWeek dayOfWeek)
        {
            // This changes the receiver as well as returning a copy, so a caller holding the
            // earlier instance also sees the new day.
            this.Dia = dayOfWeek;
            return this.Build();
        }

        public virtual DiaPromocao ComHoraVigenciaInicial(System.DateTime horaVigenciaInicial)
        {
            this.HoraVigenciaInicial = horaVigenciaInicial;
            return this.Build();
        }

        public virtual DiaPromocao ComHoraVigenciaFinal(System.DateTime horaVigenciaFinal)
        {
            this.HoraVigenciaFinal = horaVigenciaFinal;
            return this.Build();
        }

        public virtual DiaPromocao Build()
        {
            // Copies the three current values through the public constructor, which accepts them
            // without any check.
            return new DiaPromocao(this.Dia, this.HoraVigenciaInicial, this.HoraVigenciaFinal);
        }

        #endregion Methods
    }
}
