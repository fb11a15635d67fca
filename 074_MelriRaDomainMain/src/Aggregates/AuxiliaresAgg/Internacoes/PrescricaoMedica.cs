/*
 * Holds one medical prescription inside the hospitalization aggregate as a state-only object with
 * no behaviour of its own. All values come in through the full constructor, or start at their
 * defaults through the empty one. After that, only the class itself or a subclass can change them,
 * because every setter is protected. Properties are virtual, so subclasses can override them.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    using System;
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MongoDB.Bson;

    public class PrescricaoMedica
    {

        #region Properties

        /// <summary>
        /// DataHora and InicioProcedimento are separate timestamps, and the code does not check
        /// that one comes before the other.
        /// </summary>
        public virtual DateTime DataHora { get; protected set; }

        public virtual TipoPrescricaoMedica TipoPrescricaoMedica { get; protected set; }

        public virtual FrequenciaPrescricaoMedica FrequenciaPrescricaoMedica { get; protected set; }

        /// <summary>
        /// Intervalo is a bare count whose unit is carried in IntervaloFrequenciaPrescricaoMedica.
        /// Any int is accepted, including zero or negative values.
        /// </summary>
        public virtual int Intervalo { get; protected set; }

        public virtual IntervaloFrequenciaPrescricaoMedica IntervaloFrequenciaPrescricaoMedica { get; protected set; }

        /// <summary>
        /// PorQuantoTempo works the same way: its unit lives in PorQuantoTempoPrescricaoMedica, and
        /// no range is enforced.
        /// </summary>
        public virtual int PorQuantoTempo { get; protected set; }
        
        public virtual PorQuantoTempoPrescricaoMedica PorQuantoTempoPrescricaoMedica { get; protected set; }

        public virtual DateTime InicioProcedimento { get; protected set; }

        public virtual string Medicamento { get; protected set; }

        public virtual string Procedimento { get; protected set; }

        public virtual UnidadeMedicamentoPrescricaoMedica UnidadeMedicamentoPrescricaoMedica { get; protected set; }

        /// <summary>
        /// Dose and Velocidade are decimals with no range check. Their units come from the matching
        /// enum properties.
        /// </summary>
        public virtual decimal Dose { get; protected set; }

        public virtual ViaPrescricaoMedica ViaPrescricaoMedica { get; protected set; }

       public virtual string Fluido { get; protected set; }

        public virtual EquipoPrescricaoMedica EquipoPrescricaoMedica { get; protected set; }

        public virtual UnidadeFluidoterapiaPrescricaoMedica UnidadeFluidoterapiaPrescricaoMedica { get; protected set; }

        public virtual decimal Velocidade { get; protected set; }

        public virtual VelocidadeFluidoterapiaPrescricaoMedica VelocidadeFluidoterapiaPrescricaoMedica { get; protected set; }

        public virtual string Suplemento { get; protected set; }
        
        /// <summary>
        /// Controle is a MongoDB ObjectId stored exactly as the caller supplies it.
        /// </summary>
        public virtual ObjectId Controle { get; protected set; }

        /// <summary>
        /// Execucoes holds whatever sequence the caller passed, which may be null.
        /// </summary>
        public virtual IEnumerable<Execucao> Execucoes { get; protected set; }

        /// <summary>
        /// Cancelada can only change through the constructor or a subclass, since this class has no
        /// method that updates it.
        /// </summary>
        public virtual Boolean Cancelada { get; protected set; }

        public virtual String Usuario { get; protected set; }
        #endregion

        #region Constructor

        /// <summary>
        /// Leaves every property at its default: DateTime.MinValue, null strings and collection,
        /// zero numbers, the zero-valued enum member and a default ObjectId.
        /// </summary>
        public PrescricaoMedica()
        {
        }

        /// <summary>
        /// Copies each argument straight into the matching property without any validation or
        /// normalisation.
        /// </summary>
        public PrescricaoMedica(DateTime dataHora, TipoPrescricaoMedica tipoPrescricaoMedica, FrequenciaPrescricaoMedica frequenciaPrescricaoMedica, int intervalo, IntervaloFrequenciaPrescricaoMedica intervaloFrequenciaPrescricaoMedica, int porQuantoTempo, PorQuantoTempoPrescricaoMedica porQuantoTempoPrescricaoMedica, DateTime inicioProcedimento, string medicamento, string procedimento, UnidadeMedicamentoPrescricaoMedica unidadeMedicamentoPrescricaoMedica, decimal dose, ViaPrescricaoMedica viaPrescricaoMedica, string fluido, EquipoPrescricaoMedica equipoPrescricaoMedica, UnidadeFluidoterapiaPrescricaoMedica unidadeFluidoterapiaPrescricaoMedica, decimal velocidade, VelocidadeFluidoterapiaPrescricaoMedica velocidadeFluidoterapiaPrescricaoMedica, string suplemento, ObjectId controle, IEnumerable<Execucao> execucoes,Boolean cancelada,String usuario)
        {
            DataHora = dataHora;
            TipoPrescricaoMedica = tipoPrescricaoMedica;
            FrequenciaPrescricaoMedica = frequenciaPrescricaoMedica;
            Intervalo = intervalo;
            IntervaloFrequenciaPrescricaoMedica = intervaloFrequenciaPrescricaoMedica;
            PorQuantoTempo = porQuantoTempo;
            PorQuantoTempoPrescricaoMedica = porQuantoTempoPrescricaoMedica;
            InicioProcedimento = inicioProcedimento;
            Medicamento = medicamento;
            Procedimento = procedimento;
            UnidadeMedicamentoPrescricaoMedica = unidadeMedicamentoPrescricaoMedica;
            Dose = dose;
            ViaPrescricaoMedica = viaPrescricaoMedica;
            Fluido = fluido;
            EquipoPrescricaoMedica = equipoPrescricaoMedica;
            UnidadeFluidoterapiaPrescricaoMedica = unidadeFluidoterapiaPrescricaoMedica;
            Velocidade = velocidade;
            VelocidadeFluidoterapiaPrescricaoMedica = velocidadeFluidoterapiaPrescricaoMedica;
            Suplemento = suplemento;
            Controle = controle;
            // Only the reference is kept, so later changes the caller makes to a mutable
            // collection show through Execucoes.
            Execucoes = execucoes;
            Cancelada = cancelada;
            Usuario = usuario;
        }

        #endregion
    }
}
