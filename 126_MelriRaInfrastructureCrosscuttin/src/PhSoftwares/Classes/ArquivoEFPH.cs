/*
 * Collects the records of one PhSoftwares output file and renders them as text lines. Callers
 * start with Criar, attach records through the Com methods and AdicionarRegistros20, then call
 * Salvar. Salvar puts a fresh Registro90 in place and scans this object's public properties by
 * reflection. Every IRegistro it finds, on its own or inside a sequence, goes through Arquivar,
 * which raises the shared line counter and appends the record's ObterLinha to ConteudoArquivo. The
 * scan then recurses into that record, so any nested records follow their parent's line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class ArquivoEfph
    {
        /// <summary>
        /// Running count of lines appended by Arquivar. It is handed to a Registro90 so that record
        /// can carry how many lines were written up to and including itself.
        /// </summary>
        private Int32 _linhas;
        /// <summary>
        /// Registros78 is the one collection not initialised here. It stays null until
        /// ComRegistros78 is called, and a null property adds no lines during the scan.
        /// </summary>
        private ArquivoEfph()
        {
            ConteudoArquivo = new List<string>();
            Registros20 = new List<IRegistro20>();
            Registros75 = new List<Registro75>();
            Registros80 = new List<Registro80>();
            Registros83 = new List<Registro83>();
        }

        public Registro10 Registro10 { get; protected set; }
        public IList<IRegistro20> Registros20 { get; protected set; }
        public IEnumerable<Registro75> Registros75 { get; protected set; }
        public IEnumerable<Registro78> Registros78 { get; protected set; }
        public IEnumerable<Registro80> Registros80 { get; protected set; }
        public IEnumerable<Registro83> Registros83 { get; protected set; }
        public Registro90 Registro90 { get; protected set; }
        public IList<string> ConteudoArquivo { get; set; }

        public static ArquivoEfph Criar()
        {
            return new ArquivoEfph();
        }

        public ArquivoEfph ComRegistro10(Registro10 registro10)
        {
            this.Registro10 = registro10;
            return this;
        }

        /// <summary>
        /// Appends to the existing list rather than replacing it, so repeated calls accumulate.
        /// Only entries that implement IRegistro at run time produce lines.
        /// </summary>
        public void AdicionarRegistros20(IEnumerable<IRegistro20> registros20)
        {
            foreach (var item in registros20)
            {
                this.Registros20.Add(item);
            }
        }

        public ArquivoEfph ComRegistros75(IEnumerable<Registro75> registros75)
        {
            this.Registros75 = registros75;
            return this;
        }

        public ArquivoEfph ComRegistros78(IEnumerable<Registro78> registros78)
        {
            this.Registros78 = registros78;
            return this;
        }

        public ArquivoEfph ComRegistros80(IEnumerable<Registro80> registros80)
        {
            this.Registros80 = registros80;
            return this;
        }

        public ArquivoEfph ComRegistros83(IEnumerable<Registro83> registros83)
        {
            this.Registros83 = registros83;
            return this;
        }

        public ArquivoEfph Salvar()
        {            
            this.Registro90 = new Registro90();

            VarrerObjeto(this);
            
            return this;
        }

        public void VarrerObjeto(object value)
        {            
            foreach (PropertyInfo propertyInfo in value.GetType().GetProperties())
            {
                object val = propertyInfo.GetValue(value, null);
                
                var registro = val as IRegistro;
                if (registro != null)
                {
                    Arquivar(registro);
                    VarrerObjeto(registro);
                }
                
                var item = val as IEnumerable;
                if (item != null)
                {
                    foreach (var itemRegistro in item)
                    {
                        var itemRegistroIRegistro = itemRegistro as IRegistro;
                        if (itemRegistroIRegistro != null)
                        {
                            Arquivar(itemRegistroIRegistro);
                            VarrerObjeto(itemRegistro);
                        }
                    }
                }
            }
        }

        public void Arquivar(IRegistro registro)
        {            
            _linhas++;
            registro.ToDo<Registro90>(registro90 => registro90.NumeroRegistros = _linhas);
            ConteudoArquivo.Add(registro.ObterLinha());            
        }        
    }                
}
