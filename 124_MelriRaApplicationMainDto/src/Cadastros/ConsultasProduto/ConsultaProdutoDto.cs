/*
 * Holds one product's identity and status flags, plus tax fields kept in matching Base and Api
 * pairs: Ncm, Cfop, Cest, and CST codes and rates for Icms, Pis and Cofins. Every string starts
 * empty and its setter rejects null, and both DateTime properties start at DateTime.MinValue.
 * DadosDaApiToText formats only the Api side of each pair into a single line.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto
{
    public class ConsultaProdutoDto 
    {
        /// <summary>
        /// These backing strings start empty, so each string property reads as non-null even if it
        /// was never set. The matching setters throw ArgumentNullException on null, which keeps
        /// that rule in place.
        /// </summary>
        private string _ativo = string.Empty;
        private string _codigoBarras = string.Empty;
        private string _descricao = string.Empty;
        private string _idProdutoServicoEmpresa = string.Empty;

        public string Ativo
        {
            get => _ativo;
            set => _ativo = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string CodigoBarras
        {
            get => _codigoBarras;
            set => _codigoBarras = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string Descricao
        {
            get => _descricao;
            set => _descricao = value ?? throw new ArgumentNullException(nameof(value));
        }

        public string IdProdutoServicoEmpresa
        {
            get => _idProdutoServicoEmpresa;
            set => _idProdutoServicoEmpresa = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Starts explicitly as TributacaoPorCst. Like AliquotaIcmsEcfBase, it has no Api
        /// counterpart.
        /// </summary>
        public Tributacao TributacaoEcfBase { get; set; } = Tributacao.TributacaoPorCst;

        private string _ncmBase = string.Empty;

        public string NcmBase
        {
            get => _ncmBase;
            set => _ncmBase = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _ncmApi = string.Empty;

        public string NcmApi
        {
            get => _ncmApi;
            set => _ncmApi = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _cfopBase = string.Empty;

        public string CfopBase
        {
            get => _cfopBase;
            set => _cfopBase = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _cfopApi = string.Empty;

        public string CfopApi
        {
            get => _cfopApi;
            set => _cfopApi = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _cestBase = string.Empty;

        public string CestBase
        {
            get => _cestBase;
            set => _cestBase = value ?? throw new ArgumentNullException(nameof(value));
        }

        private string _cestApi = string.Empty;

        public string CestApi
        {
            get => _cestApi;
            set => _cestApi = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Int and decimal fields default to 0, so an unset value reads the same as a real CST 0 or
        /// a 0% rate. Each Base value is paired with an Api value of the same type.
        /// </summary>
        public int CstIcmsBase { get; set; }
        public int CstIcmsApi { get; set; }
        public decimal AliquotaIcmsBase { get; set; }
        public decimal AliquotaIcmsApi { get; set; }
        public decimal AliquotaIcmsEcfBase { get; set; }

        public int CstPisBase { get; set; }
        public int CstPisApi { get; set; }
        public decimal AliquotaPisBase { get; set; }
        public decimal AliquotaPisApi { get; set; }

        public int CstCofinsBase { get; set; }
        public int CstCofinsApi { get; set; }
        public decimal AliquotaCofinsBase { get; set; }
        public decimal AliquotaCofinsApi { get; set; }

        /// <summary>
        /// DateTime is a value type, so "not set" shows up as DateTime.MinValue rather than null.
        /// Code that needs to detect a missing date must compare against MinValue.
        /// DataUltimaConsultaTributaria uses the same default.
        /// </summary>
        public DateTime DataInclusao { get; set; } = DateTime.MinValue;

        public bool ConsultadoViaCodigoBarras { get; set; }
        public bool ConsultadoViaNcmECest { get; set; }

        public bool EnviadoParaAnalise { get; set; }
        public bool ConsultaProibida { get; set; }
        public bool RetornoProdutoPendente { get; set; }

        public DateTime DataUltimaConsultaTributaria { get; set; } = DateTime.MinValue;

        private string _nomeUsuario = string.Empty;

        public string NomeUsuario
        {
            get => _nomeUsuario;
            set => _nomeUsuario = value ?? throw new ArgumentNullException(nameof(value));
        }

        /// <summary>
        /// Rebuilt on every read and uses only the Api fields. For example, NcmApi "1234" and
        /// CfopApi "5102" produce "Ncm: 1234 Cfop: 5102 ...". Decimal rates are formatted with the
        /// current culture, so 18.5 may appear as 18,5.
        /// </summary>
        public string DadosDaApiToText =>
            $"Ncm: {NcmApi} Cfop: {CfopApi} Cest: {CestApi} CstIcms: {CstIcmsApi} %Icms: {AliquotaIcmsApi} CstPis: {CstPisApi} %Pis: {AliquotaPisApi} CstCofins: {CstCofinsApi} %Cofins: {AliquotaCofinsApi}";
    }
}
