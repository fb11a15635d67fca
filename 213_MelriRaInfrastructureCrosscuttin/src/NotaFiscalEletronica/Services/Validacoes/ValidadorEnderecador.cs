/*
 * Maps an NF-e message object to the XSD file that validates it. ObterSchema compares the runtime
 * type of the wrapped object with each known message class. Notes, batches, voidings and queries
 * get version 4.00 schemas from the NFe subfolder. Events, downloads and distribution get schemas
 * from per-service subfolders. Events are further split by tpEvento, and a type that matches no
 * branch throws.
 */
using System;
using System.Diagnostics;
using System.IO;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.ConsultaSituacaoLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DistribuicaoInformacoesDFe;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.DownloadNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Eventos;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.EnvioLoteNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Inutilizacao;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.SituacaoNotaFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.Status;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Validacoes
{
    public class ValidadorEnderecador<T>
    {

        /// <summary>
        /// ObterSchema calls GetType on this field, so it needs an instance built with the
        /// one-argument constructor and a non-null object.
        /// </summary>
        private readonly T _objetoValidacao;

        public ValidadorEnderecador(T objetoValidacao)
        {
            _objetoValidacao = objetoValidacao;
        }

        public ValidadorEnderecador()
        {
        }

        public string ObterSchema()
        {
            // Exact type equality is used, so a subclass of any of these classes matches no branch
            // and ends at the exception.
            if (_objetoValidacao.GetType() == typeof(NFeProc))
                return string.Format("{0}\\procNFe_v4.00.xsd", PastaSchemasNFe);

            if (_objetoValidacao.GetType() == typeof(ProcInutNFe))
                return string.Format("{0}\\procInutNFe_v4.00.xsd", PastaSchemasNFe);

            if (_objetoValidacao.GetType() == typeof(NFe))
                return string.Format("{0}\\nfe_v4.00.xsd", PastaSchemasNFe);

            if (_objetoValidacao.GetType() == typeof(EnviNFe))
                return string.Format("{0}\\enviNFe_v4.00.xsd", PastaSchemasNFe);

            if (_objetoValidacao.GetType() == typeof(InutNFe))
                return string.Format("{0}\\inutNFe_v4.00.xsd", PastaSchemasNFe);

            if (_objetoValidacao.GetType() == typeof(ConsSitNFe))
                return string.Format("{0}\\consSitNFe_v4.00.xsd", PastaSchemasNFe);

            if (_objetoValidacao.GetType() == typeof(ConsReciNFe))
                return string.Format("{0}\\consReciNFe_v4.00.xsd", PastaSchemasNFe);

            if (_objetoValidacao.GetType() == typeof(ConsStatServ))
                return string.Format("{0}\\consStatServ_v4.00.xsd", PastaSchemasNFe);

            if (_objetoValidacao.GetType() == typeof(EnvEvento))
            {
                // The cast is safe because the enclosing check already matched EnvEvento exactly;
                // any tpEvento value not listed falls to the envConfRecebto schema.
                switch ((_objetoValidacao as EnvEvento).evento.infEvento.tpEvento)
                {
                    case (int)Enums.TipoEventoNotaFiscalEletronica.CorrecaoNFe:
                        // Event, download and distribution schemas sit directly under PastaSchemas
                        // in their own folders, not under the NFe subfolder.
                        return string.Format("{0}\\CCe\\envCCe_v1.00.xsd", PastaSchemas);
                    case (int)Enums.TipoEventoNotaFiscalEletronica.CancelarNFe:
                        return string.Format("{0}\\EventoCanc\\envEventoCancNFe_v1.00.xsd", PastaSchemas);
                    case (int)Enums.TipoEventoNotaFiscalEletronica.CancelarNFePorSubstituicao:
                        return string.Format("{0}\\EventoCancSubst\\envEventoCancSubst_v1.00.xsd", PastaSchemas);
                    case (int)Enums.TipoEventoNotaFiscalEletronica.ManifestacaoEntregaNFe:
                        return string.Format("{0}\\Evento_Econf_v1.00\\envEventoEConf_v1.00.xsd", PastaSchemas);
                    case (int)Enums.TipoEventoNotaFiscalEletronica.CancManifestacaoEntregaNFe:
                        return string.Format("{0}\\Evento_Econf_v1.00\\envEventoCancEConf_v1.00.xsd", PastaSchemas);
                    default:
                        return string.Format("{0}\\EventoManifestaDestinat\\envConfRecebto_v1.00.xsd", PastaSchemas);
                }
            }

            if (_objetoValidacao.GetType() == typeof(DownloadNFe))
                return string.Format("{0}\\DownloadNFe\\downloadNFe_v1.00.xsd", PastaSchemas);

            if (_objetoValidacao.GetType() == typeof(DistDFeInt))
                return string.Format("{0}\\NFeDistDFe\\distDFeInt_v1.01.xsd", PastaSchemas);

            throw new Exception("Schema não definido.");
        }

        protected static string PastaExecutavel
        {
            // This is the folder of the running process's main module, so under a hosting process
            // it is the host's folder, not this library's.
            get { return Path.GetDirectoryName(Process.GetCurrentProcess().MainModule.FileName); }
        }

        protected static string PastaSchemas
        {
            // The separators are hard-coded backslashes, so these paths assume Windows;
            // PastaSchemasNFe builds its part with Path.Combine instead.
            get { return string.Format("{0}\\Nfe\\Schemas", PastaExecutavel); }
        }

        private string PastaSchemasNFe
        {
            get { return Path.Combine(PastaSchemas, "NFe"); }
        }
    }
}
