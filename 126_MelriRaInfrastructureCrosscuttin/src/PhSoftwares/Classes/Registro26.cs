/*
 * Builds the fixed-width type 26 line for a service invoice, with the ISSQN base, rate and amounts
 * plus invoice flags, a municipality code and an activity complement. Creation follows a chain:
 * Criar gives an empty instance, each Com method sets one value and returns a copy made by Build,
 * and ObterLinha turns the state into one string. Three yes/no facts are held as private booleans
 * and exposed only as "S"/"N" strings. The cancelled flag is exposed as the Situacao code, so the
 * line receives text codes rather than bools.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro26 : IRegistro
    {
        #region Construtores

        /// <summary>
        /// Only Criar calls this constructor. Decimals and CodigoIbgeMunicipio start at zero, flags
        /// at false and strings at null.
        /// </summary>
        private Registro26() { }

        /// <summary>
        /// Used only by Build. The three flag parameters go straight to the private fields because
        /// the matching public properties are read-only string views of them.
        /// </summary>
        private Registro26(decimal basecalculo, decimal aliquota, decimal valoriss, decimal impostoretido, decimal substituicaotributaria, decimal isentasoutras, decimal materiasaplicados, 
            decimal subempreitadas, string observacoes, bool execucaoforamunicipio, bool execucaobensterceiros, bool retencaonaoincluidaatriiilc116, int codigoibgemunicipio, bool cancelada, 
            decimal aliquotaisssubstituto, string complementocodigoatividade)
        {
            BaseCalculo = basecalculo;
            Aliquota = aliquota;
            ValorIss = valoriss;
            ImpostoRetido = impostoretido;
            SubstituicaoTributaria = substituicaotributaria;
            IsentasOutras = isentasoutras;
            MateriasAplicados = materiasaplicados;
            SubEmpreitadas = subempreitadas;
            Observacoes = observacoes;
            _execucaoForaMunicipio = execucaoforamunicipio;
            _execucaoBensTerceiros = execucaobensterceiros;
            _retencaoNaoIncluidaAtrIIILc116 = retencaonaoincluidaatriiilc116;
            CodigoIbgeMunicipio = codigoibgemunicipio;
            Cancelada = cancelada;
            AliquotaIssSubstituto = aliquotaisssubstituto;
            ComplementoCodigoAtividade = complementocodigoatividade;
        }

        #endregion

        #region Metodos do construtor

        /// <summary>
        /// Copies every field, including the private flag fields, into a new instance. A field left
        /// out of this call would reset to its default on each Com step, because every Com method
        /// returns this copy.
        /// </summary>
        protected Registro26 Build()
        {
            return new Registro26(BaseCalculo, Aliquota, ValorIss, ImpostoRetido, SubstituicaoTributaria, IsentasOutras, MateriasAplicados, SubEmpreitadas, Observacoes, _execucaoForaMunicipio, 
                _execucaoBensTerceiros, _retencaoNaoIncluidaAtrIIILc116, CodigoIbgeMunicipio, Cancelada, AliquotaIssSubstituto, ComplementoCodigoAtividade);
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Tipo do registro
        /// </summary>
        public string Tipo { get { return "26"; } }

        /// <summary>
        /// Base de calculo (Valor dos Serviços para base do ISSQN)
        /// </summary>
        public decimal BaseCalculo { get; protected set; }

        /// <summary>
        /// Aliquota (Alíquota para cálculo do ISSQN)
        /// </summary>
        public decimal Aliquota { get; protected set; }

        /// <summary>
        /// Valor total do ISS
        /// </summary>
        public decimal ValorIss { get; protected set; }

        /// <summary>
        /// Imposto retido
        /// </summary>
        public decimal ImpostoRetido { get; protected set; }

        /// <summary>
        /// Substituição tributaria
        /// </summary>
        public decimal SubstituicaoTributaria { get; protected set; }

        /// <summary>
        /// Isentas e outras
        /// </summary>
        public decimal IsentasOutras { get; protected set; }

        /// <summary>
        /// Materias e aplicados
        /// </summary>
        public decimal MateriasAplicados { get; protected set; }

        /// <summary>
        /// Sub-empreitadas
        /// </summary>
        public decimal SubEmpreitadas { get; protected set; }

        /// <summary>
        /// Observaçãoes constantes da nota fiscal de serviços
        /// </summary>
        public string Observacoes { get; protected set; }

        /// <summary>
        /// Backing value for ExecucaoForaMunicipio. Only the constructor and
        /// ComExecucaoForaMunicipio write it.
        /// </summary>
        private bool _execucaoForaMunicipio;
        /// <summary>
        /// Execução do serviço fora do municipio (S ou N)
        /// </summary>
        public string ExecucaoForaMunicipio
        {
            // false maps to "N" and true maps to "S", giving the one-character code that
            // ObterLinha writes.
            get { return _execucaoForaMunicipio == false ? "N" : "S"; }
        }

        private bool _execucaoBensTerceiros;
        /// <summary>
        /// Execução do serviço em bens de terceiros (S ou N)
        /// </summary>
        public string ExecucaoBensTerceiros
        {
            get { return _execucaoBensTerceiros == false ? "N" : "S"; }
        }

        private bool _retencaoNaoIncluidaAtrIIILc116;
        /// <summary>
        /// Retenção na fonte não incluida no ATR III E/OU Lei complementar 116 (N ou S)
        /// </summary>
        public string RetencaoNaoIncluidaAtrIIILc116
        {
            // Same mapping as the other two flags: only true yields "S".
            get { return _retencaoNaoIncluidaAtrIIILc116 == false ? "N" : "S"; }
        }

        /// <summary>
        /// Código IBGE Municipio
        /// </summary>
        public int CodigoIbgeMunicipio { get; protected set; }

        /// <summary>
        /// Nota fiscal de serviços cancelada ou não (0 - Não, 2 - Sim)
        /// </summary>
        public bool Cancelada { get; protected set; }

        /// <summary>
        /// Alíquota do ISS substituto tributario
        /// </summary>
        public decimal AliquotaIssSubstituto { get; protected set; }

        /// <summary>
        /// Complemento do código de atividade da nota fiscal de serviço constante da tabela VII do ATR III
        /// </summary>
        public string ComplementoCodigoAtividade { get; protected set; }

        /// <summary>
        /// Situação da nota fiscal com base na informação (0 - Normal, 2 - Cancelada)
        /// </summary>
        public string Situacao
        {
            // Derived from Cancelada: false gives "0" and true gives "2". No other value can come
            // out, and this string, not the bool, is what the line carries.
            get { return Cancelada == false ? "0" : "2"; }
        }

        #endregion

        #region Métodos

        public static Registro26 Criar()
        {
            return new Registro26();
        }

        /// <summary>
        /// Sets the value on this instance and returns a new copy, so both objects end up holding
        /// it. The same holds for every Com method below, and each later call in a chain builds on
        /// the copy returned by the previous one.
        /// </summary>
        public Registro26 ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;
            return this.Build();
        }

        public Registro26 ComAliquota(decimal aliquota)
        {
            this.Aliquota = aliquota;
            return this.Build();
        }

        public Registro26 ComValorIss(decimal valoriss)
        {
            this.ValorIss = valoriss;
            return this.Build();
        }

        public Registro26 ComImpostoRetido(decimal impostoretido)
        {
            this.ImpostoRetido = impostoretido;
            return this.Build();
        }
        
        public Registro26 ComSubstituicaoTributaria(decimal substituicaotributaria)
        {
            this.SubstituicaoTributaria = substituicaotributaria;
            return this.Build();
        }
        
        public Registro26 ComIsentasOutras(decimal isentasoutras)
        {
            this.IsentasOutras = isentasoutras;
            return this.Build();
        }

        public Registro26 ComMateriasAplicados(decimal materiasaplicados)
        {
            this.MateriasAplicados = materiasaplicados;
            return this.Build();
        }

        public Registro26 ComSubEmpreitadas(decimal subempreitadas)
        {
            this.SubEmpreitadas = subempreitadas;
            return this.Build();
        }
        
        /// <summary>
        /// The string is stored as given. Its fit to the 30-character field is left to the
        /// formatter in ObterLinha.
        /// </summary>
        public Registro26 ComObservacoes(string observacoes)
        {
            this.Observacoes = observacoes;
            return this.Build();
        }

        /// <summary>
        /// Takes a bool. The "S"/"N" text is produced only when ExecucaoForaMunicipio is read.
        /// </summary>
        public Registro26 ComExecucaoForaMunicipio(bool execucaoforamunicipio)
        {
            this._execucaoForaMunicipio = execucaoforamunicipio;
            return this.Build();
        }
        
        public Registro26 ComExecucaoBensTerceiros(bool execucaobensterceiros)
        {
            this._execucaoBensTerceiros = execucaobensterceiros;
            return this.Build();
        }
        
        public Registro26 ComRetencaoNaoIncluidaAtrIIILc116(bool retencaonaoincluidaatriiilc116)
        {
            this._retencaoNaoIncluidaAtrIIILc116 = retencaonaoincluidaatriiilc116;
            return this.Build();
        }
        
        /// <summary>
        /// Stored as an int and written in a 7-character numeric field padded with spaces.
        /// </summary>
        public Registro26 ComCodigoIbgeMunicipio(int codigoibgemunicipio)
        {
            this.CodigoIbgeMunicipio = codigoibgemunicipio;
            return this.Build();
        }
        
        /// <summary>
        /// Setting true makes Situacao return "2" in the line. The bool itself is never written.
        /// </summary>
        public Registro26 ComCancelada(bool cancelada)
        {
            this.Cancelada = cancelada;
            return this.Build();
        }
        
        public Registro26 ComAliquotaIssSubstituto(decimal aliquotaisssubstituto)
        {
            this.AliquotaIssSubstituto = aliquotaisssubstituto;
            return this.Build();
        }
        
        /// <summary>
        /// Written into a 4-character field at the end of the data, just before the filler.
        /// </summary>
        public Registro26 ComComplementoCodigoAtividade(string complementocodigoatividade)
        {
            this.ComplementoCodigoAtividade = complementocodigoatividade;
            return this.Build();
        }

        public string ObterLinha()
        {
            // Fields are written in this order, which is the layout order and not the
            // constructor's order: IsentasOutras comes before SubstituicaoTributaria. Widths are 2
            // for the type, 12 for each money amount, 4 for both rate fields, 30 for Observacoes,
            // 1 for each S/N flag and for Situacao, 7 for the IBGE code, 4 for the activity
            // complement and 117 of blank filler.
            return string.Empty +
                Tipo +
                Formatos.FormatarNumerico(BaseCalculo, 2, 12) +
                Formatos.FormatarNumerico(Aliquota, 2, 4) +
                Formatos.FormatarNumerico(ValorIss, 2, 12) +
                Formatos.FormatarNumerico(ImpostoRetido, 2, 12) +
                Formatos.FormatarNumerico(IsentasOutras, 2, 12) +
                Formatos.FormatarNumerico(SubstituicaoTributaria, 2, 12) +
                Formatos.FormatarNumerico(SubEmpreitadas, 2, 12) +
                Formatos.FormatarAlfanumerico(Observacoes, 30, true, ' ') +
                Formatos.FormatarAlfanumerico(ExecucaoForaMunicipio, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(ExecucaoBensTerceiros, 1, true, ' ') +
                Formatos.FormatarAlfanumerico(RetencaoNaoIncluidaAtrIIILc116, 1, true, ' ') +
                Formatos.FormatarNumerico(CodigoIbgeMunicipio, 7, true, ' ') +
                Formatos.FormatarAlfanumerico(Situacao, 1, true, ' ') +
                Formatos.FormatarNumerico(AliquotaIssSubstituto, 2, 4) +
                Formatos.FormatarAlfanumerico(ComplementoCodigoAtividade, 4, true, ' ') +
                Formatos.FormatarAlfanumerico("", 117, true, ' ');
        }

        #endregion
    }
}
