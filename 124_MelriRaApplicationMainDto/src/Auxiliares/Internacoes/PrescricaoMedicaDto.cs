/*
 * Holds one medical prescription as a serializable data object and renders it as a single line of
 * Portuguese text through Resumo. Scalar and enum properties start at fixed defaults, and every
 * string or sequence setter rejects null, so Resumo and callers can read them without null checks.
 * Resumo picks one of nine sentence templates from the prescription type and frequency, filling in
 * plural-aware unit words and enum descriptions from RetornarDescricao. PrescricaoMedicaDtoNull is
 * a null-object subclass whose getters return fixed values regardless of what is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    /// <summary>
    /// KnownType registers the null subtype so a DataContractSerializer accepts it wherever
    /// PrescricaoMedicaDto is the declared type.
    /// </summary>
    [KnownType(typeof (PrescricaoMedicaDtoNull))]
    public class PrescricaoMedicaDto
    {
        /// <summary>
        /// The default is read from DateTime.Now when the instance is constructed, so a new
        /// prescription carries its local creation time until it is overwritten.
        /// </summary>
        public virtual DateTime DataHora { get; set; } = DateTime.Now;
        public virtual TipoPrescricaoMedica TipoPrescricaoMedica { get; set; } = TipoPrescricaoMedica.Procedimento;

        public virtual FrequenciaPrescricaoMedica FrequenciaPrescricaoMedica { get; set; } =
            FrequenciaPrescricaoMedica.Continua;

        /// <summary>
        /// Intervalo pairs with IntervaloFrequenciaPrescricaoMedica; Resumo uses the plural unit
        /// word only for values greater than 1, so 0 and 1 both read as singular, e.g. "a cada 1
        /// hora".
        /// </summary>
        public virtual int Intervalo { get; set; }

        public virtual IntervaloFrequenciaPrescricaoMedica IntervaloFrequenciaPrescricaoMedica { get; set; } =
            IntervaloFrequenciaPrescricaoMedica.Hora;

        /// <summary>
        /// PorQuantoTempo pairs with PorQuantoTempoPrescricaoMedica in the same way: 2 with Dia
        /// reads "por 2 dias", while 1 reads "por 1 dia".
        /// </summary>
        public virtual int PorQuantoTempo { get; set; }

        public virtual PorQuantoTempoPrescricaoMedica PorQuantoTempoPrescricaoMedica { get; set; } =
            PorQuantoTempoPrescricaoMedica.Hora;

        public virtual DateTime InicioProcedimento { get; set; } = DateTime.Now;

        #region Medicamento / Procedimento

        /// <summary>
        /// Each string backing field starts empty and its setter throws ArgumentNullException on
        /// null, so the property is never null; Resumo treats an empty value as not filled in.
        /// </summary>
        private string medicamento = string.Empty;

        public virtual string Medicamento
        {
            get { return medicamento; }
            set { medicamento = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private string procedimento = string.Empty;

        public virtual string Procedimento
        {
            get { return procedimento; }
            set { procedimento = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public virtual UnidadeMedicamentoPrescricaoMedica UnidadeMedicamentoPrescricaoMedica { get; set; }
            = UnidadeMedicamentoPrescricaoMedica.Comprimido;

        /// <summary>
        /// Dose feeds both the medication and the fluid parts of Resumo; a value of 0 or less drops
        /// the dose text entirely.
        /// </summary>
        public virtual decimal Dose { get; set; }
        public virtual ViaPrescricaoMedica ViaPrescricaoMedica { get; set; } = ViaPrescricaoMedica.OporalJejuno;

        #endregion

        #region Fluidoterapia

        private string fluido = string.Empty;

        public virtual string Fluido
        {
            get { return fluido; }
            set { fluido = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public virtual EquipoPrescricaoMedica EquipoPrescricaoMedica { get; set; } = EquipoPrescricaoMedica.Microgotas;

        public virtual UnidadeFluidoterapiaPrescricaoMedica UnidadeFluidoterapiaPrescricaoMedica { get; set; }
            = UnidadeFluidoterapiaPrescricaoMedica.Gotejamento;

        /// <summary>
        /// Velocidade is printed as it is in every fluid summary, with no test for zero.
        /// </summary>
        public virtual decimal Velocidade { get; set; }

        public virtual VelocidadeFluidoterapiaPrescricaoMedica VelocidadeFluidoterapiaPrescricaoMedica { get; set; }
            = VelocidadeFluidoterapiaPrescricaoMedica.MicrogotasPorMinuto;

        private string suplemento = string.Empty;

        public virtual string Suplemento
        {
            get { return suplemento; }
            set { suplemento = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        #endregion

        private string controle = string.Empty;

        public virtual string Controle
        {
            get { return controle; }
            set { controle = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        private string usuario = string.Empty;

        public virtual string Usuario
        {
            get { return usuario; }
            set { usuario = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        /// <summary>
        /// Enumerable.Empty of ExecucaoDtoNull is assignable here through IEnumerable covariance,
        /// so the default is an empty, non-null sequence.
        /// </summary>
        private IEnumerable<ExecucaoDto> execucoes = Enumerable.Empty<ExecucaoDtoNull>();

        public virtual IEnumerable<ExecucaoDto> Execucoes
        {
            get { return execucoes; }
            set { execucoes = value ?? throw new ArgumentNullException(nameof(value)); }
        }

        public virtual bool Cancelada { get; set; } = false;

        /// <summary>
        /// Builds the text in two stages: first it prepares optional fragments and unit words from
        /// the current field values, then it nests a switch on type and frequency to choose the
        /// template.
        /// </summary>
        public virtual string Resumo
        {
            get
            {
                // Unit word for the repeat interval; any enum value other than Hora or Dia leaves
                // it empty, so only the number is printed.
                var intervaloDescricao = string.Empty;
                switch (IntervaloFrequenciaPrescricaoMedica)
                {
                    case IntervaloFrequenciaPrescricaoMedica.Hora:
                        intervaloDescricao = Intervalo > 1 ? "horas" : "hora";
                        break;
                    case IntervaloFrequenciaPrescricaoMedica.Dia:
                        intervaloDescricao = Intervalo > 1 ? "dias" : "dia";
                        break;
                }
                // Besides Hora and Dia, Vez counts repetitions, e.g. PorQuantoTempo 3 with Vez
                // reads "por 3 vezes".
                var porQuantoTempoDescricao = string.Empty;
                switch (PorQuantoTempoPrescricaoMedica)
                {
                    case PorQuantoTempoPrescricaoMedica.Hora:
                        porQuantoTempoDescricao = PorQuantoTempo > 1 ? "horas" : "hora";
                        break;
                    case PorQuantoTempoPrescricaoMedica.Dia:
                        porQuantoTempoDescricao = PorQuantoTempo > 1 ? "dias" : "dia";
                        break;
                    case PorQuantoTempoPrescricaoMedica.Vez:
                        porQuantoTempoDescricao = PorQuantoTempo > 1 ? "vezes" : "vez";
                        break;
                }
                // Each optional fragment carries its own trailing comma, so an empty field drops
                // out together with its separator; a blank Procedimento makes the result begin
                // with " a cada".
                var procedimentoDescricao = string.IsNullOrEmpty(Procedimento) ? "" : $"{Procedimento},";
                var medicamentoDescrica = string.IsNullOrEmpty(Medicamento) ? "" : $"{Medicamento},";
                var fluidoDescricao = string.IsNullOrEmpty(Fluido) ? "" : $"{Fluido},";
                // Both dose fragments test the same Dose value but name different unit enums;
                // which one appears depends only on the branch chosen below.
                var doseMedicamentoDescricao = Dose > 0
                    ? $"{Dose} {UnidadeMedicamentoPrescricaoMedica.RetornarDescricao()},"
                    : "";
                var doseFluido = Dose > 0
                    ? $"{Dose} {UnidadeFluidoterapiaPrescricaoMedica.RetornarDescricao()},"
                    : "";
                // The supplement fragment starts with a space because the templates place it
                // directly after a comma.
                var suplementoDescricao = string.IsNullOrEmpty(Suplemento) ? "" : $" (Suplemento: {Suplemento}),";
                // Worked example: type Procedimento, frequency Continua, Procedimento "Curativo",
                // Intervalo 8 with Hora and PorQuantoTempo 2 with Dia yields "Curativo, a cada 8
                // horas, por 2 dias, iniciando em " followed by InicioProcedimento.
                switch (TipoPrescricaoMedica)
                {
                    case TipoPrescricaoMedica.Procedimento:
                        switch (FrequenciaPrescricaoMedica)
                        {
                            case FrequenciaPrescricaoMedica.Continua:
                                // The format "dd/MM/yyyy HH:mm" uses a 24-hour clock, and '/' and
                                // ':' are replaced by the current culture's date and time
                                // separators.
                                return $"{procedimentoDescricao} a cada {Intervalo} {intervaloDescricao}, por {PorQuantoTempo} {porQuantoTempoDescricao}, iniciando em {InicioProcedimento:dd/MM/yyyy HH:mm}";
                            case FrequenciaPrescricaoMedica.Aprazado:
                                // Aprazado ignores Intervalo and PorQuantoTempo and always states
                                // a single execution at InicioProcedimento.
                                return $"{procedimentoDescricao} efetuar em {InicioProcedimento:dd/MM/yyyy HH:mm}, apenas 1 vez";
                            case FrequenciaPrescricaoMedica.NecessarioSe:
                                // NecessarioSe prints no timing at all, only the item and "quando
                                // necessário".
                                return $"{procedimentoDescricao} quando necessário";
                        }
                        break;
                    case TipoPrescricaoMedica.Medicamento:
                        switch (FrequenciaPrescricaoMedica)
                        {
                            case FrequenciaPrescricaoMedica.Continua:
                                // Medication templates put the name, dose with its unit and route
                                // first, then the same timing wording used for procedures.
                                return $"{medicamentoDescrica} {doseMedicamentoDescricao} via {ViaPrescricaoMedica.RetornarDescricao()}, a cada {Intervalo} {intervaloDescricao}, por {PorQuantoTempo} {porQuantoTempoDescricao}, " +
                                       $"iniciando em {InicioProcedimento:dd/MM/yyyy HH:mm}";
                            case FrequenciaPrescricaoMedica.Aprazado:
                                return $"{medicamentoDescrica} {doseMedicamentoDescricao} via {ViaPrescricaoMedica.RetornarDescricao()}, efetuar em {InicioProcedimento:dd/MM/yyyy HH:mm}, apenas 1 vez";
                            case FrequenciaPrescricaoMedica.NecessarioSe:
                                return $"{medicamentoDescrica} {doseMedicamentoDescricao} via {ViaPrescricaoMedica.RetornarDescricao()}, quando necessário";
                        }
                        break;
                    case TipoPrescricaoMedica.Fluidoterapia:
                        switch (FrequenciaPrescricaoMedica)
                        {
                            case FrequenciaPrescricaoMedica.Continua:
                                // Fluid templates chain fluid name, equipo, speed with its unit,
                                // dose with the fluid unit, route and optional supplement before
                                // the timing.
                                return $"{fluidoDescricao} {EquipoPrescricaoMedica.RetornarDescricao()}, {Velocidade} {VelocidadeFluidoterapiaPrescricaoMedica.RetornarDescricao()}, {doseFluido} " +
                                       $"via {ViaPrescricaoMedica.RetornarDescricao()},{suplementoDescricao} a cada {Intervalo} {intervaloDescricao}, " +
                                       $"por {PorQuantoTempo} {porQuantoTempoDescricao}, iniciando em {InicioProcedimento:dd/MM/yyyy HH:mm}";
                            case FrequenciaPrescricaoMedica.Aprazado:
                                return $"{fluidoDescricao} {EquipoPrescricaoMedica.RetornarDescricao()}, {Velocidade} {VelocidadeFluidoterapiaPrescricaoMedica.RetornarDescricao()}, {doseFluido} " +
                                       $"via {ViaPrescricaoMedica.RetornarDescricao()},{suplementoDescricao} efetuar em {InicioProcedimento:dd/MM/yyyy HH:mm}, apenas 1 vez";
                            case FrequenciaPrescricaoMedica.NecessarioSe:
                                return $"{fluidoDescricao} {EquipoPrescricaoMedica.RetornarDescricao()}, {Velocidade} {VelocidadeFluidoterapiaPrescricaoMedica.RetornarDescricao()}, {doseFluido} " +
                                       $"via {ViaPrescricaoMedica.RetornarDescricao()},{suplementoDescricao} quando necessário";
                        }
                        break;
                }
                // Reached when the type or frequency matches none of the cases, so callers get an
                // empty string instead of an exception.
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Every getter here returns a constant; the inherited setters still run, including their null
    /// checks, but what they store is never visible through these getters.
    /// </summary>
    public class PrescricaoMedicaDtoNull : PrescricaoMedicaDto
    {
        /// <summary>
        /// DataHora and InicioProcedimento read the clock on each access, so two reads can differ.
        /// </summary>
        public override DateTime DataHora { get { return DateTime.Now; } }
        public override TipoPrescricaoMedica TipoPrescricaoMedica { get { return TipoPrescricaoMedica.Procedimento; } }

        public override FrequenciaPrescricaoMedica FrequenciaPrescricaoMedica
        {
            get { return FrequenciaPrescricaoMedica.Continua; }
        }

        public override int Intervalo { get { return 0; } }

        public override IntervaloFrequenciaPrescricaoMedica IntervaloFrequenciaPrescricaoMedica
        {
            get { return IntervaloFrequenciaPrescricaoMedica.Hora; }
        }

        public override int PorQuantoTempo { get { return 0; } }

        public override PorQuantoTempoPrescricaoMedica PorQuantoTempoPrescricaoMedica
        {
            // Dia here, like MacrogotaPor100Ml for the fluid unit, is not the base class default,
            // so a new PrescricaoMedicaDto and this null object do not read alike.
            get { return PorQuantoTempoPrescricaoMedica.Dia; }
        }

        public override DateTime InicioProcedimento { get { return DateTime.Now; } }
        public override string Medicamento { get { return string.Empty; } }
        public override string Procedimento { get { return string.Empty; } }

        public override UnidadeMedicamentoPrescricaoMedica UnidadeMedicamentoPrescricaoMedica
        {
            get { return UnidadeMedicamentoPrescricaoMedica.Comprimido; }
        }

        public override decimal Dose { get { return 0; } }

        public override ViaPrescricaoMedica ViaPrescricaoMedica
        {
            get { return ViaPrescricaoMedica.OporalJejuno; }
        }

        public override string Fluido { get { return string.Empty; } }

        public override EquipoPrescricaoMedica EquipoPrescricaoMedica
        {
            get { return EquipoPrescricaoMedica.Microgotas; }
        }

        public override UnidadeFluidoterapiaPrescricaoMedica UnidadeFluidoterapiaPrescricaoMedica
        {
            get { return UnidadeFluidoterapiaPrescricaoMedica.MacrogotaPor100Ml; }
        }

        public override decimal Velocidade { get { return 0; } }

        public override VelocidadeFluidoterapiaPrescricaoMedica VelocidadeFluidoterapiaPrescricaoMedica
        {
            get { return VelocidadeFluidoterapiaPrescricaoMedica.MicrogotasPorMinuto; }
        }

        public override string Suplemento { get { return string.Empty; } }
        public override string Controle { get { return string.Empty; } }
        public override string Usuario { get { return string.Empty; } }
        /// <summary>
        /// Each read returns an empty sequence, whatever was assigned.
        /// </summary>
        public override IEnumerable<ExecucaoDto> Execucoes { get { return Enumerable.Empty<ExecucaoDtoNull>(); } }
        public override bool Cancelada { get { return false; } }
        /// <summary>
        /// Resumo is empty here instead of a template built from the fixed values above.
        /// </summary>
        public override string Resumo { get { return string.Empty; } }
    }
}
