/*
 * Chooses the XSD schema file that a given MDF-e object is validated against. The object's exact
 * runtime type is compared in a fixed order against each known document, request and event class.
 * The first match returns a path under the Mdfe\Schemas folder beside the running executable.
 * ValidadorMDFe loads that path before validating the serialized XML, and types not listed make
 * ObterSchema throw.
 */
using System;
using System.Diagnostics;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.ManifestoDocumentoFiscal.Modais;
using MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Classes.Eventos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.ManifestoEletronicoDocumentoFiscal.Services.Validacoes
{
    public class ValidadorEnderecadorMDFe<T>
    {
        private readonly T _objetoValidacao;
        /// <summary>
        /// Resolved on every access from the current process's main module, so schemas are looked
        /// up next to the executable, not in the working directory.
        /// </summary>
        protected static string PastaExecutavel { get { return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName); } }
        protected static string PastaSchemas { get { return string.Format("{0}\\Mdfe\\Schemas\\", PastaExecutavel); } }

        public ValidadorEnderecadorMDFe(T objetoValidacao)
        {
            _objetoValidacao = objetoValidacao;
        }

        /// <summary>
        /// Comparisons use GetType() equality, so a subclass of a listed type matches nothing and
        /// ends in the exception. A null object throws NullReferenceException at the first GetType
        /// call.
        /// </summary>
        public string ObterSchema()
        {
            // The inner if is the only body of the outer one. An InfMDFe whose modal is missing or
            // is not Rodo matches no later check and reaches the exception.
            if (_objetoValidacao.GetType() == typeof(InfMDFe))
                if ((_objetoValidacao as InfMDFe)?.InfModal?.Modal is Rodo)
                    return Path.Combine(PastaSchemas, "mdfeModalRodoviario_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(MDFe))
                return Path.Combine(PastaSchemas, "mdfe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(EnviMDFe))
                return Path.Combine(PastaSchemas, "enviMDFe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(ConsMDFeNaoEnc))
                return Path.Combine(PastaSchemas, "consMDFeNaoEnc_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(ConsReciMDFe))
                return Path.Combine(PastaSchemas, "consReciMDFe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(ConsStatServMDFe))
                return Path.Combine(PastaSchemas, "consStatServMDFe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(EvCancMDFe))
                return Path.Combine(PastaSchemas, "evCancMDFe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(EvEncMDFe))
                return Path.Combine(PastaSchemas, "evEncMDFe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(EvIncCondutorMDFe))
                return Path.Combine(PastaSchemas, "evIncCondutorMDFe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(EventoMDFe))
                return Path.Combine(PastaSchemas, "eventoMDFe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(ConsSitMDFe))
                return Path.Combine(PastaSchemas, "consSitMDFe_v3.00.xsd");

            if (_objetoValidacao.GetType() == typeof(EvPagtoOperMDFe))
                return Path.Combine(PastaSchemas, "evPagtoOperMDFe_v3.00.xsd");

            throw new Exception("Schema não definido.");
        }
    }
}
