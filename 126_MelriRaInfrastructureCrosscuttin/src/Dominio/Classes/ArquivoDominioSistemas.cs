/*
 * Collects the records of one export file in typed collections and turns them into text lines. A
 * caller starts with Criar, fills the collections through the chained Com and Adicionar methods,
 * and then calls Salvar. Salvar walks the public properties by reflection, appends each reachable
 * record's ObterLinha text to ConteudoArquivo, and descends into each record so nested records
 * follow their parent. The Com methods replace a whole collection or the single Registro0000,
 * while the Adicionar methods append, three of them dropping a record whose key is already
 * present.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Types;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class ArquivoDominioSistemas
    {
        #region Propriedades Metodos Contabeis

        /// <summary>
        /// Stays null until ComRegistro0000 is called; VarrerObjeto skips null values, so no 0000
        /// line is written in that case.
        /// </summary>
        public Registro0000 Registro0000 { get; protected set; }
        /// <summary>
        /// IList collections are filled in place by the Adicionar methods; the IEnumerable ones are
        /// replaced wholesale by the Com methods and hold whatever sequence the caller passed.
        /// </summary>
        public IList<Registro0010> Registro0010 { get; protected set; }
        public IList<Registro0020> Registro0020 { get; protected set; }
        public IList<Registro0030> Registro0030 { get; protected set; }
        public IList<Registro0100> Registro0100 { get; protected set; }
        public IEnumerable<Registro0145> Registro0145 { get; protected set; }
        public IList<Registro0150> Registro0150 { get; protected set; }
        public IList<Registro0160> Registro0160 { get; protected set; }
        public IEnumerable<Registro0200> Registro0200 { get; protected set; }
        public IList<Registro0220> Registro0220 { get; protected set; }
        public IEnumerable<Registro0230> Registro0230 { get; protected set; }
        public IEnumerable<Registro0240> Registro0240 { get; protected set; }
        public IEnumerable<Registro0250> Registro0250 { get; protected set; }
        public IEnumerable<Registro0300> Registro0300 { get; protected set; }
        public IEnumerable<Registro0420> Registro0420 { get; protected set; }
        public IEnumerable<Registro0451> Registro0451 { get; protected set; }
        public IEnumerable<Registro1000> Registro1000 { get; protected set; }
        public IEnumerable<Registro2000> Registro2000 { get; protected set; }
        public IEnumerable<Registro3000> Registro3000 { get; protected set; }
        public IEnumerable<Registro4000> Registro4000 { get; protected set; }
        public IList<Registro5100> Registro5100 { get; protected set; }
        public IList<Registro5200> Registro5200 { get; protected set; }
        public IList<Registro5300> Registro5300 { get; protected set; }
        public IList<Registro5400> Registro5400 { get; protected set; }
        public IList<Registro5500> Registro5500 { get; protected set; }
        public IEnumerable<Registro6000> Registro6000 { get; protected set; }
        public IList<Registro7500> Registro7500 { get; protected set; }
        public IList<Registro7600> Registro7600 { get; protected set; }

        #endregion

        #region Propriedades do Arquivo

        /// <summary>
        /// Receives one string per record during Salvar. It is itself a public property, but its
        /// items are strings, so the reflection walk writes nothing for them.
        /// </summary>
        public IList<string> ConteudoArquivo { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Private, so instances come only from Criar; every collection starts empty rather than
        /// null, so the Adicionar methods can call Add straight away.
        /// </summary>
        private ArquivoDominioSistemas()
        {
            ConteudoArquivo = new List<string>();

            Registro0010 = new List<Registro0010>();
            Registro0020 = new List<Registro0020>();
            Registro0030 = new List<Registro0030>();
            Registro0100 = new List<Registro0100>();
            Registro0145 = new List<Registro0145>();
            Registro0150 = new List<Registro0150>();
            Registro0160 = new List<Registro0160>();
            Registro0200 = new List<Registro0200>();
            Registro0220 = new List<Registro0220>();
            Registro0230 = new List<Registro0230>();
            Registro0240 = new List<Registro0240>();
            Registro0250 = new List<Registro0250>();
            Registro0300 = new List<Registro0300>();
            Registro0420 = new List<Registro0420>();
            Registro0451 = new List<Registro0451>();
            Registro1000 = new List<Registro1000>();
            Registro2000 = new List<Registro2000>();
            Registro3000 = new List<Registro3000>();
            Registro4000 = new List<Registro4000>();
            Registro5100 = new List<Registro5100>();
            Registro5200 = new List<Registro5200>();
            Registro5300 = new List<Registro5300>();
            Registro5400 = new List<Registro5400>();
            Registro5500 = new List<Registro5500>();
            Registro6000 = new List<Registro6000>();
            Registro7500 = new List<Registro7500>();
            Registro7600 = new List<Registro7600>();
        }

        #endregion

        #region Membros Estaticos de ArquivoDominioSistemas

        public static ArquivoDominioSistemas Criar() => new();

        #endregion

        #region Membros de Metodos Contabeis

        /// <summary>
        /// Replaces any earlier header record; passing null leaves the output without a 0000 line.
        /// </summary>
        public ArquivoDominioSistemas ComRegistro0000(Registro0000 registro0000)
        {
            Registro0000 = registro0000;
            return this;
        }

        /// <summary>
        /// No key check here, unlike 0150, 0160 and 0220; the same inscription can be added twice,
        /// and ObterRegistro0010 then returns only the first.
        /// </summary>
        public ArquivoDominioSistemas AdicionarRegistro0010(Registro0010 registro0010)
        {
            Registro0010.Add(registro0010);
            return this;
        }

        public ArquivoDominioSistemas AdicionarRegistro0020(Registro0020 registro0020)
        {
            Registro0020.Add(registro0020);
            return this;
        }

        public ArquivoDominioSistemas AdicionarRegistro0100(Registro0100 registro0100)
        {
            Registro0100.Add(registro0100);
            return this;
        }

        /// <summary>
        /// Keeps the first record per Sigla: adding A and then B with an equal Sigla leaves only A.
        /// Equals is called on each stored record's Sigla, so stored records need a non-null Sigla.
        /// </summary>
        public ArquivoDominioSistemas AdicionarRegistro0150(Registro0150 registro0150)
        {
            var existe = Registro0150.Any(registro => registro.Sigla.Equals(registro0150.Sigla));
            if (existe)
                return this;

            Registro0150.Add(registro0150);
            return this;
        }

        /// <summary>
        /// Same first-one-wins rule as 0150, keyed by CodigoReduzido.
        /// </summary>
        public ArquivoDominioSistemas AdicionarRegistro0160(Registro0160 registro0160)
        {
            var existe = Registro0160.Any(registro => registro.CodigoReduzido.Equals(registro0160.CodigoReduzido));
            if (existe)
                return this;

            Registro0160.Add(registro0160);
            return this;
        }

        /// <summary>
        /// Stores the caller's sequence itself and replaces any earlier one; a deferred LINQ query
        /// is evaluated only when Salvar enumerates it.
        /// </summary>
        public ArquivoDominioSistemas ComRegistro0200(IEnumerable<Registro0200> registros0200)
        {
            Registro0200 = registros0200;
            return this;
        }

        /// <summary>
        /// Same rule keyed by Codigo; an ignored duplicate still returns this, so the chain carries
        /// on without notice.
        /// </summary>
        public ArquivoDominioSistemas AdicionarRegistro0220(Registro0220 registro0220)
        {
            var existe = Registro0220.Any(registro => registro.Codigo.Equals(registro0220.Codigo));
            if (existe)
                return this;

            Registro0220.Add(registro0220);
            return this;
        }

        public ArquivoDominioSistemas ComRegistro0240(IEnumerable<Registro0240> registros0240)
        {
            Registro0240 = registros0240;
            return this;
        }

        public ArquivoDominioSistemas ComRegistro0300(IEnumerable<Registro0300> registros0300)
        {
            Registro0300 = registros0300;
            return this;
        }

        /// <summary>
        /// Like the other Com methods, a second call discards the first batch instead of merging
        /// with it.
        /// </summary>
        public ArquivoDominioSistemas ComRegistro1000(IEnumerable<Registro1000> registros1000)
        {
            Registro1000 = registros1000;
            return this;
        }

        public ArquivoDominioSistemas ComRegistro2000(IEnumerable<Registro2000> registros2000)
        {
            Registro2000 = registros2000;
            return this;
        }

        public ArquivoDominioSistemas ComRegistro3000(IEnumerable<Registro3000> registros3000)
        {
            Registro3000 = registros3000;
            return this;
        }

        public ArquivoDominioSistemas ComRegistro4000(IEnumerable<Registro4000> registros4000)
        {
            Registro4000 = registros4000;
            return this;
        }

        /// <summary>
        /// Appends each item in order, so repeated calls accumulate; a null argument throws in the
        /// foreach before anything is added.
        /// </summary>
        public ArquivoDominioSistemas AdicionarRegistro5100(IEnumerable<Registro5100> registros5100)
        {
            foreach (var registro in registros5100)
                Registro5100.Add(registro);
            return this;
        }

        public ArquivoDominioSistemas AdicionarRegistro5200(IEnumerable<Registro5200> registros5200)
        {
            foreach (var registro in registros5200)
                Registro5200.Add(registro);
            return this;
        }

        public ArquivoDominioSistemas AdicionarRegistro5300(IEnumerable<Registro5300> registros5300)
        {
            foreach (var registro in registros5300)
                Registro5300.Add(registro);
            return this;
        }

        public ArquivoDominioSistemas AdicionarRegistro5400(IEnumerable<Registro5400> registros5400)
        {
            foreach (var registro in registros5400)
                Registro5400.Add(registro);
            return this;
        }

        public ArquivoDominioSistemas AdicionarRegistro5500(IEnumerable<Registro5500> registros5500)
        {
            foreach (var registro in registros5500)
                Registro5500.Add(registro);
            return this;
        }

        public ArquivoDominioSistemas ComRegistro6000(IEnumerable<Registro6000> registros6000)
        {
            Registro6000 = registros6000;
            return this;
        }

        public ArquivoDominioSistemas AdicionarRegistro7500(Registro7500 registro7500)
        {
            Registro7500.Add(registro7500);
            return this;
        }

        public ArquivoDominioSistemas AdicionarRegistro7600(Registro7600 registro7600)
        {
            Registro7600.Add(registro7600);
            return this;
        }

        /// <summary>
        /// ConteudoArquivo is not cleared first, so a second call appends a full second copy of
        /// every line.
        /// </summary>
        public ArquivoDominioSistemas Salvar()
        {
            VarrerObjeto(this);
            return this;
        }

        /// <summary>
        /// Depth-first walk over the public properties of value. A record value, or each record
        /// inside a sequence value, is written and then recursed into, so a Registro0010 line is
        /// followed at once by the lines of its Registro0011 items. Line order follows the order in
        /// which GetProperties returns the properties.
        /// </summary>
        public void VarrerObjeto(object value)
        {
            foreach (var property in value.GetType().GetProperties())
            {
                // Null values fail both type tests below and are skipped.
                var registroSelecionado = property.GetValue(value, null);

                if (registroSelecionado is IRegistro registro)
                {
                    Arquivar(registro);
                    VarrerObjeto(registro);
                }

                // Strings also pass this test as sequences of characters, but a char is never an
                // IRegistro, so string properties add nothing.
                if (registroSelecionado is IEnumerable lista)
                {
                    foreach (var item in lista)
                    {
                        if (item is IRegistro registroLista)
                        {
                            Arquivar(registroLista);
                            VarrerObjeto(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The line text comes entirely from the record's own ObterLinha.
        /// </summary>
        public void Arquivar(IRegistro registro)
        {
            ConteudoArquivo.Add(registro.ObterLinha());
        }

        /// <summary>
        /// Returns the first stored 0010 whose Inscricao equals the argument, or null when none
        /// matches; stored records need a non-null Inscricao.
        /// </summary>
        public Registro0010 ObterRegistro0010(string inscricao)
            => Registro0010.FirstOrDefault(registro0010 => registro0010.Inscricao.Equals(inscricao));

        /// <summary>
        /// List.Remove matches by Equals, which Registro0010 does not override, so pass the same
        /// instance, for example one from ObterRegistro0010; an absent record leaves the list
        /// unchanged.
        /// </summary>
        public void RemoverRegistro0010(Registro0010 registro0010)
            => Registro0010.Remove(registro0010);

        /// <summary>
        /// Same lookup over Registro0020 by its Inscricao.
        /// </summary>
        public Registro0020 ObterRegistro0020(string inscricao)
            => Registro0020.FirstOrDefault(registro0020 => registro0020.Inscricao.Equals(inscricao));

        public void RemoverRegistro0020(Registro0020 registro0020)
            => Registro0020.Remove(registro0020);

        #endregion

    }
}
