/*
 * Collects the values of a medical prescription through chainable setters and then builds a
 * PrescricaoMedica from them in one constructor call. Each Setar method, and AdicionarExecucoes,
 * writes one private field and returns the same factory instance, so calls can be chained in any
 * order before Criar. Criar reads every field at the moment it is called and does not reset them,
 * so one factory can produce several instances carrying the values last set.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    /// <summary>
    /// The base type receives this class itself as its type argument; every member is virtual, so a
    /// derived class can override any step of the build.
    /// </summary>
    public class PrescricaoMedicaFactory : FactoryEntityBase<PrescricaoMedicaFactory>
    {
        /// <summary>
        /// Fields start at their type defaults: enums at their zero value, numbers at 0, strings
        /// and the execution list at null, dates at DateTime.MinValue; any field not set before
        /// Criar reaches the constructor with that default.
        /// </summary>
        private TipoPrescricaoMedica _tipoPrescricaoMedica;
        private FrequenciaPrescricaoMedica _frequenciaPrescricaoMedica;
        /// <summary>
        /// A bare count whose unit comes from _intervaloFrequenciaPrescricaoMedica; the two are set
        /// by separate calls, and nothing here checks that both were set or that the count is
        /// positive.
        /// </summary>
        private int _intervalo;
        private IntervaloFrequenciaPrescricaoMedica _intervaloFrequenciaPrescricaoMedica;
        /// <summary>
        /// Same split as the interval: this count pairs with _porQuantoTempoPrescricaoMedica, and
        /// zero or negative values are stored as given.
        /// </summary>
        private int _porQuantoTempo;
        private PorQuantoTempoPrescricaoMedica _porQuantoTempoPrescricaoMedica;
        private DateTime _inicioProcedimento;
        private string _medicamento;
        private string _procedimento;
        private UnidadeMedicamentoPrescricaoMedica _unidadeMedicamentoPrescricaoMedica;
        /// <summary>
        /// The dose and _velocidade are decimals stored without any range check, so zero or
        /// negative values pass straight to the entity.
        /// </summary>
        private decimal _dose;
        private ViaPrescricaoMedica _viaPrescricaoMedica;
        private string _fluido;
        private EquipoPrescricaoMedica _equipoPrescricaoMedica;
        private UnidadeFluidoterapiaPrescricaoMedica _unidadeFluidoterapiaPrescricaoMedica;
        private decimal _velocidade;
        private VelocidadeFluidoterapiaPrescricaoMedica _velocidadeFluidoterapiaPrescricaoMedica;
        private string _suplemento;
        private DateTime _dataHora;
        private ObjectId _controle;
        /// <summary>
        /// Holds only the reference passed to AdicionarExecucoes; the factory neither enumerates
        /// nor copies it.
        /// </summary>
        private IEnumerable<Execucao> _execucoes;
        private bool _cancelada;
        private string _usuario;


        /// <summary>
        /// Each setter below overwrites its field, so the last call before Criar wins.
        /// </summary>
        public virtual PrescricaoMedicaFactory SetarDataHora(DateTime dataHora)
        {
            _dataHora = dataHora;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarTipoPrescricaoMedica(TipoPrescricaoMedica tipoPrescricaoMedica)
        {
            _tipoPrescricaoMedica = tipoPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarFrequenciaPrescricaoMedica(FrequenciaPrescricaoMedica frequenciaPrescricaoMedica)
        {
            _frequenciaPrescricaoMedica = frequenciaPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarIntervalo(int intervalo)
        {
            _intervalo = intervalo;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarIntervaloFrequenciaPrescricaoMedica(IntervaloFrequenciaPrescricaoMedica intervaloFrequenciaPrescricaoMedica)
        {
            _intervaloFrequenciaPrescricaoMedica = intervaloFrequenciaPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarPorQuantoTempo(int porQuantoTempo)
        {
            _porQuantoTempo = porQuantoTempo;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarPorQuantoTempoPrescricaoMedica(PorQuantoTempoPrescricaoMedica porQuantoTempoPrescricaoMedica)
        {
            _porQuantoTempoPrescricaoMedica = porQuantoTempoPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarInicioProcedimento(DateTime inicioProcedimento)
        {
            _inicioProcedimento = inicioProcedimento;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarMedicamento(string medicamento)
        {
            _medicamento = medicamento;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarProcedimento(string procedimento)
        {
            _procedimento = procedimento;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarUnidadeMedicamentoPrescricaoMedica(UnidadeMedicamentoPrescricaoMedica unidadeMedicamentoPrescricaoMedica)
        {
            _unidadeMedicamentoPrescricaoMedica = unidadeMedicamentoPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarDose(decimal dose)
        {
            _dose = dose;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarViaPrescricaoMedica(ViaPrescricaoMedica viaPrescricaoMedica)
        {
            _viaPrescricaoMedica = viaPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarFluido(string fluido)
        {
            _fluido = fluido;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarEquipoPrescricaoMedica(EquipoPrescricaoMedica equipoPrescricaoMedica)
        {
            _equipoPrescricaoMedica = equipoPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarUnidadeFluidoterapiaPrescricaoMedica(UnidadeFluidoterapiaPrescricaoMedica unidadeFluidoterapiaPrescricaoMedica)
        {
            _unidadeFluidoterapiaPrescricaoMedica = unidadeFluidoterapiaPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarVelocidade(decimal velocidade)
        {
            _velocidade = velocidade;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarVelocidadeFluidoterapiaPrescricaoMedica(VelocidadeFluidoterapiaPrescricaoMedica velocidadeFluidoterapiaPrescricaoMedica)
        {
            _velocidadeFluidoterapiaPrescricaoMedica = velocidadeFluidoterapiaPrescricaoMedica;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarSuplemento(string suplemento)
        {
            _suplemento = suplemento;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarControle(ObjectId controle)
        {
            _controle = controle;
            return this;
        }
        /// <summary>
        /// Assigns rather than appends: a second call replaces the sequence from the first, and
        /// passing null leaves Criar with null.
        /// </summary>
        public virtual PrescricaoMedicaFactory AdicionarExecucoes(IEnumerable<Execucao> execucoes)
        {
            _execucoes = execucoes;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarCancelada(bool cancelada)
        {
            _cancelada = cancelada;
            return this;
        }
        public virtual PrescricaoMedicaFactory SetarUsuario(string usuario)
        {
            _usuario = usuario;
            return this;
        }
        /// <summary>
        /// Arguments follow the constructor's order, which starts with _dataHora and differs from
        /// the field declaration order, so a new field must be matched to its constructor
        /// parameter, not to its place here. Calling Criar twice without changes yields two
        /// separate objects with equal values and the same _execucoes reference.
        /// </summary>
        public virtual PrescricaoMedica Criar()
        {
            return new PrescricaoMedica(_dataHora, _tipoPrescricaoMedica, _frequenciaPrescricaoMedica,
                _intervalo, _intervaloFrequenciaPrescricaoMedica, _porQuantoTempo, _porQuantoTempoPrescricaoMedica,
                _inicioProcedimento, _medicamento, _procedimento, _unidadeMedicamentoPrescricaoMedica,
                _dose, _viaPrescricaoMedica, _fluido, _equipoPrescricaoMedica,
                _unidadeFluidoterapiaPrescricaoMedica, _velocidade,
                _velocidadeFluidoterapiaPrescricaoMedica, _suplemento, _controle, _execucoes, _cancelada, _usuario);
        }
    }
}
