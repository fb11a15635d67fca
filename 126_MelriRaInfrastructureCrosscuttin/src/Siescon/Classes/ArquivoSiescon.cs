/*
 * Gathers Siescon accounting entries and turns each into one text line. After Criar and
 * ComLancamentos, Salvar walks this object's public properties by reflection. It appends
 * ObterLinha for every IRegistro held directly or inside a sequence, then recurses into it.
 * Lancamento's own properties are strings, dates and decimals, so the recursion adds nothing and
 * the output has one line per entry, in the order the sequence yields them.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Classes;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Interfaces;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Siescon.Classes
{
    public class ArquivoSiescon
    {
        private ArquivoSiescon()
        {
            ConteudoArquivo = new List<string>();
        }
        
        public IList<string> ConteudoArquivo { get; protected set; }        
        public IEnumerable<Lancamento> Lancamentos { get; protected set; }

        public static ArquivoSiescon Criar()
        {
            return new ArquivoSiescon();
        }

        public ArquivoSiescon ComLancamentos(IEnumerable<Lancamento> lancamentos)
        {
            // The sequence is stored as given and only enumerated when Salvar runs. If it is never
            // set, the null property yields no lines.
            this.Lancamentos = lancamentos;
            return this;
        }

        public ArquivoSiescon Salvar()
        {
            VarrerObjeto(this);
            return this;
        }

        private void VarrerObjeto(object value)
        {
            foreach (PropertyInfo propertyInfo in value.GetType().GetProperties())
            {
                object val = propertyInfo.GetValue(value, null);

                IRegistro registro = val as IRegistro;
                if (registro != null)
                {
                    ConteudoArquivo.Add( registro.ObterLinha());
                    VarrerObjeto(registro);
                }

                IEnumerable item = val as IEnumerable;
                if(item != null)
                {
                    foreach (var itemRegistro in item)
                    {
                        IRegistro itemRegistroIRegistro = itemRegistro as IRegistro;
                        if (itemRegistroIRegistro != null)
                        {
                            ConteudoArquivo.Add( itemRegistroIRegistro.ObterLinha());
                            VarrerObjeto(itemRegistro);
                        }
                    }
                }
            }
        }
    }
}
