/*
 * Models a CNH record whose values are fixed at construction, together with a fluent builder that
 * gathers the same seven values and constructs it. The builder's setters only store a value and
 * return the same builder, so calls can be chained in any order. The checks on numero and uf run
 * only inside the CNH constructor, when Criar is called. Values never set reach the constructor as
 * null strings or as DateTime.MinValue dates.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class CNH
    {
        #region Construtores

        // Novo
        public CNH(string numero, UF uf, DateTime dataExpedicao, string orgaoEmissor, DateTime dataValidade, string categoria, string serie)
        {
            // Both checks come before any property is assigned, and the messages name the
            // offending argument and this type.
            AssertionConcern.AssertArgumentLength(numero, 0, int.MaxValue, string.Format(Resources.Messages.exception_Invalido, "Numero", GetType().Name));
            AssertionConcern.AssertArgumentNotNull(uf, string.Format(Resources.Messages.exception_NaoPodeSerNulo, "Uf", GetType().Name));
            DataExpedicao = dataExpedicao;
            OrgaoEmissor = orgaoEmissor.IsEmptyUseNull();
            DataValidade = dataValidade;
            Categoria = categoria.IsEmptyUseNull();
            Serie = serie.IsEmptyUseNull();
            Uf = uf;
            Numero = numero;
        }

        // EF
        public CNH() { }

        #endregion

        #region Propriedades

        /// <summary>
        /// Setters are protected, so after construction only this class or a subclass can change a
        /// value; every member is virtual so a subclass may override it.
        /// </summary>
        public virtual DateTime DataExpedicao { get; protected set; }
        public virtual string OrgaoEmissor { get; protected set; }
        public virtual DateTime DataValidade { get; protected set; }
        public virtual string Categoria { get; protected set; }
        public virtual string Serie { get; protected set; }
        public virtual UF Uf { get; protected set; }
        public virtual string Numero { get; protected set; }

        #endregion
    }

    /// <summary>
    /// Holds pending values between setter calls; one builder can produce several CNH instances
    /// that share whatever was last set.
    /// </summary>
    public class CNHFactory
    {
        #region Construtores

        public CNHFactory()
        {
            // These assignments match the fields' defaults, so a builder whose date setters are
            // never called passes DateTime.MinValue to the constructor.
            _dataExpedicao = default(DateTime);
            _dataValidade = default(DateTime);
        }

        #endregion

        #region Campos privados

        private string _numero;
        private UF _uf;
        private DateTime _dataExpedicao;
        private string _orgaoEmissor;
        private DateTime _dataValidade;
        private string _categoria;
        private string _serie;

        #endregion

        #region Metodos

        public virtual CNHFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual CNHFactory SetarUf(UF uf)
        {
            _uf = uf;
            return this;
        }

        public virtual CNHFactory SetarDataExpedicao(DateTime dataExpedicao)
        {
            _dataExpedicao = dataExpedicao;
            return this;
        }

        public virtual CNHFactory SetarOrgaoEmissor(string orgaoEmissor)
        {
            _orgaoEmissor = orgaoEmissor;
            return this;
        }

        public virtual CNHFactory SetarDataValidade(DateTime dataValidade)
        {
            _dataValidade = dataValidade;
            return this;
        }

        public virtual CNHFactory SetarCategoria(string categoria)
        {
            _categoria = categoria;
            return this;
        }

        public virtual CNHFactory SetarSerie(string serie)
        {
            _serie = serie;
            return this;
        }

        /// <summary>
        /// Builds a new CNH from the current field values on each call, without clearing them.
        /// </summary>
        public virtual CNH Criar()
        {
            return new CNH(_numero, _uf, _dataExpedicao, _orgaoEmissor, _dataValidade, _categoria, _serie);
        }

        #endregion
    }
}
