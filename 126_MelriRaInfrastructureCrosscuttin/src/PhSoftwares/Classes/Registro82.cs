/*
 * Models one nozzle's closing counter readings together with the details of an intervention on it,
 * and renders them as a fixed-width line. Instances come from Criar and are filled by chaining Com
 * methods. Each Com method sets one property on the receiver and returns a new copy made by Build.
 * This record holds no child collection.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Fechamento das aferições e perdas/ganhos com bombas.
    /// </summary>
    public class Registro82 : IRegistro
    {
        #region Construtores
        private Registro82()
        { }
        /// <summary>
        /// Stores all ten values as given. No check relates the final and initial counter readings,
        /// the gauging amount or the sales figure to each other.
        /// </summary>
        private Registro82(
            int numerobico,
            int numerointervencao,
            string movimentointervencao,
            string nomeinterventor,
            string cnpjempresa,
            string cpftecnico,
            decimal leiturafinalcontador,
            decimal leiturainicialcontador,
            decimal afericoesbomba,
            decimal vendasbico)
        {
            this.NumeroBico = numerobico;
            this.NumeroIntervencao = numerointervencao;
            this.MovimentoIntervencao = movimentointervencao;
            this.NomeInterventor = nomeinterventor;
            this.CnpjEmpresa = cnpjempresa;
            this.CpfTecnico = cpftecnico;
            this.LeituraFinalContador = leiturafinalcontador;
            this.LeituraInicialContador = leiturainicialcontador;
            this.AfericoesBomba = afericoesbomba;
            this.VendasBico = vendasbico;
        }

        #endregion
        
        #region Propriedades
        public string Tipo { get { return "82"; } }
        public int NumeroBico { get; protected set; }
        public int NumeroIntervencao { get; protected set; }
        public string MovimentoIntervencao { get; protected set; }
        public string NomeInterventor { get; protected set; }
        public string CnpjEmpresa { get; protected set; }
        public string CpfTecnico { get; protected set; }
        public decimal LeituraFinalContador { get; protected set; }
        public decimal LeituraInicialContador { get; protected set; }
        public decimal AfericoesBomba { get; protected set; }
        public decimal VendasBico { get; protected set; }
        #endregion

        #region Métodos
        public static Registro82 Criar()
        {
            return new Registro82();
        }
        /// <summary>
        /// Copies the ten values into a new object. A new property must be passed through here and
        /// through the constructor, or the next Com call drops it.
        /// </summary>
        protected Registro82 Build()
        {
            return new Registro82(
                this.NumeroBico,
                this.NumeroIntervencao,
                this.MovimentoIntervencao,
                this.NomeInterventor,
                this.CnpjEmpresa,
                this.CpfTecnico,
                this.LeituraFinalContador,
                this.LeituraInicialContador,
                this.AfericoesBomba,
                this.VendasBico);
        }
        public Registro82 ComNumeroBico(int numerobico)
        {
            this.NumeroBico = numerobico;
            return Build();
        }
        /// <summary>
        /// Held as an int but written by ObterLinha as a 30-position numeric field.
        /// </summary>
        public Registro82 ComNumeroIntervencao(int numerointervencao)
        {
            this.NumeroIntervencao = numerointervencao;
            return Build();
        }
        public Registro82 ComMovimentoIntervencao(string movimentointervencao)
        {
            this.MovimentoIntervencao = movimentointervencao;
            return Build();
        }
        public Registro82 ComNomeInterventor(string nomeinterventor)
        {
            this.NomeInterventor = nomeinterventor;
            return Build();
        }
        /// <summary>
        /// Kept as text and written into 14 positions, so any punctuation the caller includes
        /// counts toward that width.
        /// </summary>
        public Registro82 ComCnpjEmpresa(string cnpjempresa)
        {
            this.CnpjEmpresa = cnpjempresa;
            return Build();
        }
        /// <summary>
        /// Like the CNPJ, this is text written into 11 positions, so its length counts the same
        /// way.
        /// </summary>
        public Registro82 ComCpfTecnico(string cpftecnico)
        {
            this.CpfTecnico = cpftecnico;
            return Build();
        }
        public Registro82 ComLeituraFinalContador(decimal leiturafinalcontador)
        {
            this.LeituraFinalContador = leiturafinalcontador;
            return Build();
        }
        public Registro82 ComLeituraInicialContador(decimal leiturainicialcontador)
        {
            this.LeituraInicialContador = leiturainicialcontador;
            return Build();
        }
        public Registro82 ComAfericoesBomba(decimal afericoesbomba)
        {
            this.AfericoesBomba = afericoesbomba;
            return Build();
        }
        public Registro82 ComVendasBico(decimal vendasbico)
        {
            this.VendasBico = vendasbico;
            return Build();
        }

        /// <summary>
        /// Field order is type, nozzle number, intervention number, movement, intervener name,
        /// CNPJ, CPF, final reading, initial reading, gaugings and sales. The widths give
        /// 2+10+30+50+30+14+11+4×12+61 = 256.
        /// </summary>
        public string ObterLinha()
        {
            var linha = string.Empty;
            linha += this.Tipo;
            linha += Formatos.FormatarNumerico(this.NumeroBico, 10);
            linha += Formatos.FormatarNumerico(this.NumeroIntervencao, 30);
            linha += Formatos.FormatarAlfanumerico(this.MovimentoIntervencao, 50);
            linha += Formatos.FormatarAlfanumerico(this.NomeInterventor, 30);
            linha += Formatos.FormatarAlfanumerico(this.CnpjEmpresa, 14);
            linha += Formatos.FormatarAlfanumerico(this.CpfTecnico, 11);
            // The final counter reading comes before the initial one in the line. Swapping these
            // two calls would exchange the values in the output without raising any error.
            linha += Formatos.FormatarNumerico(this.LeituraFinalContador, 3, 12);
            linha += Formatos.FormatarNumerico(this.LeituraInicialContador, 3, 12);
            linha += Formatos.FormatarNumerico(this.AfericoesBomba, 3, 12);
            linha += Formatos.FormatarNumerico(this.VendasBico, 3, 12);
            linha += Formatos.FormatarAlfanumerico("", 61);
            return linha;
        }

        #endregion

    }
}
