/*
 * Fluent builder for RG: each Setar method stores one value and returns the factory. Criar passes
 * the four current values to the RG constructor, so one factory can build several instances.
 * Values that are never set reach the constructor at their defaults.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class RGFactory
    {
        #region Variáveis

        private string _numero;
        private UF _uf;
        private DateTime _dataExpedicao;
        private string _orgaoEmissor;

        #endregion

        #region Construtores

        public RGFactory()
        {
            // Without a SetarDataExpedicao call, Criar passes DateTime.MinValue as the date.
            _dataExpedicao = DateTime.MinValue;
        }

        public virtual RGFactory SetarNumero(string numero)
        {
            _numero = numero;

            return this;
        }

        public virtual RGFactory SetarUF(UF uf)
        {
            _uf = uf;

            return this;
        }

        public virtual RGFactory SetarDataExpedicao(DateTime dataExpedicao)
        {
            _dataExpedicao = dataExpedicao;

            return this;
        }

        public virtual RGFactory SetarOrgaoEmissor(string orgaoEmisso)
        {
            _orgaoEmissor = orgaoEmisso;

            return this;
        }

        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Validation happens in the RG constructor, not here.
        /// </summary>
        public virtual RG Criar()
        {
            return new RG(_numero, _uf, _dataExpedicao, _orgaoEmissor);
        }

        #endregion
    }
}
