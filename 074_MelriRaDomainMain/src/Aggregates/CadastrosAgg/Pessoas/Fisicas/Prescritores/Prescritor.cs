/*
 * Holds a prescriber's document number, state and document type, checked by assertions in the full
 * constructor and exposed through virtual properties whose setters only this class and subclasses
 * can call.
 */
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public class Prescritor 
    {
        private string _numero;
        private UF _uf;
        private TipoDocumentoPrescritor _tipoDocumentoPrescritor;

        /// <summary>
        /// Skips every assertion, so all three fields stay null until a subclass sets them.
        /// </summary>
        public Prescritor()
        {
        }
        
        public Prescritor(string numero, UF uf, TipoDocumentoPrescritor tipoDocumentoPrescritor)
        {
            // Messages get the property name and the runtime type name, so a subclass reports its
            // own type name.
            AssertionConcern.AssertArgumentLength(numero, 0, Int32.MaxValue, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));            
            AssertionConcern.AssertArgumentNotNull(uf, string.Format(Messages.exception_NaoPodeSerNulo, "Uf", GetType().Name));            
            AssertionConcern.AssertArgumentNotNull(tipoDocumentoPrescritor, string.Format(Messages.exception_NaoPodeSerNulo, "TipoDocumentoPrescritor", GetType().Name));

            // Assignments go through the protected setters, so a subclass overriding them sees
            // these values.
            Uf = uf;
            
            TipoDocumentoPrescritor = tipoDocumentoPrescritor;

            Numero = numero;
        }

        public virtual string Numero
        {
            get { return _numero;}
            protected set { _numero = value; }
        }


        public virtual UF Uf
        {
            get { return _uf; }
            protected set { _uf = value; }
        }

        public virtual TipoDocumentoPrescritor TipoDocumentoPrescritor
        {
            get { return _tipoDocumentoPrescritor; }
            protected set { _tipoDocumentoPrescritor = value; }
        }
    }
}
