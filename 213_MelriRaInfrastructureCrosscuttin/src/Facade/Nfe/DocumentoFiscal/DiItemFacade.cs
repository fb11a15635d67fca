/*
 * Builds one DI record from the values given to the constructor, cleaning some text fields on the
 * way, and pulls its list of adi entries from the supplied IAdiFacade. The record is built once,
 * and Obter returns it cast with `as` to whatever type the caller asks for.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DiItemFacade : IDiItemFacade
    {
        /// <summary>
        /// Set only in the constructor and never replaced, so every Obter call returns this same
        /// instance.
        /// </summary>
        private readonly DI _di;

        public DiItemFacade(string numeroDocumentoImportacao,
                            DateTime dataRegistro,
                            string localDesembaraco,
                            string uFDesembaraco,
                            DateTime dataDesembaraco,
                            int tipoTransporteImportacao,
                            decimal valorAFRMM,
                            int tipoImportacaoIntermediacao,
                            string cnpj,
                            string cpf,
                            string uFTerceiro,
                            string codigoExportador,
                            IAdiFacade adiBaseFacade)
        {
            // The location text goes through RemoverCaracteresEspeciaisParaNfe and then
            // RemoverAcentos. CNPJ is filtered with RemoveCaracteresAlfanumerico and CPF with
            // ApenasNumeros. Each is then passed to CopiarTexto with 0 and 14 (the CNPJ digit
            // count) or 11 (the CPF digit count), and finally to IsEmptyUseNull, as UFTerceiro and
            // cExportador are. nDI and UFDesemb are stored as given. adiBaseFacade must not be
            // null, because its Obter is called here.
            _di = new DI
            {
                nDI = numeroDocumentoImportacao,
                dDI = dataRegistro,
                xLocDesemb = HelperString.RemoverAcentos(HelperString.RemoverCaracteresEspeciaisParaNfe(localDesembaraco), false),
                UFDesemb = uFDesembaraco,
                dDesemb = dataDesembaraco,
                tpViaTransp = tipoTransporteImportacao,
                vAFRMM = valorAFRMM,
                tpIntermedio = tipoImportacaoIntermediacao,
                CNPJ = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(cnpj), 0, 14, true)),
                CPF = HelperString.IsEmptyUseNull(HelperString.CopiarTexto(HelperString.ApenasNumeros(cpf), 0, 11, true)),
                UFTerceiro = HelperString.IsEmptyUseNull(uFTerceiro),
                cExportador = HelperString.IsEmptyUseNull(codigoExportador),
                adi = adiBaseFacade.Obter<List<NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.I01.adi>>()
            };
        }

        /// <summary>
        /// Returns the stored DI itself, not a copy, so a caller's changes show up in later calls.
        /// `as` yields null when TDi is neither DI nor a type DI converts to by reference.
        /// </summary>
        public TDi Obter<TDi>() where TDi : class
        {
            return _di as TDi;
        }
    }
}
