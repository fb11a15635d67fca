/*
 * Holds one log record that pairs most product tax values as a Base side and an Api side, next to
 * the product's internal code, barcode, description, Uf, a reference ObjectId and a user name, and
 * is stored in the collection named by the CollectionName attribute. Instances come either from
 * the full constructor, which assigns every property and then calls ComId with the id argument, or
 * from Criar, which returns an instance whose fields all hold their type defaults. Each Com method
 * first writes one property on the instance it is called on. It then calls Build, which feeds all
 * current property values back through the full constructor with default(ObjectId) as id and
 * returns that new object. Chained calls therefore move from copy to copy, and each step also
 * leaves its value on the object it was called on.
 */
using MongoDB.Bson;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Extension;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto
{
    /// <summary>
    /// Only Uf and ProdutoEmpresaReferencia have public setters; every other property has a
    /// protected setter, so code outside this type and its subclasses changes those only through
    /// the constructor or the Com methods. Several Base/Api pairs differ in type between their two
    /// sides, so read both declarations before comparing a pair.
    /// </summary>
    [CollectionName("ConsultasProdutoIMendesLog")]
    public class ConsultaProdutoIMendesLog : EntityBase
    {
        /// <summary>
        /// Null on an instance made by Criar until the constructor or ComCodigoInterno sets it;
        /// Build copies the current value unchanged into each new instance.
        /// </summary>
        public virtual string CodigoInterno
        {
            get { return _codigoInterno; }
            protected set { _codigoInterno = value; }
        }
        /// <summary>
        /// Same lifecycle as CodigoInterno: null after Criar, set by the constructor or
        /// ComCodigoBarras, and copied as is by Build.
        /// </summary>
        public virtual string CodigoBarras
        {
            get { return _codigoBarras; }
            protected set { _codigoBarras = value; }
        }
        public virtual string Descricao
        {
            get { return _descricao; }
            protected set { _descricao = value; }
        }
        /// <summary>
        /// The index name given here is not the property name; it matches the constructor parameter
        /// produtoServicoEmpresaReferencia.
        /// </summary>
        [Index("ProdutoServicoEmpresaReferencia")]
        public virtual ObjectId ProdutoEmpresaReferencia
        {
            get { return _produtoEmpresaReferencia; }
            set { _produtoEmpresaReferencia = value; }
        }
        /// <summary>
        /// Public setter, unlike most properties here, so it can be reassigned directly without
        /// going through ComUf and Build.
        /// </summary>
        public virtual string Uf
        {
            get { return _uf; }
            set { _uf = value; }
        }
        /// <summary>
        /// NcmBase and NcmApi are both strings, so the two sides compare directly; either may be
        /// null after Criar.
        /// </summary>
        public virtual string NcmBase
        {
            get { return _ncmBase; }
            protected set { _ncmBase = value; }
        }
        public virtual string NcmApi
        {
            get { return _ncmApi; }
            protected set { _ncmApi = value; }
        }
        /// <summary>
        /// CfopBase and CfopApi are both int and start at 0 after Criar, so a stored 0 looks the
        /// same as a value that was never set.
        /// </summary>
        public virtual int CfopBase
        {
            get { return _cfopBase; }
            protected set { _cfopBase = value; }
        }
        public virtual int CfopApi
        {
            get { return _cfopApi; }
            protected set { _cfopApi = value; }
        }
        public virtual string CestBase
        {
            get { return _cestBase; }
            protected set { _cestBase = value; }
        }
        public virtual string CestApi
        {
            get { return _cestApi; }
            protected set { _cestApi = value; }
        }
        /// <summary>
        /// CstIcmsBase is an int while CstIcmsApi is a string, so comparing the pair needs a
        /// conversion; for example the text "05" and the int 5 are unequal until the string is
        /// parsed.
        /// </summary>
        public virtual int CstIcmsBase
        {
            get { return _cstIcmsBase; }
            protected set { _cstIcmsBase = value; }
        }
        public virtual string CstIcmsApi
        {
            get { return _cstIcmsApi; }
            protected set { _cstIcmsApi = value; }
        }
        /// <summary>
        /// From here most properties are decimal Base/Api pairs, each starting at 0 on an instance
        /// from Criar.
        /// </summary>
        public virtual decimal AliquotaIcmsBase
        {
            get { return _aliquotaIcmsBase; }
            protected set { _aliquotaIcmsBase = value; }
        }
        public virtual decimal AliquotaIcmsApi
        {
            get { return _aliquotaIcmsApi; }
            protected set { _aliquotaIcmsApi = value; }
        }
        public virtual decimal AliquotaIcmsStBase
        {
            get { return _aliquotaIcmsStBase; }
            protected set { _aliquotaIcmsStBase = value; }
        }
        public virtual decimal AliquotaIcmsStApi
        {
            get { return _aliquotaIcmsStApi; }
            protected set { _aliquotaIcmsStApi = value; }
        }
        /// <summary>
        /// These four reduction rates carry the Aliquota prefix, while the later
        /// ReducaoBaseCalculoIcmsEfetivo pair does not; the constructor takes these four right
        /// after the IcmsSt rate pair.
        /// </summary>
        public virtual decimal AliquotaReducaoBaseCalculoIcmsBase
        {
            get { return _aliquotaReducaoBaseCalculoIcmsBase; }
            protected set { _aliquotaReducaoBaseCalculoIcmsBase = value; }
        }
        public virtual decimal AliquotaReducaoBaseCalculoIcmsApi
        {
            get { return _aliquotaReducaoBaseCalculoIcmsApi; }
            protected set { _aliquotaReducaoBaseCalculoIcmsApi = value; }
        }
        public virtual decimal AliquotaReducaoBaseCalculoIcmsStBase
        {
            get { return _aliquotaReducaoBaseCalculoIcmsStBase; }
            protected set { _aliquotaReducaoBaseCalculoIcmsStBase = value; }
        }
        public virtual decimal AliquotaReducaoBaseCalculoIcmsStApi
        {
            get { return _aliquotaReducaoBaseCalculoIcmsStApi; }
            protected set { _aliquotaReducaoBaseCalculoIcmsStApi = value; }
        }
        public virtual decimal AliquotaMvaBase
        {
            get { return _aliquotaMvaBase; }
            protected set { _aliquotaMvaBase = value; }
        }
        public virtual decimal AliquotaMvaApi
        {
            get { return _aliquotaMvaApi; }
            protected set { _aliquotaMvaApi = value; }
        }
        public virtual decimal AliquotaIcmsEcfBase
        {
            get { return _aliquotaIcmsEcfBase; }
            protected set { _aliquotaIcmsEcfBase = value; }
        }
        public virtual decimal AliquotaIcmsEcfApi
        {
            get { return _aliquotaIcmsEcfApi; }
            protected set { _aliquotaIcmsEcfApi = value; }
        }
        public virtual decimal AliquotaFcpBase
        {
            get { return _aliquotaFcpBase; }
            protected set { _aliquotaFcpBase = value; }
        }
        public virtual decimal AliquotaFcpApi
        {
            get { return _aliquotaFcpApi; }
            protected set { _aliquotaFcpApi = value; }
        }
        /// <summary>
        /// Both sides use the Tributacao enum; after Criar they hold that enum's zero value,
        /// whether or not a named member equals 0.
        /// </summary>
        public virtual Infrastructure.Crosscutting.Enum.Tributacao TributacaoEcfBase
        {
            get { return _tributacaoEcfBase; }
            protected set { _tributacaoEcfBase = value; }
        }
        public virtual Infrastructure.Crosscutting.Enum.Tributacao TributacaoEcfApi
        {
            get { return _tributacaoEcfApi; }
            protected set { _tributacaoEcfApi = value; }
        }
        /// <summary>
        /// Same split as the Icms CST pair: CstPisBase is an int, CstPisApi a string.
        /// </summary>
        public virtual int CstPisBase
        {
            get { return _cstPisBase; }
            protected set { _cstPisBase = value; }
        }
        public virtual string CstPisApi
        {
            get { return _cstPisApi; }
            protected set { _cstPisApi = value; }
        }
        public virtual decimal AliquotaPisBase
        {
            get { return _aliquotaPisBase; }
            protected set { _aliquotaPisBase = value; }
        }
        public virtual decimal AliquotaPisApi
        {
            get { return _aliquotaPisApi; }
            protected set { _aliquotaPisApi = value; }
        }
        /// <summary>
        /// Same int-versus-string split as CstPis: CstCofinsBase is an int, CstCofinsApi a string.
        /// </summary>
        public virtual int CstCofinsBase
        {
            get { return _cstCofinsBase; }
            protected set { _cstCofinsBase = value; }
        }
        public virtual string CstCofinsApi
        {
            get { return _cstCofinsApi; }
            protected set { _cstCofinsApi = value; }
        }
        public virtual decimal AliquotaCofinsBase
        {
            get { return _aliquotaCofinsBase; }
            protected set { _aliquotaCofinsBase = value; }
        }
        public virtual decimal AliquotaCofinsApi
        {
            get { return _aliquotaCofinsApi; }
            protected set { _aliquotaCofinsApi = value; }
        }
        public virtual decimal AliquotaIpiBase
        {
            get { return _aliquotaIpiBase; }
            protected set { _aliquotaIpiBase = value; }
        }
        public virtual decimal AliquotaIpiApi
        {
            get { return _aliquotaIpiApi; }
            protected set { _aliquotaIpiApi = value; }
        }
        /// <summary>
        /// CodigoEnquadramentoIpiBase is an int and CodigoEnquadramentoIpiApi a string, so after
        /// Criar a Base value of 0 sits beside a null Api value.
        /// </summary>
        public virtual int CodigoEnquadramentoIpiBase
        {
            get { return _codigoEnquadramentoIpiBase; }
            protected set { _codigoEnquadramentoIpiBase = value; }
        }
        public virtual string CodigoEnquadramentoIpiApi
        {
            get { return _codigoEnquadramentoIpiApi; }
            protected set { _codigoEnquadramentoIpiApi = value; }
        }
        /// <summary>
        /// Has no Base/Api counterpart; it is set by the constructor or ComNomeUsuario and carried
        /// into every copy Build makes.
        /// </summary>
        public virtual string NomeUsuario
        {
            get { return _nomeUsuario; }
            protected set { _nomeUsuario = value; }
        }
        /// <summary>
        /// Both sides of the CodigoBeneficioFiscalUf pair are strings.
        /// </summary>
        public virtual string CodigoBeneficioFiscalUfBase
        {
            get { return _codigoBeneficioFiscalUfBase; }
            protected set { _codigoBeneficioFiscalUfBase = value; }
        }
        public virtual string CodigoBeneficioFiscalUfApi
        {
            get { return _codigoBeneficioFiscalUfApi; }
            protected set { _codigoBeneficioFiscalUfApi = value; }
        }
        /// <summary>
        /// Declared before the ReducaoBaseCalculoIcmsEfetivo pair, yet the constructor takes that
        /// reduction pair first and these percentages second; Build follows the constructor's
        /// order.
        /// </summary>
        public virtual decimal PercentualIcmsEfetivoBase
        {
            get { return _percentualIcmsEfetivoBase; }
            protected set { _percentualIcmsEfetivoBase = value; }
        }
        public virtual decimal PercentualIcmsEfetivoApi
        {
            get { return _percentualIcmsEfetivoApi; }
            protected set { _percentualIcmsEfetivoApi = value; }
        }
        public virtual decimal ReducaoBaseCalculoIcmsEfetivoBase
        {
            get { return _reducaoBaseCalculoIcmsEfetivoBase; }
            protected set { _reducaoBaseCalculoIcmsEfetivoBase = value; }
        }
        public virtual decimal ReducaoBaseCalculoIcmsEfetivoApi
        {
            get { return _reducaoBaseCalculoIcmsEfetivoApi; }
            protected set { _reducaoBaseCalculoIcmsEfetivoApi = value; }
        }
        /// <summary>
        /// From the Cbs group on, CST and classification codes are strings on both sides, unlike
        /// the Icms, Pis and Cofins CST pairs, whose Base side is an int.
        /// </summary>
        public virtual string CstCbsBase
        {
            get { return _cstCbsBase; }
            protected set { _cstCbsBase = value; }
        }
        public virtual string CstCbsApi
        {
            get { return _cstCbsApi; }
            protected set { _cstCbsApi = value; }
        }
        public virtual string ClassificacaoTributariaCbsBase
        {
            get { return _classificacaoTributariaCbsBase; }
            protected set { _classificacaoTributariaCbsBase = value; }
        }
        public virtual string ClassificacaoTributariaCbsApi
        {
            get { return _classificacaoTributariaCbsApi; }
            protected set { _classificacaoTributariaCbsApi = value; }
        }
        public virtual decimal AliquotaCbsBase
        {
            get { return _aliquotaCbsBase; }
            protected set { _aliquotaCbsBase = value; }
        }
        public virtual decimal AliquotaCbsApi
        {
            get { return _aliquotaCbsApi; }
            protected set { _aliquotaCbsApi = value; }
        }
        public virtual decimal ReducaoCbsBase
        {
            get { return _reducaoCbsBase; }
            protected set { _reducaoCbsBase = value; }
        }
        public virtual decimal ReducaoCbsApi
        {
            get { return _reducaoCbsApi; }
            protected set { _reducaoCbsApi = value; }
        }
        public virtual string CstIbsBase
        {
            get { return _cstIbsBase; }
            protected set { _cstIbsBase = value; }
        }
        public virtual string CstIbsApi
        {
            get { return _cstIbsApi; }
            protected set { _cstIbsApi = value; }
        }
        public virtual string ClassificacaoTributariaIbsBase
        {
            get { return _classificacaoTributariaIbsBase; }
            protected set { _classificacaoTributariaIbsBase = value; }
        }
        public virtual string ClassificacaoTributariaIbsApi
        {
            get { return _classificacaoTributariaIbsApi; }
            protected set { _classificacaoTributariaIbsApi = value; }
        }
        /// <summary>
        /// The Ibs rate has a separate municipal pair below; ComAliquotaEstadualIbsApi is the
        /// method that writes AliquotaIbsApi.
        /// </summary>
        public virtual decimal AliquotaIbsBase
        {
            get { return _aliquotaIbsBase; }
            protected set { _aliquotaIbsBase = value; }
        }
        public virtual decimal AliquotaIbsApi
        {
            get { return _aliquotaIbsApi; }
            protected set { _aliquotaIbsApi = value; }
        }
        /// <summary>
        /// Declared Api first and Base second, which is also the order the constructor and Build
        /// use for this pair, the reverse of every other pair.
        /// </summary>
        public virtual decimal AliquotaIbsMunicipalApi
        {
            get { return _aliquotaIbsMunicipalApi; }
            protected set { _aliquotaIbsMunicipalApi = value; }
        }
        public virtual decimal AliquotaIbsMunicipalBase
        {
            get { return _aliquotaIbsMunicipalBase; }
            protected set { _aliquotaIbsMunicipalBase = value; }
        }
        public virtual decimal ReducaoIbsBase
        {
            get { return _reducaoIbsBase; }
            protected set { _reducaoIbsBase = value; }
        }
        public virtual decimal ReducaoIbsApi
        {
            get { return _reducaoIbsApi; }
            protected set { _reducaoIbsApi = value; }
        }
        /// <summary>
        /// The Is group holds only a rate and a reduction, each as Base and Api, with no CST or
        /// classification fields.
        /// </summary>
        public virtual decimal AliquotaIsBase
        {
            get { return _aliquotaIsBase; }
            protected set { _aliquotaIsBase = value; }
        }
        public virtual decimal AliquotaIsApi
        {
            get { return _aliquotaIsApi; }
            protected set { _aliquotaIsApi = value; }
        }
        public virtual decimal ReducaoIsBase
        {
            get { return _reducaoIsBase; }
            protected set { _reducaoIsBase = value; }
        }
        public virtual decimal ReducaoIsApi
        {
            get { return _reducaoIsApi; }
            protected set { _reducaoIsApi = value; }
        }

        #region cstr
        /// <summary>
        /// Backing fields for every string property; each starts null, and the constructor fills
        /// them only through the property setters.
        /// </summary>
        private string _codigoInterno, _codigoBarras, _descricao, _uf, _ncmBase, _ncmApi, _cestBase, _cestApi, _cstIcmsApi, _codigoEnquadramentoIpiApi,
            _nomeUsuario, _codigoBeneficioFiscalUfBase, _codigoBeneficioFiscalUfApi, _cstCbsBase, _cstCbsApi, _classificacaoTributariaCbsBase, _classificacaoTributariaCbsApi, _cstIbsBase, _cstIbsApi, _classificacaoTributariaIbsBase,
            _classificacaoTributariaIbsApi, _cstPisApi, _cstCofinsApi;
        /// <summary>
        /// Backing field for ProdutoEmpresaReferencia, written by the constructor, the public
        /// setter or ComProdutoEmpresaReferencia.
        /// </summary>
        private ObjectId _produtoEmpresaReferencia;
        /// <summary>
        /// Backing fields for the int properties: the Base sides of the Icms, Pis and Cofins CST
        /// pairs and of the enquadramento code, plus both Cfop values; all start at 0.
        /// </summary>
        private int _cstIcmsBase, _cstPisBase, _cstCofinsBase, _codigoEnquadramentoIpiBase, _cfopBase, _cfopApi;

        /// <summary>
        /// Backing fields for every decimal property, each 0 on an instance from Criar.
        /// </summary>
        private decimal _aliquotaIcmsBase, _aliquotaIcmsApi, _aliquotaIcmsStBase, _aliquotaIcmsStApi, _aliquotaReducaoBaseCalculoIcmsBase, _aliquotaReducaoBaseCalculoIcmsApi, _aliquotaReducaoBaseCalculoIcmsStBase, _aliquotaReducaoBaseCalculoIcmsStApi, _aliquotaIcmsEcfBase, _aliquotaIcmsEcfApi, _aliquotaFcpBase, _aliquotaFcpApi,
            _aliquotaMvaApi, _aliquotaMvaBase, _percentualIcmsEfetivoBase, _percentualIcmsEfetivoApi, _reducaoBaseCalculoIcmsEfetivoBase, _reducaoBaseCalculoIcmsEfetivoApi, _aliquotaPisBase, _aliquotaPisApi, _aliquotaCofinsBase, _aliquotaCofinsApi, _aliquotaIbsBase, _aliquotaIbsApi,
            _aliquotaIbsMunicipalApi, _aliquotaIbsMunicipalBase, _reducaoIbsBase, _reducaoIbsApi, _aliquotaIsBase, _aliquotaIsApi, _reducaoIsBase, _reducaoIsApi, _aliquotaIpiBase, _aliquotaIpiApi, _aliquotaCbsBase, _aliquotaCbsApi, _reducaoCbsBase, _reducaoCbsApi;

        /// <summary>
        /// Backing fields for the two Tributacao enum values.
        /// </summary>
        private Infrastructure.Crosscutting.Enum.Tributacao _tributacaoEcfBase, _tributacaoEcfApi;

        /// <summary>
        /// Assigns every property from its argument and then gives the instance the id argument
        /// through ComId; the MethodImpl attribute keeps the JIT from inlining this constructor.
        /// Arguments are positional and most share the decimal type, so swapping two still
        /// compiles. Build must pass its values in exactly this order, including
        /// reducaoBaseCalculoIcmsEfetivo before percentualIcmsEfetivo and aliquotaIbsMunicipalApi
        /// before aliquotaIbsMunicipalBase.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ConsultaProdutoIMendesLog(string codigoInterno, string codigoBarras, string descricao, ObjectId produtoServicoEmpresaReferencia,
        string uf, string ncmBase, string ncmApi, int cfopBase, int cfopApi,
        string cestBase, string cestApi, int cstIcmsBase, string cstIcmsApi, decimal aliquotaIcmsBase,
        decimal aliquotaIcmsApi, decimal aliquotaIcmsStBase, decimal aliquotaIcmsStApi, decimal aliquotaReducaoBaseCalculoIcmsBase,
        decimal aliquotaReducaoBaseCalculoIcmsApi, decimal aliquotaReducaoBaseCalculoIcmsStBase, decimal aliquotaReducaoBaseCalculoIcmsStApi,
        decimal aliquotaMvaBase, decimal aliquotaMvaApi, decimal aliquotaIcmsEcfBase, decimal aliquotaIcmsEcfApi, decimal aliquotaFcpBase,
        decimal aliquotaFcpApi, Infrastructure.Crosscutting.Enum.Tributacao tributacaoEcfBase,
        Infrastructure.Crosscutting.Enum.Tributacao tributacaoEcfApi, int cstPisBase, string cstPisApi, decimal aliquotaPisBase,
        decimal aliquotaPisApi, int cstCofinsBase, string cstCofinsApi, decimal aliquotaCofinsBase, decimal aliquotaCofinsApi,
        decimal aliquotaIpiBase, decimal aliquotaIpiApi, int codigoEnquadramentoIpiBase, string codigoEnquadramentoIpiApi,
        string nomeUsuario, string codigoBeneficioFiscalUfBase, string codigoBeneficioFiscalUfApi, decimal reducaoBaseCalculoIcmsEfetivoBase,
        decimal reducaoBaseCalculoIcmsEfetivoApi, decimal percentualIcmsEfetivoBase, decimal percentualIcmsEfetivoApi,
        string cstCbsBase, string cstCbsApi, string classificacaoTributariaCbsBase, string classificacaoTributariaCbsApi,
        decimal aliquotaCbsBase, decimal aliquotaCbsApi, decimal reducaoCbsBase, decimal reducaoCbsApi,
        string cstIbsBase, string cstIbsApi, string classificacaoTributariaIbsBase, string classificacaoTributariaIbsApi,
        decimal aliquotaIbsBase, decimal aliquotaIbsApi, decimal reducaoIbsBase, decimal reducaoIbsApi,
        decimal aliquotaIsBase, decimal aliquotaIsApi, decimal reducaoIsBase, decimal reducaoIsApi,
        decimal aliquotaIbsMunicipalApi, decimal aliquotaIbsMunicipalBase,
            ObjectId id = new ObjectId())
        {
            {
                // Values go through the property setters, not the fields, so a subclass that
                // overrides one of these virtual properties has its setter run here, before the
                // subclass constructor body.
                CodigoInterno = codigoInterno;
                CodigoBarras = codigoBarras;
                Descricao = descricao;
                // The parameter named produtoServicoEmpresaReferencia is what fills
                // ProdutoEmpresaReferencia.
                ProdutoEmpresaReferencia = produtoServicoEmpresaReferencia;
                Uf = uf;
                NcmBase = ncmBase;
                NcmApi = ncmApi;
                CfopBase = cfopBase;
                CfopApi = cfopApi;
                CestBase = cestBase;
                CestApi = cestApi;
                CstIcmsBase = cstIcmsBase;
                CstIcmsApi = cstIcmsApi;
                AliquotaIcmsBase = aliquotaIcmsBase;
                AliquotaIcmsApi = aliquotaIcmsApi;
                AliquotaIcmsStBase = aliquotaIcmsStBase;
                AliquotaIcmsStApi = aliquotaIcmsStApi;
                AliquotaReducaoBaseCalculoIcmsBase = aliquotaReducaoBaseCalculoIcmsBase;
                AliquotaReducaoBaseCalculoIcmsApi = aliquotaReducaoBaseCalculoIcmsApi;
                AliquotaReducaoBaseCalculoIcmsStBase = aliquotaReducaoBaseCalculoIcmsStBase;
                AliquotaReducaoBaseCalculoIcmsStApi = aliquotaReducaoBaseCalculoIcmsStApi;
                AliquotaMvaBase = aliquotaMvaBase;
                AliquotaMvaApi = aliquotaMvaApi;
                AliquotaIcmsEcfBase = aliquotaIcmsEcfBase;
                AliquotaIcmsEcfApi = aliquotaIcmsEcfApi;
                AliquotaFcpBase = aliquotaFcpBase;
                AliquotaFcpApi = aliquotaFcpApi;
                // Enum values are stored as given; nothing limits them to defined Tributacao
                // members.
                TributacaoEcfBase = tributacaoEcfBase;
                TributacaoEcfApi = tributacaoEcfApi;
                CstPisBase = cstPisBase;
                CstPisApi = cstPisApi;
                AliquotaPisBase = aliquotaPisBase;
                AliquotaPisApi = aliquotaPisApi;
                CstCofinsBase = cstCofinsBase;
                CstCofinsApi = cstCofinsApi;
                AliquotaCofinsBase = aliquotaCofinsBase;
                AliquotaCofinsApi = aliquotaCofinsApi;
                AliquotaIpiBase = aliquotaIpiBase;
                AliquotaIpiApi = aliquotaIpiApi;
                CodigoEnquadramentoIpiBase = codigoEnquadramentoIpiBase;
                CodigoEnquadramentoIpiApi = codigoEnquadramentoIpiApi;
                // NomeUsuario sits among the tax pairs in the argument list, so its position, not
                // its name, decides which value lands here.
                NomeUsuario = nomeUsuario;
                CodigoBeneficioFiscalUfBase = codigoBeneficioFiscalUfBase;
                CodigoBeneficioFiscalUfApi = codigoBeneficioFiscalUfApi;
                ReducaoBaseCalculoIcmsEfetivoBase = reducaoBaseCalculoIcmsEfetivoBase;
                ReducaoBaseCalculoIcmsEfetivoApi = reducaoBaseCalculoIcmsEfetivoApi;
                PercentualIcmsEfetivoBase = percentualIcmsEfetivoBase;
                PercentualIcmsEfetivoApi = percentualIcmsEfetivoApi;
                CstCbsBase = cstCbsBase;
                CstCbsApi = cstCbsApi;
                ClassificacaoTributariaCbsBase = classificacaoTributariaCbsBase;
                ClassificacaoTributariaCbsApi = classificacaoTributariaCbsApi;
                AliquotaCbsBase = aliquotaCbsBase;
                AliquotaCbsApi = aliquotaCbsApi;
                ReducaoCbsBase = reducaoCbsBase;
                ReducaoCbsApi = reducaoCbsApi;
                CstIbsBase = cstIbsBase;
                CstIbsApi = cstIbsApi;
                ClassificacaoTributariaIbsBase = classificacaoTributariaIbsBase;
                ClassificacaoTributariaIbsApi = classificacaoTributariaIbsApi;
                AliquotaIbsBase = aliquotaIbsBase;
                AliquotaIbsApi = aliquotaIbsApi;
                ReducaoIbsBase = reducaoIbsBase;
                ReducaoIbsApi = reducaoIbsApi;
                AliquotaIsBase = aliquotaIsBase;
                AliquotaIsApi = aliquotaIsApi;
                ReducaoIsBase = reducaoIsBase;
                ReducaoIsApi = reducaoIsApi;
                // Api before Base here, matching the parameter order.
                AliquotaIbsMunicipalApi = aliquotaIbsMunicipalApi;
                AliquotaIbsMunicipalBase = aliquotaIbsMunicipalBase;
                // Runs only after every property is assigned; Build reaches this line with
                // default(ObjectId), and a caller that omits id passes new ObjectId().
                this.ComId(id);
            }
        }
        #endregion

        #region #0000004 - [.ctor] Construtor padrão
        /// <summary>
        /// Called only by Criar in the code here; it leaves every field at its type default and,
        /// unlike the full constructor, does not call ComId.
        /// </summary>
        private ConsultaProdutoIMendesLog()
        {
        }
        #endregion

        #region # 0000007 - [Método/Construtor] ComCodigoInterno
        /// <summary>
        /// Example: x.ComCodigoInterno("A1") sets x.CodigoInterno to "A1" and returns a different
        /// object y whose CodigoInterno is also "A1"; later changes to x do not reach y, and y's id
        /// came from default(ObjectId), not from x.
        /// </summary>
        public virtual ConsultaProdutoIMendesLog ComCodigoInterno(string codigoInterno)
        {
            CodigoInterno = codigoInterno;
            return Build();
        }
        #endregion

        #region # 0000008 -  [Método/Construtor] ComCodigoBarras
        /// <summary>
        /// Null or empty text is stored unchanged and the barcode is not checked; CodigoInterno and
        /// every other value already on this instance pass into the returned copy.
        /// </summary>
        public virtual ConsultaProdutoIMendesLog ComCodigoBarras(string codigobarras)
        {
            CodigoBarras = codigobarras;
            return Build();
        }
        #endregion

        #region #0000011 - [Evento/Método/Construtor] Criar (construtor estatico para pegar a instancia do objeto)
        /// <summary>
        /// construtor estatico para pegar a instancia do objeto
        /// </summary>
        /// <returns>retorna a instancia do objeto</returns>
        public static ConsultaProdutoIMendesLog Criar()
        {
            // Goes through the private parameterless constructor, so the result has null strings,
            // zero numbers and default enum values, and ComId is not called on it.
            return new ConsultaProdutoIMendesLog();
        }
        #endregion

        #region #0000015 - [Método/Construtor] ComDescrição (método para atribuir um valor à uma propriedade deste objetos)
        /// <summary>
        /// [0000015] método construtor para preenchimento da descrição do produto 
        /// </summary>
        public virtual ConsultaProdutoIMendesLog ComDescricao(string descricao)
        {
            // Any text, null included, is stored as given; the description is not trimmed or
            // length-checked before Build copies it.
            Descricao = descricao;
            return Build();
        }
        #endregion

        #region #0000018 - [Método/Construtor] ComProdutoEmpresaReferencia (método para atribuir um valor à uma propriedade desste objeto)
        /// <summary>
        /// [0000018] Método para atribuir o produto da empresa de referência
        /// </summary>
        public virtual ConsultaProdutoIMendesLog ComProdutoEmpresaReferencia(ObjectId produtoempresareferencia)
        {
            // The public setter on this property changes only this instance and makes no copy;
            // this method changes this instance and also returns a new one.
            ProdutoEmpresaReferencia = produtoempresareferencia;
            return Build();
        }
        #endregion

        #region #0000020 - [Método/Construtor] ComUf
        public virtual ConsultaProdutoIMendesLog ComUf(string uf)
        {
            // Uf also has a public setter; this method sets the same value and additionally
            // returns the copy made by Build.
            Uf = uf;
            return Build();
        }
        #endregion

        #region #0000022 - [Método/Construtor] ComNcmBase 
        public virtual ConsultaProdutoIMendesLog ComNcmBase(string ncmbase)
        {
            // Sets only the Base side of the Ncm pair; NcmApi keeps its current value and is
            // copied into the result unchanged.
            NcmBase = ncmbase;
            return Build();
        }
        #endregion

        #region #0000023 - [Método/Construtor] ComNcmApi
        public virtual ConsultaProdutoIMendesLog ComNcmApi(string ncmapi)
        {
            // Sets only the Api side; NcmBase is not touched, so the pair can hold two different
            // codes at once.
            NcmApi = ncmapi;
            return Build();
        }
        #endregion

        #region #0000025 - [Método/Construtor] ComCfopBase 
        public virtual ConsultaProdutoIMendesLog ComCfopBase(int cfopbase)
        {
            // Stores the int as given; a 0 here looks the same as the default on an instance from
            // Criar that never received a Cfop.
            CfopBase = cfopbase;
            return Build();
        }
        #endregion

        #region #0000028 - [Método/Construtor] ComCfopApi
        public virtual ConsultaProdutoIMendesLog ComCfopApi(int cfopapi)
        {
            // Writes the Api side of the Cfop pair, also an int, so the two sides compare directly
            // as numbers.
            CfopApi = cfopapi;
            return Build();
        }
        #endregion

        #region #0000030 - [Método/Construtor] ComCestBase
        public virtual ConsultaProdutoIMendesLog ComCestBase(string cestbase)
        {
            // No format check: null, empty or any text goes straight into CestBase and then into
            // the copy.
            CestBase = cestbase;
            return Build();
        }
        #endregion

        #region #0000032 - [Método/Construtor] ComCestApi
        public virtual ConsultaProdutoIMendesLog ComCestApi(string cestapi)
        {
            // Api side of the Cest pair, stored with no more checking than ComCestBase applies.
            CestApi = cestapi;
            return Build();
        }
        #endregion

        #region #0000035 - [Método/Construtor] ComCstIcmsBase
        public virtual ConsultaProdutoIMendesLog ComCstIcmsBase(int csticmsbase)
        {
            // Takes an int, whereas ComCstIcmsApi takes a string for the other side of the same
            // pair.
            CstIcmsBase = csticmsbase;
            return Build();
        }
        #endregion

        #region #0000037 - [Método/Construtor] ComCstIcmsApi
        public virtual ConsultaProdutoIMendesLog ComCstIcmsApi(string csticmsapi)
        {
            // Stores the text unchanged, so a value such as "00" keeps both digits here, while the
            // int Base side would hold 0 for it.
            CstIcmsApi = csticmsapi;
            return Build();
        }
        #endregion

        #region #0000042 - [Método/Construtor] ComAliquotaIcmsBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaIcmsBase(decimal aliquotaicmsbase)
        {
            // No range check: negative rates or rates above 100 are stored exactly as given.
            AliquotaIcmsBase = aliquotaicmsbase;
            return Build();
        }
        #endregion

        #region #0000044 - [Método/Construtor] ComAliquotaIcmsApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaIcmsApi(decimal aliquotaicmsapi)
        {
            // Api counterpart of ComAliquotaIcmsBase, equally unchecked; the Base value already on
            // this instance goes into the copy as it was.
            AliquotaIcmsApi = aliquotaicmsapi;
            return Build();
        }
        #endregion

        #region #0000049 - [Método/Construtor] ComAliquotaIcmsStBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaIcmsStBase(decimal aliquotaicmsstbase)
        {
            // Writes the IcmsSt rate for the Base side only; the plain Icms rate is a separate
            // property written by ComAliquotaIcmsBase.
            AliquotaIcmsStBase = aliquotaicmsstbase;
            return Build();
        }
        #endregion

        #region #0000052 - [Método/Construtor] ComAliquotaIcmsStapi
        public virtual ConsultaProdutoIMendesLog ComAliquotaIcmsStApi(decimal aliquotaicmsstapi)
        {
            // Api side of the IcmsSt rate; a later call to ComAliquotaIcmsStBase on the returned
            // copy leaves this instance unchanged.
            AliquotaIcmsStApi = aliquotaicmsstapi;
            return Build();
        }
        #endregion

        #region #0000056 - [Método/Construtor] ComaliquotaReducaoBaseCalculoIcmsBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaReducaoBaseCalculoIcmsBase(decimal aliquotareducaobasecalculoicmsbase)
        {
            // Writes AliquotaReducaoBaseCalculoIcmsBase, a different property from
            // ReducaoBaseCalculoIcmsEfetivoBase, which ComReducaoBaseCalculoIcmsEfetivoBase
            // writes.
            AliquotaReducaoBaseCalculoIcmsBase = aliquotareducaobasecalculoicmsbase;
            return Build();
        }
        #endregion

        #region #0000058 - [Método/Construtor] ComAliquotaReducaoBaseCalculoIcmsApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaReducaoBaseCalculoIcmsApi(decimal aliquotareducaobasecalculoicmsapi)
        {
            // Api side of the same reduction rate; the St variant is written by
            // ComAliquotaReducaoBaseCalculoIcmsStApi instead.
            AliquotaReducaoBaseCalculoIcmsApi = aliquotareducaobasecalculoicmsapi;
            return Build();
        }
        #endregion

        #region #0000060 - [Método/Construtor] ComAliquotaReducaoBaseCalculoIcmsStBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaReducaoBaseCalculoIcmsStBase(decimal aliquotareducaobasecalculoicmsstbase)
        {
            // Base side of the IcmsSt reduction rate, the third of four similarly named reduction
            // setters.
            AliquotaReducaoBaseCalculoIcmsStBase = aliquotareducaobasecalculoicmsstbase;
            return Build();
        }
        #endregion

        #region #0000062 - [Método/Construtor] ComAliquotaReducaoBaseCalculoIcmsStApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaReducaoBaseCalculoIcmsStApi(decimal aliquotareducaobasecalculoicmsstapi)
        {
            // Api side of the IcmsSt reduction rate; its value becomes the last of the four
            // reduction arguments Build passes to the constructor.
            AliquotaReducaoBaseCalculoIcmsStApi = aliquotareducaobasecalculoicmsstapi;
            return Build();
        }
        #endregion

        #region #0000066 - [Método/Construtor] ComAliquotaMvaBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaMvaBase(decimal aliquotamvabase)
        {
            // Base side of the Mva rate; decimal keeps the scale it was given, so 40 and 40.00 are
            // stored as passed.
            AliquotaMvaBase = aliquotamvabase;
            return Build();
        }
        #endregion

        #region #0000068 - [Método/Construtor] ComAliquotaMvaApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaMvaApi(decimal aliquotamvaapi)
        {
            // Api side of the Mva rate; the argument goes into AliquotaMvaApi and from there into
            // the instance Build creates.
            AliquotaMvaApi = aliquotamvaapi;
            return Build();
        }
        #endregion

        #region #0000071 - [Método/Construtor] ComAliquotaIcmsEcfBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaIcmsEcfBase(decimal aliquotaicmsecfbase)
        {
            // Base side of the IcmsEcf rate, separate from TributacaoEcfBase, which holds the enum
            // value and is set by ComTributacaoEcfBase.
            AliquotaIcmsEcfBase = aliquotaicmsecfbase;
            return Build();
        }
        #endregion

        #region #0000073 - [Método/Construtor] ComAliquotaIcmsEcfApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaIcmsEcfApi(decimal aliquotaicmsecfapi)
        {
            // Api side of the IcmsEcf rate; like every decimal here it is 0 on an instance from
            // Criar until set.
            AliquotaIcmsEcfApi = aliquotaicmsecfapi;
            return Build();
        }
        #endregion

        #region #0000076 - [Método/Construtor] ComAliquotaFcpBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaFcpBase(decimal aliquotafcpbase)
        {
            // Base side of the Fcp rate; no link to any Icms rate is enforced, so any decimal is
            // stored.
            AliquotaFcpBase = aliquotafcpbase;
            return Build();
        }
        #endregion

        #region #0000079 - [Método/Construtor] ComAliquotaFcpApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaFcpApi(decimal aliquotafcpapi)
        {
            // Api side of the Fcp rate, written on this instance before Build reads it.
            AliquotaFcpApi = aliquotafcpapi;
            return Build();
        }
        #endregion

        #region #0000085 - [Método/Construtor] ComTributacaoEcfBase
        public virtual ConsultaProdutoIMendesLog ComTributacaoEcfBase(Infrastructure.Crosscutting.Enum.Tributacao tributacaoecfbase)
        {
            // Accepts any Tributacao value, including one cast from a number with no named member,
            // because enum arguments are not checked.
            TributacaoEcfBase = tributacaoecfbase;
            return Build();
        }
        #endregion

        #region #0000086 - [Método/Construtor] ComTributacaoEcfApi
        public virtual ConsultaProdutoIMendesLog ComTributacaoEcfApi(Infrastructure.Crosscutting.Enum.Tributacao tributacaoecfapi)
        {
            // Api side of the Tributacao pair; both sides share the same enum type, so they
            // compare directly with ==.
            TributacaoEcfApi = tributacaoecfapi;
            return Build();
        }
        #endregion

        #region #0000091 - [Método/Construtor] ComCstPisBase
        public virtual ConsultaProdutoIMendesLog ComCstPisBase(int cstpisbase)
        {
            // Takes an int, while the Api side set by ComCstPisApi is a string.
            CstPisBase = cstpisbase;
            return Build();
        }
        #endregion

        #region #0000094 - [Método/Construtor] ComCstPisApi
        public virtual ConsultaProdutoIMendesLog ComCstPisApi(string cstpisapi)
        {
            // Stores the text as given without parsing it, so the Base and Api sides of this pair
            // keep different types.
            CstPisApi = cstpisapi;
            return Build();
        }
        #endregion

        #region #0000097 - [Método/Construtor] ComAliquotaPisBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaPisBase(decimal aliquotapisbase)
        {
            // Base side of the Pis rate, stored unchanged with no range check.
            AliquotaPisBase = aliquotapisbase;
            return Build();
        }
        #endregion

        #region #0000099 - [Método/Construtor] ComAliquotaPisApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaPisApi(decimal aliquotapisapi)
        {
            // Api side of the Pis rate; the Pis CST values are not affected.
            AliquotaPisApi = aliquotapisapi;
            return Build();
        }
        #endregion

        #region #0000104 - [Método/Construtor] ComCstCofinsBase
        public virtual ConsultaProdutoIMendesLog ComCstCofinsBase(int cstcofinsbase)
        {
            // Takes an int, like CstPisBase and CstIcmsBase, while its Api side is a string.
            CstCofinsBase = cstcofinsbase;
            return Build();
        }
        #endregion

        #region #0000107 - [Método/Construtor] ComCstCofinsApi
        public virtual ConsultaProdutoIMendesLog ComCstCofinsApi(string cstcofinsapi)
        {
            // String side of the Cofins CST pair; null is accepted and copied.
            CstCofinsApi = cstcofinsapi;
            return Build();
        }
        #endregion

        #region #0000110 - [Método/Construtor] ComAliquotaCofinsBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaCofinsBase(decimal aliquotacofinsbase)
        {
            // Base side of the Cofins rate, independent of the Pis rate even though both are
            // decimals.
            AliquotaCofinsBase = aliquotacofinsbase;
            return Build();
        }
        #endregion

        #region #0000112 - [Método/Construtor] ComAliquotaCofinsApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaCofinsApi(decimal aliquotacofinsapi)
        {
            // Api side of the Cofins rate, written before Build creates the returned copy.
            AliquotaCofinsApi = aliquotacofinsapi;
            return Build();
        }
        #endregion

        #region #0000115 - [Método/Construtor] ComAliquotaIpiBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaIpiBase(decimal aliquotaipibase)
        {
            // Base side of the Ipi rate; both Ipi rate sides are decimal, unlike the enquadramento
            // code pair, which mixes int and string.
            AliquotaIpiBase = aliquotaipibase;
            return Build();
        }
        #endregion

        #region #0000117 - [Método/Construtor] ComAliquotaIpiApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaIpiApi(decimal aliquotaipiapi)
        {
            // Api side of the Ipi rate, stored unchanged.
            AliquotaIpiApi = aliquotaipiapi;
            return Build();
        }
        #endregion

        #region #0000120 - [Método/Construtor] ComCodigoEnquadramentoIpiBase
        public virtual ConsultaProdutoIMendesLog ComCodigoEnquadramentoIpiBase(int codigoenquadramentoipibase)
        {
            // Takes an int for the Base enquadramento code; a 0 here looks the same as an unset
            // value.
            CodigoEnquadramentoIpiBase = codigoenquadramentoipibase;
            return Build();
        }
        #endregion

        #region #0000122 - [Método/Construtor] ComCodigoEnquadramentoIpiApi
        public virtual ConsultaProdutoIMendesLog ComCodigoEnquadramentoIpiApi(string codigoenquadramentoipiapi)
        {
            // Takes a string for the Api enquadramento code, so this pair differs in type like the
            // Icms, Pis and Cofins CST pairs.
            CodigoEnquadramentoIpiApi = codigoenquadramentoipiapi;
            return Build();
        }
        #endregion

        #region #0000124 - [Método/Construtor] ComNomeUsuario
        public virtual ConsultaProdutoIMendesLog ComNomeUsuario(string nomeusuario)
        {
            // Sets the one field with no Base/Api counterpart; null is stored as given.
            NomeUsuario = nomeusuario;
            return Build();
        }
        #endregion

        #region #0000126 - [Método/Construtor] ComCodigoBeneficioFiscalUfBase
        public virtual ConsultaProdutoIMendesLog ComCodigoBeneficioFiscalUfBase(string codigoBeneficioFiscalUfBase)
        {
            // Both sides of the CodigoBeneficioFiscalUf pair are strings, so this method and
            // ComCodigoBeneficioFiscalUfApi take the same type.
            CodigoBeneficioFiscalUfBase = codigoBeneficioFiscalUfBase;
            return Build();
        }
        #endregion

        #region #0000130 - [Método/Construtor] ComCodigoBeneficioFiscalUfApi
        public virtual ConsultaProdutoIMendesLog ComCodigoBeneficioFiscalUfApi(string codigoBeneficioFiscalUfApi)
        {
            // Api side of the CodigoBeneficioFiscalUf pair; the Base side already on this instance
            // is copied unchanged.
            CodigoBeneficioFiscalUfApi = codigoBeneficioFiscalUfApi;
            return Build();
        }
        #endregion

        #region #0000134 - [Método/Construtor] ComReducaoBaseCalculoIcmsEfetivoBase
        public virtual ConsultaProdutoIMendesLog ComReducaoBaseCalculoIcmsEfetivoBase(decimal reducaoBaseCalculoIcmsEfetivoBase)
        {
            // Writes ReducaoBaseCalculoIcmsEfetivoBase, which the constructor takes before the
            // PercentualIcmsEfetivo pair even though the property is declared after it.
            ReducaoBaseCalculoIcmsEfetivoBase = reducaoBaseCalculoIcmsEfetivoBase;
            return Build();
        }
        #endregion

        #region #0000136 - [Método/Construtor] ComReducaoBaseCalculoIcmsEfetivoApi
        public virtual ConsultaProdutoIMendesLog ComReducaoBaseCalculoIcmsEfetivoApi(decimal reducaoBaseCalculoIcmsEfetivoApi)
        {
            // Api side of that reduction; its value is the second of the four Efetivo arguments
            // Build passes.
            ReducaoBaseCalculoIcmsEfetivoApi = reducaoBaseCalculoIcmsEfetivoApi;
            return Build();
        }
        #endregion

        #region #0000139 - [Método/Construtor] ComPercentualIcmsEfetivoBase
        public virtual ConsultaProdutoIMendesLog ComPercentualIcmsEfetivoBase(decimal percentualIcmsEfetivoBase)
        {
            // Writes PercentualIcmsEfetivoBase, the third of the four Efetivo arguments in
            // constructor order.
            PercentualIcmsEfetivoBase = percentualIcmsEfetivoBase;
            return Build();
        }
        #endregion

        #region #0000141 - [Método/Construtor] ComPercentualIcmsEfetivoApi
        public virtual ConsultaProdutoIMendesLog ComPercentualIcmsEfetivoApi(decimal percentualIcmsEfetivoApi)
        {
            // Writes PercentualIcmsEfetivoApi, the last of the Efetivo arguments in constructor
            // order.
            PercentualIcmsEfetivoApi = percentualIcmsEfetivoApi;
            return Build();
        }
        #endregion

        #region #0000142 - [Método/Construtor] ComCstCbsBase
        public virtual ConsultaProdutoIMendesLog ComCstCbsBase(string cstCbsBase)
        {
            // Writes the Base Cbs CST, a string, so leading zeros in the text are kept.
            CstCbsBase = cstCbsBase;
            return Build();
        }
        #endregion

        #region #0000143 - [Método/Construtor] ComCstCbsApi
        public virtual ConsultaProdutoIMendesLog ComCstCbsApi(string cstCbsApi)
        {
            // Api side of the Cbs CST, of the same string type as the Base side, so the pair
            // compares without conversion.
            CstCbsApi = cstCbsApi;
            return Build();
        }
        #endregion

        #region #0000144 - [Método/Construtor] ComClassificacaoTributariaCbsBase
        public virtual ConsultaProdutoIMendesLog ComClassificacaoTributariaCbsBase(string classificacaoTributariaCbsBase)
        {
            // Base side of the Cbs classification code, stored as given with no format check.
            ClassificacaoTributariaCbsBase = classificacaoTributariaCbsBase;
            return Build();
        }
        #endregion

        #region #0000145 - [Método/Construtor] ComClassificacaoTributariaCbsApi
        public virtual ConsultaProdutoIMendesLog ComClassificacaoTributariaCbsApi(string classificacaoTributariaCbsApi)
        {
            // Api side of the Cbs classification code; null is accepted and carried into the copy.
            ClassificacaoTributariaCbsApi = classificacaoTributariaCbsApi;
            return Build();
        }
        #endregion

        #region #0000146 - [Método/Construtor] ComAliquotaCbsBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaCbsBase(decimal aliquotaCbsBase)
        {
            // Base side of the Cbs rate, independent of ReducaoCbsBase; no relation between rate
            // and reduction is checked.
            AliquotaCbsBase = aliquotaCbsBase;
            return Build();
        }
        #endregion

        #region #0000147 - [Método/Construtor] ComAliquotaCbsApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaCbsApi(decimal aliquotaCbsApi)
        {
            // Api side of the Cbs rate, written on this instance and then copied by Build.
            AliquotaCbsApi = aliquotaCbsApi;
            return Build();
        }
        #endregion

        #region #0000148 - [Método/Construtor] ComReducaoCbsBase
        public virtual ConsultaProdutoIMendesLog ComReducaoCbsBase(decimal reducaoCbsBase)
        {
            // Base side of the Cbs reduction, stored unchanged with no range check.
            ReducaoCbsBase = reducaoCbsBase;
            return Build();
        }
        #endregion

        #region #0000149 - [Método/Construtor] ComReducaoCbsApi
        public virtual ConsultaProdutoIMendesLog ComReducaoCbsApi(decimal reducaoCbsApi)
        {
            // Api side of the Cbs reduction; the Cbs rate values are not touched.
            ReducaoCbsApi = reducaoCbsApi;
            return Build();
        }
        #endregion

        #region #0000150 - [Método/Construtor] ComCstIbsBase
        public virtual ConsultaProdutoIMendesLog ComCstIbsBase(string cstIbsBase)
        {
            // Base side of the Ibs CST, a string like its Cbs counterpart.
            CstIbsBase = cstIbsBase;
            return Build();
        }
        #endregion

        #region #0000151 - [Método/Construtor] ComCstIbsApi
        public virtual ConsultaProdutoIMendesLog ComCstIbsApi(string cstIbsApi)
        {
            // Api side of the Ibs CST; both sides are strings, so they compare directly.
            CstIbsApi = cstIbsApi;
            return Build();
        }
        #endregion

        #region #0000152 - [Método/Construtor] ComClassificacaoTributariaIbsBase
        public virtual ConsultaProdutoIMendesLog ComClassificacaoTributariaIbsBase(string classificacaoTributariaIbsBase)
        {
            // Base side of the Ibs classification code, stored as given.
            ClassificacaoTributariaIbsBase = classificacaoTributariaIbsBase;
            return Build();
        }
        #endregion

        #region #0000153 - [Método/Construtor] ComClassificacaoTributariaIbsApi
        public virtual ConsultaProdutoIMendesLog ComClassificacaoTributariaIbsApi(string classificacaoTributariaIbsApi)
        {
            // Api side of the Ibs classification code; null is accepted and copied.
            ClassificacaoTributariaIbsApi = classificacaoTributariaIbsApi;
            return Build();
        }
        #endregion

        #region #0000154 - [Método/Construtor] ComAliquotaIbsBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaIbsBase(decimal aliquotaIbsBase)
        {
            // Base side of the main Ibs rate; the municipal Ibs rate is a separate property set by
            // ComAliquotaMunicipalIbsBase.
            AliquotaIbsBase = aliquotaIbsBase;
            return Build();
        }
        #endregion

        #region #0000155 - [Método/Construtor] ComAliquotaEstadualIbsApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaEstadualIbsApi(decimal aliquotaIbsApi)
        {
            // Despite the Estadual in its name, this writes AliquotaIbsApi; no property named
            // Estadual exists, and besides the constructor this is the only way that value is set.
            AliquotaIbsApi = aliquotaIbsApi;
            return Build();
        }
        #endregion

        #region #0000156 - [Método/Construtor] ComReducaoIbsBase
        public virtual ConsultaProdutoIMendesLog ComReducaoIbsBase(decimal reducaoIbsBase)
        {
            // Base side of the Ibs reduction, stored unchanged.
            ReducaoIbsBase = reducaoIbsBase;
            return Build();
        }
        #endregion

        #region #0000157 - [Método/Construtor] ComReducaoIbsApi
        public virtual ConsultaProdutoIMendesLog ComReducaoIbsApi(decimal reducaoIbsApi)
        {
            // Api side of the Ibs reduction; the Ibs rate pairs are not affected.
            ReducaoIbsApi = reducaoIbsApi;
            return Build();
        }
        #endregion

        #region #0000158 - [Método/Construtor] ComAliquotaIsBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaIsBase(decimal aliquotaIsBase)
        {
            // Base side of the Is rate; the Is group has no CST or classification fields to set
            // alongside it.
            AliquotaIsBase = aliquotaIsBase;
            return Build();
        }
        #endregion

        #region #0000159 - [Método/Construtor] ComAliquotaIsApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaIsApi(decimal aliquotaIsApi)
        {
            // Api side of the Is rate, written before Build copies every value.
            AliquotaIsApi = aliquotaIsApi;
            return Build();
        }
        #endregion

        #region #0000160 - [Método/Construtor] ComReducaoIsBase
        public virtual ConsultaProdutoIMendesLog ComReducaoIsBase(decimal reducaoIsBase)
        {
            // Base side of the Is reduction, stored with no range check.
            ReducaoIsBase = reducaoIsBase;
            return Build();
        }
        #endregion

        #region #0000161 - [Método/Construtor] ComReducaoIsApi
        public virtual ConsultaProdutoIMendesLog ComReducaoIsApi(decimal reducaoIsApi)
        {
            // Api side of the Is reduction, the last Is value in constructor order.
            ReducaoIsApi = reducaoIsApi;
            return Build();
        }
        #endregion

        #region #0000162 - [Método/Construtor] ComAliquotaMunicipalIbsApi
        public virtual ConsultaProdutoIMendesLog ComAliquotaMunicipalIbsApi(decimal aliquotaIbsMunicipal)
        {
            // Writes AliquotaIbsMunicipalApi; its parameter has the same name as the one in
            // ComAliquotaMunicipalIbsBase, so the method name, not the argument, decides which
            // side changes.
            AliquotaIbsMunicipalApi = aliquotaIbsMunicipal;
            return Build();
        }
        #endregion

        #region #0000163 - [Método/Construtor] ComAliquotaMunicipalIbsBase
        public virtual ConsultaProdutoIMendesLog ComAliquotaMunicipalIbsBase(decimal aliquotaIbsMunicipal)
        {
            // Writes AliquotaIbsMunicipalBase, which the constructor and Build take as the last
            // tax argument, right after the Api side.
            AliquotaIbsMunicipalBase = aliquotaIbsMunicipal;
            return Build();
        }
        #endregion

        /// <summary>
        /// Makes a new instance from the current property values through the full constructor,
        /// passing default(ObjectId) as id instead of this instance's id. Because it is protected
        /// virtual, a subclass override changes what every Com method returns. Example: with a =
        /// Criar(), b = a.ComUf("A1") and c = b.ComNcmBase("B2"), a and b both hold Uf "A1", b and
        /// c both hold NcmBase "B2", and a.NcmBase stays null.
        /// </summary>
        protected virtual ConsultaProdutoIMendesLog Build()
        {
            // Arguments must follow the constructor's parameter order one for one; since most are
            // decimal, a misplaced pair still compiles and swaps the two values.
            return new ConsultaProdutoIMendesLog(
                CodigoInterno,
                CodigoBarras,
                Descricao,
                ProdutoEmpresaReferencia,
                Uf,
                NcmBase,
                NcmApi,
                CfopBase,
                CfopApi,
                CestBase,
                CestApi,
                CstIcmsBase,
                CstIcmsApi,
                AliquotaIcmsBase,
                AliquotaIcmsApi,
                AliquotaIcmsStBase,
                AliquotaIcmsStApi,
                AliquotaReducaoBaseCalculoIcmsBase,
                AliquotaReducaoBaseCalculoIcmsApi,
                AliquotaReducaoBaseCalculoIcmsStBase,
                AliquotaReducaoBaseCalculoIcmsStApi,
                AliquotaMvaBase,
                AliquotaMvaApi,
                AliquotaIcmsEcfBase,
                AliquotaIcmsEcfApi,
                AliquotaFcpBase,
                AliquotaFcpApi,
                TributacaoEcfBase,
                TributacaoEcfApi,
                CstPisBase,
                CstPisApi,
                AliquotaPisBase,
                AliquotaPisApi,
                CstCofinsBase,
                CstCofinsApi,
                AliquotaCofinsBase,
                AliquotaCofinsApi,
                AliquotaIpiBase,
                AliquotaIpiApi,
                CodigoEnquadramentoIpiBase,
                CodigoEnquadramentoIpiApi,
                NomeUsuario,
                CodigoBeneficioFiscalUfBase,
                CodigoBeneficioFiscalUfApi,
                ReducaoBaseCalculoIcmsEfetivoBase,
                ReducaoBaseCalculoIcmsEfetivoApi,
                PercentualIcmsEfetivoBase,
                PercentualIcmsEfetivoApi,
                CstCbsBase,
                CstCbsApi,
                ClassificacaoTributariaCbsBase,
                ClassificacaoTributariaCbsApi,
                AliquotaCbsBase,
                AliquotaCbsApi,
                ReducaoCbsBase,
                ReducaoCbsApi,
                CstIbsBase,
                CstIbsApi,
                ClassificacaoTributariaIbsBase,
                ClassificacaoTributariaIbsApi,
                AliquotaIbsBase,
                AliquotaIbsApi,
                ReducaoIbsBase,
                ReducaoIbsApi,
                AliquotaIsBase,
                AliquotaIsApi,
                ReducaoIsBase,
                ReducaoIsApi,
                AliquotaIbsMunicipalApi,
                AliquotaIbsMunicipalBase,
                default(ObjectId)
                );
        }
    }
}
