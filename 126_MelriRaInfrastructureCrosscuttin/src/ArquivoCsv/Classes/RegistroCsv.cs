/*
 * Base class for CSV records whose columns come from the public properties of the concrete
 * subclass. ObterLinha uses the columns chosen with ComPropriedadesSelecionadas, or else every
 * property, sorts them by Posicao and matches each to a property through its Identificador. It
 * then joins the values with _separador. The Com methods change this instance and then return
 * whatever the subclass's Build produces. Until ComSeparador is called, the separator is the
 * default char '\0'.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes
{
    public abstract class RegistroCsv<T>
    {
        protected char _separador;
        protected IEnumerable<PropriedadeCsv> _propriedadesSelecionadas;

        protected abstract T Build();

        protected RegistroCsv()
        {
        }

        protected RegistroCsv(char separador, IEnumerable<PropriedadeCsv> propriedadesSelecionadas)
        {
            _separador = separador;
            _propriedadesSelecionadas = propriedadesSelecionadas;
        }

        public IEnumerable<PropriedadeCsv> ObterPropriedades()
        {
            // Pairs each public property with its index in reflection order; the query is lazy, so
            // each enumeration creates new PropriedadeCsv objects.
            return GetType().GetProperties().Select((property, i) =>
            {
                var propriedadeCsv = new PropriedadeCsv(property, i);
                return propriedadeCsv;
            });
        }

        public string ObterLinha()
        {
            var propriedadesSelecionadas = (_propriedadesSelecionadas ?? ObterPropriedades()).OrderBy(x => x.Posicao);
            var propriedadesDisponiveis = GetType().GetProperties();

            var propriedadesComDados = propriedadesSelecionadas.Select(propriedadeSelecionada =>
                {
                    // A column whose Identificador names no property still yields an empty value,
                    // so the column count always matches the selection.
                    var itemDisponivel = propriedadesDisponiveis.FirstOrDefault(x => x.Name.Equals(propriedadeSelecionada.Identificador));
                    if (itemDisponivel != null)
                    {
                        return itemDisponivel.GetValue(this).ToStringOrEmpty();
                    }

                    return string.Empty;
                })
                .ToList();

            return string.Join(_separador.ToString(), propriedadesComDados);
        }

        public T ComSeparador(char separador)
        {
            _separador = separador;
            return Build();
        }

        public T ComPropriedadesSelecionadas(IEnumerable<PropriedadeCsv> propriedadesSelecionadas)
        {
            _propriedadesSelecionadas = propriedadesSelecionadas;
            return Build();
        }

        /// <summary>
        /// Replaces the separator inside a value with a space, so the value cannot add a column.
        /// </summary>
        protected string RemoverSeparador(string valor)
        {
            return valor.ToStringEmptyWhenNull().LimparEspacos().Replace(_separador, ' ');
        }
    }
}
