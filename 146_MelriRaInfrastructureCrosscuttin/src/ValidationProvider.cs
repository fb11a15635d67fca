/*
 * Runs DataAnnotations validation attributes against the public properties of one object. The
 * constructor caches, by property name, each property that carries at least one
 * ValidationAttribute, along with its attributes. Every query then reads the current property
 * values, so the results follow later changes without rebuilding the provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    [Serializable]
    public class ValidationProvider
    {
        private readonly object _instancia;
        private readonly Dictionary<string, ValidationAttribute[]> _validators;
        private readonly Dictionary<string, PropertyInfo> _propriedades;

        public ValidationProvider(object instancia)
        {
            // A null instance is rejected at once, because every later lookup reads from it.
            if (instancia == null)
            {
                throw new ArgumentNullException("instancia");
            }

            this._instancia = instancia;

            var propriedades = instancia.GetType().GetProperties().Where(propriedade => ObterValidacoes(propriedade).Length > 0).ToList();
            _validators = propriedades.ToDictionary(propriedade => propriedade.Name, ObterValidacoes);
            _propriedades = propriedades.ToDictionary(propriedade => propriedade.Name, propriedade => propriedade);
        }

        public string Obter(string nomePropriedade)
        {
            // Unknown names and properties without attributes both report no errors.
            if (!_propriedades.ContainsKey(nomePropriedade))
            {
                return string.Empty;
            }

            var valor = _propriedades[nomePropriedade].GetValue(this._instancia, null);

            // Each failing attribute contributes its ErrorMessage, and the messages are joined by
            // newlines. For example, "abcd" under [Required] and [StringLength(3)] fails only the
            // length rule, which gives one line.
            var erros = (from validacao in _validators[nomePropriedade] where !validacao.IsValid(valor) select validacao.ErrorMessage).ToArray();
            
            return string.Join(Environment.NewLine, erros);
        }

        public string Erro => string.Join(Environment.NewLine, Pendencias);

        /// <summary>
        /// Recomputed on every access across all cached properties, so Erro and Valido each rerun
        /// every attribute.
        /// </summary>
        public string[] Pendencias =>
            (from validador in _validators
             from atributo in validador.Value
             where !atributo.IsValid(_propriedades[validador.Key].GetValue(_instancia, null))
             select atributo.ErrorMessage).ToArray();

        public bool Valido => !Pendencias.Any();

        private static ValidationAttribute[] ObterValidacoes(PropertyInfo propriedade)
        {
            return propriedade.GetCustomAttributes(typeof(ValidationAttribute), true) as ValidationAttribute[];
        }
    }
}
