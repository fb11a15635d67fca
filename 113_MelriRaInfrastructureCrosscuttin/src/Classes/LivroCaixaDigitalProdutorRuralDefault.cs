/*
 * Turns an object graph of blocks and records into text lines. Salvar scans this instance's own
 * properties by reflection, and each record it meets is laid out and appended to
 * ConteudoDoArquivo, while a running count feeds the closing 9999 line. Lines appear in the order
 * the scan meets records, with each parent before its children.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.LivroCaixaDigitalProdutorRural.Classes
{
    public class LivroCaixaDigitalProdutorRuralDefault : ArquivoDefault
    {
        /// <summary>
        /// Counts every record archived by this instance and is never reset. Calling Salvar twice
        /// keeps counting and appends a second copy of the lines, because ConteudoDoArquivo is not
        /// cleared either.
        /// </summary>
        private int _totalRegistros;

        public LivroCaixaDigitalProdutorRuralDefault()
        {
            _totalRegistros = 0;
            ConteudoDoArquivo = new List<string>();
        }

        public override void Salvar()
        {
            VarrerObjeto(this);
        }

        /// <summary>
        /// Reading each property runs its getter, so getters with side effects fire here. Values
        /// that are null or match none of the three interfaces are skipped, and a string is
        /// enumerated but yields no records.
        /// </summary>
        public override void VarrerObjeto(object value)
        {
            foreach (var propriedade in value.GetType().GetProperties())
            {
                var valor = propriedade.GetValue(value, null);
                var objeto = valor as IBloco;
                if (objeto != null)
                {
                    VarrerObjeto(objeto);
                }
                var novoregistro = valor as IRegistro;
                if (novoregistro != null)
                {
                    Arquivar(novoregistro);
                    VarrerObjeto(novoregistro);
                }
                var enumeravel = valor as IEnumerable;
                if (enumeravel != null)
                {
                    foreach (var oj in enumeravel)
                    {
                        var registro = oj as IRegistro;
                        if (registro != null)
                        {
                            Arquivar(registro);
                            VarrerObjeto(oj);
                        }
                    }
                }
            }
        }


        public override void Arquivar(IRegistro registro)
        {
            var reg = registro.REG;

            if (reg == "9999")
            {
                _totalRegistros++;
                // The 9999 layout is used as a format string whose {0} receives the count
                // including this record, so after three earlier records it gets 4.
                ConteudoDoArquivo.Add(string.Format(registro.Layout(), _totalRegistros));
            }
            else
            {
                _totalRegistros++;
                ConteudoDoArquivo.Add(registro.Layout());
            }
        }
    }
}
