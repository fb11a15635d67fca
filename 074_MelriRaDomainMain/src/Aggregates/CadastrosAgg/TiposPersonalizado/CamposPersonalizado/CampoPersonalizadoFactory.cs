/*
 * Builds the custom field that matches a custom type, using a fluent builder. Each Setar method
 * stores its argument and returns the same instance, so calls can be chained in any order before
 * Criar. Criar reads only the stored value that matches the chosen kind and ignores the rest. A
 * value that was never set keeps its default: null, DateTime.MinValue, 0 or false.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado.CamposPersonalizado
{
    public class CampoPersonalizadoFactory
    {
        /// <summary>
        /// Decides which concrete field Criar returns. It is also passed into that field. It may
        /// stay null.
        /// </summary>
        private TipoPersonalizado _tipoPersonalizado;

        private string _valorTexto;
        private DateTime _valorDataHora;
        private decimal _valorNumerico;
        private int _valorInteiro;
        private bool _valorBooleano;
        private bool _exibirImpressao;

        public virtual CampoPersonalizadoFactory SetarTipoPersonalizado(TipoPersonalizado tipoPersonalizado)
        {
            _tipoPersonalizado = tipoPersonalizado;
            return this;
        }

        public virtual CampoPersonalizadoFactory SetarValorTexto(string valor)
        {
            _valorTexto = valor;
            return this;
        }

        public virtual CampoPersonalizadoFactory SetarValorDataHora(DateTime valor)
        {
            _valorDataHora = valor;
            return this;
        }

        public virtual CampoPersonalizadoFactory SetarValorNumerico(decimal valor)
        {
            _valorNumerico = valor;
            return this;
        }

        public virtual CampoPersonalizadoFactory SetarValorInteiro(int valor)
        {
            _valorInteiro = valor;
            return this;
        }

        public virtual CampoPersonalizadoFactory SetarValorBooleano(bool valor)
        {
            _valorBooleano = valor;
            return this;
        }

        public virtual CampoPersonalizadoFactory SetarExibirImpressao(bool exibirImpressao)
        {
            _exibirImpressao = exibirImpressao;
            return this;
        }

        /// <summary>
        /// Checks run in the order date-time, numeric, integer, boolean, and the first match wins.
        /// For example, a numeric type with only SetarValorInteiro(5) called yields a numeric field
        /// holding 0.
        /// </summary>
        public virtual ICampoPersonalizado Criar()
        {
            // The null-conditional lets a null type skip every check and fall through to the text
            // case.
            if (_tipoPersonalizado?.IsDataHora() == true)
                return new CampoPersonalizadoDataHora(_tipoPersonalizado, _valorDataHora, _exibirImpressao);

            if (_tipoPersonalizado != null)
            {
                if (_tipoPersonalizado.IsNumerico())
                    return new CampoPersonalizadoNumerico(_tipoPersonalizado, _valorNumerico, _exibirImpressao);

                if (_tipoPersonalizado.IsInteiro())
                    return new CampoPersonalizadoInteiro(_tipoPersonalizado, _valorInteiro, _exibirImpressao);

                if (_tipoPersonalizado.IsBooleano())
                    return new CampoPersonalizadoBooleano(_tipoPersonalizado, _valorBooleano, _exibirImpressao);
            }

            // This is the fallback for a null type or one that matches no check. It may pass a
            // null type and a null text value to the field.
            return new CampoPersonalizadoTexto(_tipoPersonalizado, _valorTexto, _exibirImpressao);
        }
    }
}
