/*
 * Builds an accounting file as a list of text lines from a set of entries. Callers create an
 * instance with Criar, attach entries with ComLancamentos, then call Salvar. Salvar walks this
 * object's public properties by reflection and appends one line for each IRegistro it finds,
 * either directly or as an item of an enumerable property. Lines pile up in ConteudoArquivo, which
 * nothing clears, so a second Salvar appends every entry again.
 */
using System.Collections.Generic;
using System.Collections;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.AlterdataContabil.Classes
{
    public class ArquivoAlterdataContabil
    {
        private ArquivoAlterdataContabil()
        {
            ConteudoArquivo = new List<string>();
        }

        public IList<string>ConteudoArquivo { get; protected set; }
        public IEnumerable<Lancamento> Lancamentos { get; protected set; }

        public static ArquivoAlterdataContabil Criar()
        {
            return new ArquivoAlterdataContabil();
        }

        /// <summary>
        /// Keeps the caller's sequence as given; if this is never called, Lancamentos stays null
        /// and Salvar writes nothing for it.
        /// </summary>
        public ArquivoAlterdataContabil ComLancamentos(IEnumerable<Lancamento> lancamentos)
        {
            Lancamentos = lancamentos;
            return this;
        }

        public ArquivoAlterdataContabil Salvar()
        {
            VarrerObjeto(this);
            return this;
        }

        /// <summary>
        /// Works depth first: a record's line is added before the lines of any records inside it.
        /// Strings count as enumerables of chars, so string properties, including ConteudoArquivo's
        /// own items, are scanned but add nothing.
        /// </summary>
        private void VarrerObjeto(object value)
        {
            foreach (var propertyInfo in value.GetType().GetProperties())
            {
                object propertyValue = propertyInfo.GetValue(value, null);

                // Convert value to a registro if possible
                var registro = propertyValue as Interfaces.IRegistro;
                if (registro != null)
                {
                    ConteudoArquivo.Add(registro.ObterLinha());

                    // Recursion
                    VarrerObjeto(registro);
                }

                // Check if value is a list of registros that can be expanded 
                var list = propertyValue as IEnumerable;
                if (list != null)
                {
                    // Items that are not IRegistro are skipped without error, so a mixed sequence
                    // only contributes its records.
                    foreach (var item in list)
                    {
                        var registroItem = item as Interfaces.IRegistro;
                        if (registroItem != null)
                        {
                            ConteudoArquivo.Add(registroItem.ObterLinha());

                            // Recursion
                            VarrerObjeto(item);
                        }
                    }
                }
            }
        }
    }
}
