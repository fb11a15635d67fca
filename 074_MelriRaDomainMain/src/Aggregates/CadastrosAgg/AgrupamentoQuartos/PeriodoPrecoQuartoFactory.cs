using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos
{
    /// <summary>
    /// Classe de dominio para criar instancias de <see cref="PeriodoPrecoQuarto"/>.
    /// </summary>
    public class PeriodoPrecoQuartoFactory : FactoryEntityBase<PeriodoPrecoQuartoFactory>
    {
        #region Variaveis locais

        /// <summary>
        /// Propriedade EmpresaReferencia.
        /// </summary>
        private ObjectId _empresaReferencia;

        /// <summary>
        /// Propriedade AgrupamentoReferencia.
        /// </summary>
        private string _agrupamentoReferencia;

        /// <summary>
        /// Data inicial de vigencia deste periodo.
        /// </summary>
        private DateTime _dataVigenciaInicial;

        /// <summary>
        /// Data final de vigencia deste periodo.
        /// </summary>
        private DateTime _dataVigenciaFinal;

        /// <summary>
        /// Descrição 
        /// </summary>
        private string _descricao;

        /// <summary>
        /// Passed to PeriodoPrecoQuarto.EstadiaMinima when Criar runs. The default is 0 if the
        /// setter is never called.
        /// </summary>
        private int _estadiaMinima;

        /// <summary>
        /// Stays null unless SetarPrecoPorQuantidadeHospede is called, and null is then handed to
        /// the entity unchanged.
        /// </summary>
        private IEnumerable<PrecoPorQuantidadeHospede> _precoPorQuantidadeHospede;
        #endregion

        #region Métodos

        /// <summary>
        /// Permite definir <see cref="PeriodoPrecoQuarto.EmpresaReferencia"/>.
        /// </summary>
        /// <param name="empresaReferencia">Valor que será atribuído a propriedade EmpresaReferencia.</param>
        /// <returns>Uma instancia de <see cref="PeriodoPrecoQuartoFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PeriodoPrecoQuartoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The string is parsed by HelperObjectId.TryParseReferencia. Whatever that returns for
            // an unparsable or empty string is stored as is, and PeriodoPrecoQuarto's constructor
            // then rejects a default or empty id. This means a bad reference only surfaces as an
            // error when Criar is called, not here.
            _empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }

        /// <summary>
        /// Permite definir <see cref="PeriodoPrecoQuarto.AgrupamentoReferencia"/>.
        /// </summary>
        /// <param name="agrupamentoReferencia">Valor que será atribuído a propriedade AgrupamentoReferencia.</param>
        /// <returns>Uma instancia de <see cref="PeriodoPrecoQuartoFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PeriodoPrecoQuartoFactory SetarAgrupamentoReferencia(string agrupamentoReferencia)
        {
            _agrupamentoReferencia = agrupamentoReferencia;
            return this;
        }
        
        /// <summary>
        /// Permite definir <see cref="PeriodoPrecoQuarto.Descricao"/>.
        /// </summary>
        /// <param name="descricao">Valor que será atribuído a propriedade Descricao.</param>
        /// <returns>Uma instancia de <see cref="PeriodoPrecoQuartoFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PeriodoPrecoQuartoFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        /// <summary>
        /// Permite definir <see cref="PeriodoPrecoQuarto.DataVigenciaInicial"/>.
        /// </summary>
        /// <param name="dataVigenciaInicial">Valor que será atribuído a propriedade DataVigenciaInicial.</param>
        /// <returns>Uma instancia de <see cref="PeriodoPrecoQuartoFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PeriodoPrecoQuartoFactory SetarDataVigenciaInicial(DateTime dataVigenciaInicial)
        {
            // No ordering against the final date is checked here or in the constructor. An initial
            // date later than the final one is accepted.
            _dataVigenciaInicial = dataVigenciaInicial;
            return this;
        }

        /// <summary>
        /// Permite definir <see cref="PeriodoPrecoQuarto.DataVigenciaFinal"/>.
        /// </summary>
        /// <param name="dataVigenciaFinal">Valor que será atribuído a propriedade DataVigenciaFinal.</param>
        /// <returns>Uma instancia de <see cref="PeriodoPrecoQuartoFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PeriodoPrecoQuartoFactory SetarDataVigenciaFinal(DateTime dataVigenciaFinal)
        {
            _dataVigenciaFinal = dataVigenciaFinal;
            return this;
        }

        /// <summary>
        /// Permite definir <see cref="PeriodoPrecoQuarto.EstadiaMinima"/>.
        /// </summary>
        /// <param name="estadiaMinima">Valor que será atribuído a propriedade EstadiaMinima.</param>
        /// <returns>Uma instancia de <see cref="PeriodoPrecoQuartoFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PeriodoPrecoQuartoFactory SetarEstadiaMinima(int estadiaMinima)
        {
            // Any int is accepted, including zero and negatives.
            _estadiaMinima = estadiaMinima;
            return this;
        }

        /// <summary>
        /// Permite definir <see cref="PeriodoPrecoQuarto.PrecoPorQuantidadeHospede"/>.
        /// </summary>
        /// <param name="precoPorQuantidadeHospede">Valor que será atribuído a propriedade PrecoPorQuantidadeHospede.</param>
        /// <returns>Uma instancia de <see cref="PeriodoPrecoQuartoFactory"/>.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PeriodoPrecoQuartoFactory SetarPrecoPorQuantidadeHospede(
            IEnumerable<PrecoPorQuantidadeHospede> precoPorQuantidadeHospede)
        {
            // The sequence reference is stored, not copied. A lazily evaluated or later-modified
            // enumerable is therefore seen as it stands whenever the entity reads it.
            _precoPorQuantidadeHospede = precoPorQuantidadeHospede;
            return this;
        }

        /// <summary>
        /// Cria uma nova instancia de <see cref="PeriodoPrecoQuarto"/>.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual PeriodoPrecoQuarto Criar()
        {
            // The arguments are passed in the constructor's order: the guest-price list comes
            // before the minimum stay. Swapping these would not compile, because the types differ.
            // Unset fields go through as their defaults: null for the strings and the list,
            // DateTime.MinValue for the dates, and 0 for the minimum stay. Of these, only the
            // company reference is validated by the constructor.
            return new PeriodoPrecoQuarto(_empresaReferencia, _agrupamentoReferencia, _dataVigenciaInicial,
                _dataVigenciaFinal, _descricao, _precoPorQuantidadeHospede, _estadiaMinima, Ativo, Versao, Id);
        }
        #endregion
    }
}
