/*
 * Holds the period, indicators, calculation form and the two Pessoa parties used to generate the
 * rural producer digital cash book file. An instance is filled either all at once through the
 * public constructor, or step by step: Criar returns an empty instance, each Com method sets one
 * property on that same instance and returns it for chaining, and Build copies the accumulated
 * values into a new instance through the full constructor. Setters are private or protected, so
 * outside code changes values only through the Com methods, and nothing is validated.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Types;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivoLivroCaixaDigitalProdutorRural
{
    public class ParametrosArquivoLivroCaixaDigitalProdutorRural
    {
        #region Propriedades
        /// <summary>
        /// When built through Criar without ComDataInicial, this stays at DateTime.MinValue and
        /// Build passes that along unchanged; the same default applies to DataFinal and
        /// DataSituacaoEspecialOutrosEventos.
        /// </summary>
        public virtual DateTime DataInicial { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual DateTime DataFinal { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        /// <summary>
        /// An indicator that is never set holds its enum's zero value, whether or not that value is
        /// a named member.
        /// </summary>
        public virtual IndicadorSituacaoInicioPeriodo IndicadorSituacaoInicioPeriodo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual IndicadorSituacaoEspecialOutrosEventos IndicadorSituacaoEspecialOutrosEventos { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual DateTime DataSituacaoEspecialOutrosEventos { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        public virtual FormaApuracao FormaApuracao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] private set; }
        /// <summary>
        /// Empresa and Contabilista have protected setters, unlike the private ones above, so a
        /// derived class can assign them; if never set they stay null.
        /// </summary>
        public virtual Pessoa Empresa { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual Pessoa Contabilista { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #endregion
        
        #region Construtores
        
         /// <summary>
         /// Kept private so that outside code can get an empty instance only through Criar, which
         /// starts the fluent chain.
         /// </summary>
         [MethodImpl(MethodImplOptions.NoInlining)]
         private ParametrosArquivoLivroCaixaDigitalProdutorRural()
        {
        }
        
        ///<summary>Construtor para gerar o arquivo Livro Caixa Digital Produtor Rural </summary>
         [MethodImpl(MethodImplOptions.NoInlining)]
         public ParametrosArquivoLivroCaixaDigitalProdutorRural(DateTime dataInicial, DateTime dataFinal, 
            IndicadorSituacaoInicioPeriodo indicadorSituacaoInicioPeriodo, IndicadorSituacaoEspecialOutrosEventos indicadorSituacaoEspecialOutrosEventos, 
            DateTime dataSituacaoEspecialOutrosEventos, FormaApuracao formaApuracao, Pessoa empresa, Pessoa contabilista)
        {
            // Values are stored exactly as given here; the normalisation done by ComDataInicial
            // and ComDataFinal is not applied on this path, so a caller using this constructor
            // directly must pass dates already in the form those methods produce.
            DataInicial = dataInicial;
            DataFinal = dataFinal;
            IndicadorSituacaoInicioPeriodo = indicadorSituacaoInicioPeriodo;
            IndicadorSituacaoEspecialOutrosEventos = indicadorSituacaoEspecialOutrosEventos;
            DataSituacaoEspecialOutrosEventos = dataSituacaoEspecialOutrosEventos;
            FormaApuracao = formaApuracao;
            Empresa = empresa;
            Contabilista = contabilista;
        }

        #endregion
        
        #region Métodos
        
        ///<summary>
        ///     Descrição: Método responsável por criar os parametros do Arquivo Livro Caixa Digital Produtor Rural.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ParametrosArquivoLivroCaixaDigitalProdutorRural Criar()
        {
            return new ParametrosArquivoLivroCaixaDigitalProdutorRural();
        }

        ///<summary>
        ///     Descrição: Método responsável por informar a data inicial.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural ComDataInicial(DateTime dataInicial)
        {
            // Date drops the time part, so a value at 14:30 is stored as midnight of the same day,
            // making the period start at the first instant of that day.
            DataInicial = dataInicial.Date;
        
            // Returning the same instance lets the Com calls be chained in any order; calling the
            // same method again overwrites the earlier value.
            return this;
        }

        ///<summary>
        ///     Descrição: Método responsável por informar a data final.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural ComDataFinal(DateTime dataFinal)
        {
            // The final date goes through HelperDate.ToFinalDia instead of Date truncation, so the
            // start and end of the period are normalised by different rules.
            DataFinal = HelperDate.ToFinalDia(dataFinal);
        
            return this;
        }
        
        ///<summary>
        ///     Descrição: Método responsável por informar o IndicadorSituacaoInicioPeriodo.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural ComIndicadorSituacaoInicioPeriodo(IndicadorSituacaoInicioPeriodo indicadorSituacaoInicioPeriodo)
        {
            IndicadorSituacaoInicioPeriodo = indicadorSituacaoInicioPeriodo;
        
            return this;
        }

        ///<summary>
        ///     Descrição: Método responsável por informar o IndicadorSituacaoEspecialOutrosEventos.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural ComIndicadorSituacaoEspecialOutrosEventos(IndicadorSituacaoEspecialOutrosEventos indicadorSituacaoEspecialOutrosEventos)
        {
            IndicadorSituacaoEspecialOutrosEventos = indicadorSituacaoEspecialOutrosEventos;
            
            return this;
        }
        
        ///<summary>
        ///     Descrição: Método responsável por informar a DataSituacaoEspecialOutrosEventos.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural ComDataSituacaoEspecialOutrosEventos(DateTime dataSituacaoEspecialOutrosEventos)
        {
            // Stored without the truncation that ComDataInicial applies, so any time part given
            // here is kept.
            DataSituacaoEspecialOutrosEventos = dataSituacaoEspecialOutrosEventos;
            
            return this;
        }
        

        ///<summary>
        ///     Descrição: Método responsável por informar a FormaApuracao.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural ComFormaApuracao(FormaApuracao formaApuracao)
        {
            FormaApuracao = formaApuracao;
        
            return this;
        }
        
        ///<summary>
        ///     Descrição: Método responsável por informar a Empresa.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural ComEmpresa(Pessoa empresa)
        {
            // No null check is made, so passing null here leaves Empresa null in the parameters
            // produced by Build.
            Empresa = empresa;
        
            return this;
        }
        
        ///<summary>
        ///     Descrição: Método responsável por informar o Contabilista.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural ComContabilista(Pessoa contabilista)
        {
            Contabilista = contabilista;
        
            return this;
        }

        ///<summary>
        ///     Descrição: Método responsável por construir os parametros do Arquivo.
        ///</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ParametrosArquivoLivroCaixaDigitalProdutorRural Build()
        {
            // Build reads through the virtual getters and returns a separate object, so Com calls
            // made on the builder instance after Build do not change the returned parameters.
            return new ParametrosArquivoLivroCaixaDigitalProdutorRural(DataInicial, DataFinal, 
                IndicadorSituacaoInicioPeriodo, IndicadorSituacaoEspecialOutrosEventos, 
                DataSituacaoEspecialOutrosEventos, FormaApuracao, Empresa, Contabilista);
        }

        #endregion
    }
}
