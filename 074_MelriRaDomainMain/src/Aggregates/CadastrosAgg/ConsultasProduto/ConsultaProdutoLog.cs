/*
 * Records one product lookup, storing for each tax field (NCM, CFOP, CEST, ICMS, PIS and COFINS
 * CST codes and rates) a "Base" value beside an "Api" value, plus barcode, description, a product
 * reference and a user name. Instances are built fluently: Criar yields an empty object, and each
 * Com* method writes one property on the receiver and then returns a fresh copy from Build. A
 * chain therefore passes its state forward copy by copy, and every intermediate object keeps the
 * values set on it.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ConsultasProduto
{
    /// <summary>
    /// Mapped to the "ConsultasProdutoLog" collection and derived from EntityBase, which receives
    /// the id through the constructor.
    /// </summary>
    [CollectionName("ConsultasProdutoLog")]
    public class ConsultaProdutoLog : EntityBase
    {
        /// <summary>
        /// Used only by Criar here; leaves strings null, numbers zero, ObjectIds default and
        /// TributacaoEcfBase at its enum default.
        /// </summary>
        private ConsultaProdutoLog ()
        {

        }

        /// <summary>
        /// Positional order matters: aliquotaIcmsEcfBase sits between aliquotaIcmsBase and
        /// aliquotaIcmsApi, and the several adjacent int and decimal parameters would still compile
        /// if swapped, so callers and Build must keep this exact order. TributacaoEcfBase has no
        /// parameter here.
        /// </summary>
        public ConsultaProdutoLog(string codigoBarras, string descricao, ObjectId produtoServicoEmpresaReferencia, string ncmBase, string ncmApi, string cfopBase, string cfopApi, string cestBase, string cestApi,
            int cstIcmsBase, int cstIcmsApi, decimal aliquotaIcmsBase, decimal aliquotaIcmsEcfBase, decimal aliquotaIcmsApi, int cstPisBase, int cstPisApi,
            decimal aliquotaPisBase, decimal aliquotaPisApi, int cstCofinsBase, int cstCofinsApi, decimal aliquotaCofinsBase, decimal aliquotaCofinsApi, string nomeUsuario, ObjectId id =  default(ObjectId))
            : base(id)
        {
            this.CodigoBarras = codigoBarras;
            this.Descricao = descricao;
            this.ProdutoServicoEmpresaReferencia = produtoServicoEmpresaReferencia;
            this.NcmBase = ncmBase;
            this.NcmApi = ncmApi;
            this.CfopBase = cfopBase;
            this.CfopApi = cfopApi;
            this.CestBase = cestBase;
            this.CestApi = cestApi;
            this.CstIcmsBase = cstIcmsBase;
            this.CstIcmsApi = cstIcmsApi;
            this.AliquotaIcmsBase = aliquotaIcmsBase;
            this.AliquotaIcmsEcfBase = aliquotaIcmsEcfBase;
            this.AliquotaIcmsApi = aliquotaIcmsApi;
            this.CstPisBase = cstPisBase;
            this.CstPisApi = cstPisApi;
            this.AliquotaPisBase = aliquotaPisBase;
            this.AliquotaPisApi = aliquotaPisApi;
            this.CstCofinsBase = cstCofinsBase;
            this.CstCofinsApi = cstCofinsApi;
            this.AliquotaCofinsBase = aliquotaCofinsBase;
            this.AliquotaCofinsApi = aliquotaCofinsApi;
            this.NomeUsuario = nomeUsuario;
        }

        public virtual string CodigoBarras { get; protected set; }
        public virtual string Descricao { get; protected set; }
        /// <summary>
        /// Indexed for lookups by product reference; unlike the other properties its setter is
        /// public, so it can be changed outside the fluent methods.
        /// </summary>
        [Index("ProdutoServicoEmpresaReferencia")]
        public virtual ObjectId ProdutoServicoEmpresaReferencia { get; set; }
        public virtual string NcmBase { get; protected set; }
        public virtual string NcmApi { get; protected set; }
        public virtual string CfopBase { get; protected set; }
        public virtual string CfopApi { get; protected set; }
        public virtual string CestBase { get; protected set; }
        public virtual string CestApi { get; protected set; }
        public virtual int CstIcmsBase { get; protected set; }
        public virtual int CstIcmsApi { get; protected set; }
        public virtual decimal AliquotaIcmsBase { get; protected set; }
        public virtual decimal AliquotaIcmsApi { get; protected set; }
        public virtual decimal AliquotaIcmsEcfBase { get; protected set; }
        /// <summary>
        /// Not set by the public constructor; Build copies it afterwards, and only
        /// ComTributacaoEcfBase or a derived class sets it.
        /// </summary>
        public virtual Tributacao TributacaoEcfBase { get; protected set; }
        public virtual int CstPisBase { get; protected set; }
        public virtual int CstPisApi { get; protected set; }
        public virtual decimal AliquotaPisBase { get; protected set; }
        public virtual decimal AliquotaPisApi { get; protected set; }
        public virtual int CstCofinsBase { get; protected set; }
        public virtual int CstCofinsApi { get; protected set; }
        public virtual decimal AliquotaCofinsBase { get; protected set; }
        public virtual decimal AliquotaCofinsApi { get; protected set; }
        public virtual string NomeUsuario { get; protected set; }

        /// <summary>
        /// Makes a new instance holding every current property value, passing them in constructor
        /// order. No id is passed, so the copy always gets the default ObjectId argument instead of
        /// this object's id.
        /// </summary>
        protected virtual ConsultaProdutoLog Build()
        {
            var log = new ConsultaProdutoLog(this.CodigoBarras, this.Descricao, this.ProdutoServicoEmpresaReferencia, this.NcmBase, this.NcmApi,
                this.CfopBase, this.CfopApi, this.CestBase, this.CestApi, this.CstIcmsBase, this.CstIcmsApi, this.AliquotaIcmsBase, this.AliquotaIcmsEcfBase, this.AliquotaIcmsApi, 
                this.CstPisBase, this.CstPisApi, this.AliquotaPisBase, this.AliquotaPisApi, this.CstCofinsBase, this.CstCofinsApi, 
                this.AliquotaCofinsBase, this.AliquotaCofinsApi,  this.NomeUsuario);
            // Needed because the constructor has no parameter for TributacaoEcfBase; without this
            // line every copy would lose it and reset to the enum default.
            log.TributacaoEcfBase = this.TributacaoEcfBase;
            return log;
        }

        /// <summary>
        /// Starting point of a fluent chain, with all values at their defaults.
        /// </summary>
        public static ConsultaProdutoLog Criar()
        {
            return new ConsultaProdutoLog();
        }

        /// <summary>
        /// Pattern shared by every Com* method: set one property on this object, then return a
        /// separate copy. For example, in Criar().ComCodigoBarras(a).ComCstIcmsBase(60), the first
        /// call sets a on the empty object and returns copy 1. The second call sets 60 on copy 1
        /// and returns copy 2, which holds both values. The empty object keeps a, but its
        /// CstIcmsBase stays 0.
        /// </summary>
        public virtual ConsultaProdutoLog ComCodigoBarras(string codigobarras)
        {
            CodigoBarras = codigobarras;
            return Build();
        }
        public virtual ConsultaProdutoLog ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }
        public virtual ConsultaProdutoLog ComProdutoServicoEmpresaReferencia(ObjectId produtoservicoempresareferencia)
        {
            ProdutoServicoEmpresaReferencia = produtoservicoempresareferencia;
            return Build();
        }
        public virtual ConsultaProdutoLog ComNcmBase(string ncmbase)
        {
            NcmBase = ncmbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComNcmApi(string ncmapi)
        {
            NcmApi = ncmapi;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCfopBase(string cfopbase)
        {
            CfopBase = cfopbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCfopApi(string cfopapi)
        {
            CfopApi = cfopapi;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCestBase(string cestbase)
        {
            CestBase = cestbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCestApi(string cestapi)
        {
            CestApi = cestapi;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCstIcmsBase(int csticmsbase)
        {
            CstIcmsBase = csticmsbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCstIcmsApi(int csticmsapi)
        {
            CstIcmsApi = csticmsapi;
            return Build();
        }
        public virtual ConsultaProdutoLog ComAliquotaIcmsBase(decimal aliquotaicmsbase)
        {
            AliquotaIcmsBase = aliquotaicmsbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComAliquotaIcmsApi(decimal aliquotaicmsapi)
        {
            AliquotaIcmsApi = aliquotaicmsapi;
            return Build();
        }
        /// <summary>
        /// Stored separately from AliquotaIcmsBase and AliquotaIcmsApi, and carried through Build
        /// in its own constructor slot.
        /// </summary>
        public virtual ConsultaProdutoLog ComAliquotaIcmsEcfBase(decimal aliquotaicmsecfbase)
        {
            AliquotaIcmsEcfBase = aliquotaicmsecfbase;
            return Build();
        }
        /// <summary>
        /// Survives later calls in the chain only because Build copies the property after
        /// construction.
        /// </summary>
        public virtual ConsultaProdutoLog ComTributacaoEcfBase(Tributacao tributacaoecfbase)
        {
            TributacaoEcfBase = tributacaoecfbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCstPisBase(int cstpisbase)
        {
            CstPisBase = cstpisbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCstPisApi(int cstpisapi)
        {
            CstPisApi = cstpisapi;
            return Build();
        }
        public virtual ConsultaProdutoLog ComAliquotaPisBase(decimal aliquotapisbase)
        {
            AliquotaPisBase = aliquotapisbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComAliquotaPisApi(decimal aliquotapisapi)
        {
            AliquotaPisApi = aliquotapisapi;
            return Build();
        }
        /// <summary>
        /// As with every other Com* method, no value is checked; a null string or a zero code or
        /// rate is stored and copied as given.
        /// </summary>
        public virtual ConsultaProdutoLog ComCstCofinsBase(int cstcofinsbase)
        {
            CstCofinsBase = cstcofinsbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComCstCofinsApi(int cstcofinsapi)
        {
            CstCofinsApi = cstcofinsapi;
            return Build();
        }
        public virtual ConsultaProdutoLog ComAliquotaCofinsBase(decimal aliquotacofinsbase)
        {
            AliquotaCofinsBase = aliquotacofinsbase;
            return Build();
        }
        public virtual ConsultaProdutoLog ComAliquotaCofinsApi(decimal aliquotacofinsapi)
        {
            AliquotaCofinsApi = aliquotacofinsapi;
            return Build();
        }
        /// <summary>
        /// Usually the last call in a chain; its returned copy holds all values set so far, while
        /// earlier objects in the chain do not reflect this user name.
        /// </summary>
        public virtual ConsultaProdutoLog ComNomeUsuario(string nomeusuario)
        {
            NomeUsuario = nomeusuario;
            return Build();
        }
    }
}
