/*
 * Builds one fixed-width text line for record type "62" from item data: quantities, item value and
 * discount, ICMS, ICMS-ST, IPI, PIS/COFINS and participant fields. A caller starts from Criar,
 * which yields an instance with every field at its type default, and then chains the Com methods.
 * Each Com method writes its value onto the instance it is called on, and Build then copies every
 * current value into a new Registro62, which is returned. Because each returned copy carries all
 * earlier values, Criar().ComQuantidade(2).ComCfop(1) ends with both values set. ObterLinha then
 * joins the fields in a fixed order through Formatos, and an attached Registro63 is held as a
 * reference but is not written into this line.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Both constructors are private, so instances come only from Criar and Build, and the
    /// protected setters leave field changes to the Com methods and derived classes.
    /// </summary>
    public class Registro62 :IRegistro
    {

        /// <summary>
        /// Used only by Criar; it leaves decimals and ints at zero, strings and Registro63 null,
        /// and the stock flag false, so an unset record renders MovimentacaoFisica as "N".
        /// </summary>
        private Registro62()
        {
        }

        /// <summary>
        /// Receives every value in the same order that Build passes them. Adding a field means
        /// extending this parameter list, these assignments and the Build call together, or values
        /// land in the wrong property.
        /// </summary>
        private Registro62(decimal quantidade,decimal quantidadecancelada,decimal valortotalitem,decimal desconto,bool efetivouEstoque,string csticms,int cfop,string naturezaoperacao,decimal basecalculoicms,decimal aliquotaicms,decimal icmsdebitadocreditado,decimal basecalculoicmsst,decimal aliquotaicmsst,decimal valoricmsst,string periodoapuracaoipi,string cstipi,string codigoenquadramentoipi,decimal basecalculoipi,decimal aliquotaipi,string codigoselocontroleipi,int quantidadeselos,string classeenquadramentoipi,decimal valorunidadepadrao,decimal quantidadeprodutosnaunidadepadraotributacao,decimal ipidocumento,string enquadramentopis,string enquadramentocofins,string desmembramentocontabil,string codigoclassificacaoenergiaoutelecomunicacoes,string tiporeceitaenergiatelecomunicacoes,string cnpjparticipante,decimal comunicacaotelecomunicacao,Registro63 registro63)
        {
            Quantidade = quantidade;
            QuantidadeCancelada = quantidadecancelada;
            ValorTotalItem = valortotalitem;
            Desconto = desconto;
            _efetivouEstoque = efetivouEstoque;
            CstIcms = csticms;
            Cfop = cfop;
            NaturezaOperacao = naturezaoperacao;
            BaseCalculoIcms = basecalculoicms;
            AliquotaIcms = aliquotaicms;
            IcmsDebitadoCreditado = icmsdebitadocreditado;
            BaseCalculoIcmsSt = basecalculoicmsst;
            AliquotaIcmsSt = aliquotaicmsst;
            ValorIcmsSt = valoricmsst;
            PeriodoApuracaoIpi = periodoapuracaoipi;
            CstIpi = cstipi;
            CodigoEnquadramentoIpi = codigoenquadramentoipi;
            BaseCalculoIpi = basecalculoipi;
            AliquotaIpi = aliquotaipi;
            CodigoSeloControleIpi = codigoselocontroleipi;
            QuantidadeSelos = quantidadeselos;
            ClasseEnquadramentoIpi = classeenquadramentoipi;
            ValorUnidadePadrao = valorunidadepadrao;
            QuantidadeProdutosNaUnidadePadraoTributacao = quantidadeprodutosnaunidadepadraotributacao;
            IpiDocumento = ipidocumento;
            EnquadramentoPis = enquadramentopis;
            EnquadramentoCofins = enquadramentocofins;
            DesmembramentoContabil = desmembramentocontabil;
            CodigoClassificacaoEnergiaOuTelecomunicacoes = codigoclassificacaoenergiaoutelecomunicacoes;
            TipoReceitaEnergiaTelecomunicacoes = tiporeceitaenergiatelecomunicacoes;
            CnpjParticipante = cnpjparticipante;
            ComunicacaoTelecomunicacao = comunicacaotelecomunicacao;
            Registro63 = registro63;
        }

        /// <summary>
        /// Record code that ObterLinha writes first on the line; it is constant and has no setter.
        /// </summary>
        public string Tipo
        {
            get
            {
                return "62";
            }
        }

        public decimal Quantidade { get; protected set; }

        public decimal QuantidadeCancelada { get; protected set; }

        public decimal ValorTotalItem { get; protected set; }

        public decimal Desconto { get; protected set; }

        /// <summary>
        /// Derived from _efetivouEstoque rather than stored. True gives "S" and false gives "N",
        /// and ObterLinha writes the result as a one-character field.
        /// </summary>
        public string MovimentacaoFisica
        {
            get
            {
                if (!_efetivouEstoque) return "N";
                return "S";
            }
        }
        /// <summary>
        /// Backing flag set only through ComEfetivouEstoque or the full constructor;
        /// MovimentacaoFisica is the only public form of it.
        /// </summary>
        private bool _efetivouEstoque;

        public string CstIcms { get; protected set; }

        public int Cfop { get; protected set; }

        public string NaturezaOperacao { get; protected set; }

        public decimal BaseCalculoIcms { get; protected set; }

        public decimal AliquotaIcms { get; protected set; }

        public decimal IcmsDebitadoCreditado { get; protected set; }

        public decimal BaseCalculoIcmsSt { get; protected set; }

        public decimal AliquotaIcmsSt { get; protected set; }

        public decimal ValorIcmsSt { get; protected set; }

        public string PeriodoApuracaoIpi { get; protected set; }

        public string CstIpi { get; protected set; }

        public string CodigoEnquadramentoIpi { get; protected set; }

        public decimal BaseCalculoIpi { get; protected set; }

        public decimal AliquotaIpi { get; protected set; }

        public string CodigoSeloControleIpi { get; protected set; }

        public int QuantidadeSelos { get; protected set; }

        public string ClasseEnquadramentoIpi { get; protected set; }

        public decimal ValorUnidadePadrao { get; protected set; }

        public decimal QuantidadeProdutosNaUnidadePadraoTributacao { get; protected set; }

        public decimal IpiDocumento { get; protected set; }

        public string EnquadramentoPis { get; protected set; }

        public string EnquadramentoCofins { get; protected set; }

        public string DesmembramentoContabil { get; protected set; }

        public string CodigoClassificacaoEnergiaOuTelecomunicacoes { get; protected set; }

        public string TipoReceitaEnergiaTelecomunicacoes { get; protected set; }

        public string CnpjParticipante { get; protected set; }

        public decimal ComunicacaoTelecomunicacao { get; protected set; }

        /// <summary>
        /// Build passes this same reference on, so every copy in a chain shares one Registro63
        /// object, and changes to that object show in all of them.
        /// </summary>
        public Registro63 Registro63 { get; protected set; }

        /// <summary>
        /// Entry point of the chain; returns a blank instance from the private parameterless
        /// constructor.
        /// </summary>
        public static Registro62 Criar()
        {
            return new Registro62();
        }

        /// <summary>
        /// Copies all current values into a fresh instance through the full constructor, in that
        /// constructor's parameter order. Every Com method ends here, so the returned object is a
        /// separate instance from the receiver, although the receiver has already been changed by
        /// the same call.
        /// </summary>
        protected Registro62 Build()
        {
            return new Registro62(Quantidade,QuantidadeCancelada,ValorTotalItem,Desconto,_efetivouEstoque,CstIcms,Cfop,NaturezaOperacao,BaseCalculoIcms,AliquotaIcms,IcmsDebitadoCreditado,BaseCalculoIcmsSt,AliquotaIcmsSt,ValorIcmsSt,PeriodoApuracaoIpi,CstIpi,CodigoEnquadramentoIpi,BaseCalculoIpi,AliquotaIpi,CodigoSeloControleIpi,QuantidadeSelos,ClasseEnquadramentoIpi,ValorUnidadePadrao,QuantidadeProdutosNaUnidadePadraoTributacao,IpiDocumento,EnquadramentoPis,EnquadramentoCofins,DesmembramentoContabil,CodigoClassificacaoEnergiaOuTelecomunicacoes,TipoReceitaEnergiaTelecomunicacoes,CnpjParticipante,ComunicacaoTelecomunicacao,Registro63);
        }

        /// <summary>
        /// Every Com method below follows this pattern: assign on this instance, then return
        /// Build's copy. With r = Criar(), r.ComQuantidade(3) sets r.Quantidade to 3 and also
        /// returns a new object whose Quantidade is 3.
        /// </summary>
        public Registro62 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return Build();
        }

        public Registro62 ComQuantidadeCancelada(decimal quantidadecancelada)
        {
            QuantidadeCancelada = quantidadecancelada;
            return Build();
        }

        public Registro62 ComValorTotalItem(decimal valortotalitem)
        {
            ValorTotalItem = valortotalitem;
            return Build();
        }

        public Registro62 ComDesconto(decimal desconto)
        {
            Desconto = desconto;
            return Build();
        }

        /// <summary>
        /// Sets the flag behind MovimentacaoFisica; passing true makes ObterLinha emit "S" in that
        /// column.
        /// </summary>
        public Registro62 ComEfetivouEstoque(bool efetivouEstoque)
        {
            _efetivouEstoque = efetivouEstoque;
            return Build();
        }

        public Registro62 ComCstIcms(string csticms)
        {
            CstIcms = csticms;
            return Build();
        }

        /// <summary>
        /// Cfop is an int, so ObterLinha sends it to FormatarNumerico with the single argument 4
        /// rather than to the text formatter.
        /// </summary>
        public Registro62 ComCfop(int cfop)
        {
            Cfop = cfop;
            return Build();
        }

        public Registro62 ComNaturezaOperacao(string naturezaoperacao)
        {
            NaturezaOperacao = naturezaoperacao;
            return Build();
        }

        public Registro62 ComBaseCalculoIcms(decimal basecalculoicms)
        {
            BaseCalculoIcms = basecalculoicms;
            return Build();
        }

        public Registro62 ComAliquotaIcms(decimal aliquotaicms)
        {
            AliquotaIcms = aliquotaicms;
            return Build();
        }

        public Registro62 ComIcmsDebitadoCreditado(decimal icmsdebitadocreditado)
        {
            IcmsDebitadoCreditado = icmsdebitadocreditado;
            return Build();
        }

        public Registro62 ComBaseCalculoIcmsSt(decimal basecalculoicmsst)
        {
            BaseCalculoIcmsSt = basecalculoicmsst;
            return Build();
        }

        public Registro62 ComAliquotaIcmsSt(decimal aliquotaicmsst)
        {
            AliquotaIcmsSt = aliquotaicmsst;
            return Build();
        }

        public Registro62 ComValorIcmsSt(decimal valoricmsst)
        {
            ValorIcmsSt = valoricmsst;
            return Build();
        }

        public Registro62 ComPeriodoApuracaoIpi(string periodoapuracaoipi)
        {
            PeriodoApuracaoIpi = periodoapuracaoipi;
            return Build();
        }

        public Registro62 ComCstIpi(string cstipi)
        {
            CstIpi = cstipi;
            return Build();
        }

        public Registro62 ComCodigoEnquadramentoIpi(string codigoenquadramentoipi)
        {
            CodigoEnquadramentoIpi = codigoenquadramentoipi;
            return Build();
        }

        public Registro62 ComBaseCalculoIpi(decimal basecalculoipi)
        {
            BaseCalculoIpi = basecalculoipi;
            return Build();
        }

        public Registro62 ComAliquotaIpi(decimal aliquotaipi)
        {
            AliquotaIpi = aliquotaipi;
            return Build();
        }

        public Registro62 ComCodigoSeloControleIpi(string codigoselocontroleipi)
        {
            CodigoSeloControleIpi = codigoselocontroleipi;
            return Build();
        }

        /// <summary>
        /// An int like Cfop, so ObterLinha formats it with one numeric argument, 9, rather than a
        /// pair.
        /// </summary>
        public Registro62 ComQuantidadeSelos(int quantidadeselos)
        {
            QuantidadeSelos = quantidadeselos;
            return Build();
        }

        public Registro62 ComClasseEnquadramentoIpi(string classeenquadramentoipi)
        {
            ClasseEnquadramentoIpi = classeenquadramentoipi;
            return Build();
        }

        public Registro62 ComValorUnidadePadrao(decimal valorunidadepadrao)
        {
            ValorUnidadePadrao = valorunidadepadrao;
            return Build();
        }

        public Registro62 ComQuantidadeProdutosNaUnidadePadraoTributacao(decimal quantidadeprodutosnaunidadepadraotributacao)
        {
            QuantidadeProdutosNaUnidadePadraoTributacao = quantidadeprodutosnaunidadepadraotributacao;
            return Build();
        }

        public Registro62 ComIpiDocumento(decimal ipidocumento)
        {
            IpiDocumento = ipidocumento;
            return Build();
        }

        public Registro62 ComEnquadramentoPis(string enquadramentopis)
        {
            EnquadramentoPis = enquadramentopis;
            return Build();
        }

        public Registro62 ComEnquadramentoCofins(string enquadramentocofins)
        {
            EnquadramentoCofins = enquadramentocofins;
            return Build();
        }

        public Registro62 ComDesmembramentoContabil(string desmembramentocontabil)
        {
            DesmembramentoContabil = desmembramentocontabil;
            return Build();
        }

        public Registro62 ComCodigoClassificacaoEnergiaOuTelecomunicacoes(string codigoclassificacaoenergiaoutelecomunicacoes)
        {
            CodigoClassificacaoEnergiaOuTelecomunicacoes = codigoclassificacaoenergiaoutelecomunicacoes;
            return Build();
        }

        public Registro62 ComTipoReceitaEnergiaTelecomunicacoes(string tiporeceitaenergiatelecomunicacoes)
        {
            TipoReceitaEnergiaTelecomunicacoes = tiporeceitaenergiatelecomunicacoes;
            return Build();
        }

        /// <summary>
        /// Kept as a string and written through FormatarAlfanumerico with argument 14, so the value
        /// is passed to the formatter as given, with no numeric conversion.
        /// </summary>
        public Registro62 ComCnpjParticipante(string cnpjparticipante)
        {
            CnpjParticipante = cnpjparticipante;
            return Build();
        }

        public Registro62 ComComunicacaoTelecomunicacao(decimal comunicacaotelecomunicacao)
        {
            ComunicacaoTelecomunicacao = comunicacaotelecomunicacao;
            return Build();
        }

        /// <summary>
        /// Attaches the Registro63 reference. Build shares it with the returned copy rather than
        /// duplicating it, and ObterLinha of this record does not render it.
        /// </summary>
        public Registro62 ComRegistro63(Registro63 registro63)
        {
            Registro63 = registro63;
            return Build();
        }
        
        /// <summary>
        /// Produces the record's text line by plain concatenation: the Tipo code "62" followed by
        /// one formatted segment per field. The order of the terms is the column order, so moving
        /// or inserting a term shifts every later field. Decimals go to FormatarNumerico with two
        /// extra arguments, for example 5 and 13 for both quantities and 2 and 12 for money
        /// amounts, ints get one, and strings go to FormatarAlfanumerico with one. AliquotaIpi gets
        /// 2 and 5, while both ICMS rates get 2 and 4.
        /// </summary>
        public string ObterLinha()
        {
            // MovimentacaoFisica is computed from the flag at this moment, so it always matches
            // the last ComEfetivouEstoque value that reached this instance.
            return string.Empty
            + Tipo
            + Formatos.FormatarNumerico(Quantidade, 5, 13)
            + Formatos.FormatarNumerico(QuantidadeCancelada, 5, 13)
            + Formatos.FormatarNumerico(ValorTotalItem, 2, 12)
            + Formatos.FormatarNumerico(Desconto, 2, 12)
            + Formatos.FormatarAlfanumerico(MovimentacaoFisica, 1)
            + Formatos.FormatarAlfanumerico(CstIcms, 3)
            + Formatos.FormatarNumerico(Cfop, 4)
            + Formatos.FormatarAlfanumerico(NaturezaOperacao, 25)
            + Formatos.FormatarNumerico(BaseCalculoIcms, 2, 12)
            + Formatos.FormatarNumerico(AliquotaIcms, 2, 4)
            + Formatos.FormatarNumerico(IcmsDebitadoCreditado, 2, 12)
            + Formatos.FormatarNumerico(BaseCalculoIcmsSt, 2, 12)
            + Formatos.FormatarNumerico(AliquotaIcmsSt, 2, 4)
            + Formatos.FormatarNumerico(ValorIcmsSt, 2, 12)
            + Formatos.FormatarAlfanumerico(PeriodoApuracaoIpi, 1)
            + Formatos.FormatarAlfanumerico(CstIpi, 2)
            + Formatos.FormatarAlfanumerico(CodigoEnquadramentoIpi, 3)
            + Formatos.FormatarNumerico(BaseCalculoIpi, 2, 12)
            + Formatos.FormatarNumerico(AliquotaIpi, 2, 5)
            + Formatos.FormatarAlfanumerico(CodigoSeloControleIpi, 6)
            + Formatos.FormatarNumerico(QuantidadeSelos, 9)
            + Formatos.FormatarAlfanumerico(ClasseEnquadramentoIpi, 5)
            + Formatos.FormatarNumerico(ValorUnidadePadrao, 2, 8)
            + Formatos.FormatarNumerico(QuantidadeProdutosNaUnidadePadraoTributacao, 3, 8)
            + Formatos.FormatarNumerico(IpiDocumento, 2, 12)
            + Formatos.FormatarAlfanumerico(EnquadramentoPis, 4)
            + Formatos.FormatarAlfanumerico(EnquadramentoCofins, 4)
            + Formatos.FormatarAlfanumerico(DesmembramentoContabil, 7)
            + Formatos.FormatarAlfanumerico(CodigoClassificacaoEnergiaOuTelecomunicacoes, 4)
            + Formatos.FormatarAlfanumerico(TipoReceitaEnergiaTelecomunicacoes, 1)
            + Formatos.FormatarAlfanumerico(CnpjParticipante, 14)
            + Formatos.FormatarNumerico(ComunicacaoTelecomunicacao, 2, 10);
        }
    }
}
