/*
 * Fluent builder for DiItemFacade. Each Setar method stores one value in a field and returns the
 * same factory, so calls chain in any order and a repeated call overwrites the earlier value.
 * Criar passes every stored value to the DiItemFacade constructor at once. Values that were never
 * set keep their defaults: null strings, zero numbers and DateTime.MinValue dates.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class DiItemFacadeFactory
    {
        /// <summary>
        /// Must be set before Criar. The DiItemFacade constructor calls Obter on it, so leaving it
        /// null makes Criar throw a NullReferenceException.
        /// </summary>
        private IAdiFacade _adiFacade;
        private string _codigoExportador;
        private string _ufTerceiro;
        private string _cnpj;
        private string _cpf;
        private int _tipoImportacaoIntermediacao;
        private decimal _valorAfrmm;
        private int _tipoTransporteImportacao;
        private DateTime _dataDesembaraco;
        private string _ufDesembaraco;
        private string _localDesembaraco;
        private DateTime _dataRegistro;
        private string _numeroDocumentoImportacao;

        public DiItemFacadeFactory SetarNumeroDocumentImportacao(string numeroDocumentImportacao)
        {
            // The number, location, state and exporter code go through LimparEspacos when stored.
            // The constructor then cleans the location again with its own helpers.
            _numeroDocumentoImportacao = HelperString.LimparEspacos(numeroDocumentImportacao);
            return this;
        }

        public DiItemFacadeFactory SetarDataRegistro(DateTime dataRegistro)
        {
            _dataRegistro = dataRegistro;
            return this;
        }

        public DiItemFacadeFactory SetarLocalDesembaraco(string localDesembaraco)
        {
            _localDesembaraco = HelperString.LimparEspacos(localDesembaraco);
            return this;
        }

        public DiItemFacadeFactory SetarUfDesembaraco(string ufDesembaraco)
        {
            _ufDesembaraco = HelperString.LimparEspacos(ufDesembaraco);
            return this;
        }

        public DiItemFacadeFactory SetarDataDesembaraco(DateTime dataDesembaraco)
        {
            _dataDesembaraco = dataDesembaraco;
            return this;
        }

        public DiItemFacadeFactory SetarTipoTransporteImportacao(int tipoTransporteImportacao)
        {
            _tipoTransporteImportacao = tipoTransporteImportacao;
            return this;
        }

        public DiItemFacadeFactory SetarValorAfrmm(decimal valorAfrmm)
        {
            _valorAfrmm = valorAfrmm;
            return this;
        }

        public DiItemFacadeFactory SetarTipoImportacaoIntermediacao(int tipoImportacaoIntermediacao)
        {
            _tipoImportacaoIntermediacao = tipoImportacaoIntermediacao;
            return this;
        }

        /// <summary>
        /// CNPJ, CPF and UFTerceiro are kept exactly as given here. Their filtering, CopiarTexto
        /// cut and IsEmptyUseNull handling all happen in the DiItemFacade constructor.
        /// </summary>
        public DiItemFacadeFactory SetarCnpj(string cnpj)
        {
            _cnpj = cnpj;
            return this;
        }

        public DiItemFacadeFactory SetarCpf(string cpf)
        {
            _cpf = cpf;
            return this;
        }

        public DiItemFacadeFactory SetarUfTerceiro(string ufTerceiro)
        {
            _ufTerceiro = ufTerceiro;
            return this;
        }

        public DiItemFacadeFactory SetarCodigoExportador(string codigoExportador)
        {
            _codigoExportador = HelperString.LimparEspacos(codigoExportador);
            return this;
        }

        public DiItemFacadeFactory SetarAdiFacade(IAdiFacade adiFacade)
        {
            _adiFacade = adiFacade;
            return this;
        }

        /// <summary>
        /// Builds a new DiItemFacade from the current field values on every call. The factory is
        /// not reset afterwards, so it can be reused for a similar item after changing only some
        /// fields.
        /// </summary>
        public IDiItemFacade Criar()
        {
            return new DiItemFacade(_numeroDocumentoImportacao, _dataRegistro, _localDesembaraco, _ufDesembaraco,
                _dataDesembaraco, _tipoTransporteImportacao, _valorAfrmm, _tipoImportacaoIntermediacao, _cnpj, _cpf, 
                _ufTerceiro, _codigoExportador, _adiFacade);
        }
    }
}
