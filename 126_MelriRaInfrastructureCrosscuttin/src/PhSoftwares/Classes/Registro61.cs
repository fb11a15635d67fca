/*
 * Builds the fixed-width line of record type 61, which describes one product or service item. The
 * line covers own and previous codes, NCM, descriptions, sale and stock units, a conversion
 * factor, a product/service flag, ANP code, barcode, item type and genre, LC 116 service code,
 * internal rate, PIS/COFINS CST and table data, and a tax-substitution specifier. The instance
 * also carries child records (one 61A, 62 and 64 each, and sequences of 65 to 69), which callers
 * read from it; its own line does not include them. Creation follows the shared pattern: Criar
 * gives an empty instance, each Com method sets one value on the instance it is called on and
 * returns a copy from Build, and ObterLinha formats the result.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro61 : IRegistro
    {
        /// <summary>
        /// Holds the enum value. The public property of the same name exposes it only as a
        /// one-letter code, which is why Build and the constructor use this field.
        /// </summary>
        private TipoProdutoServico _tipoProdutoServico;

        /// <summary>
        /// Private, so instances come from Criar or Build. Until set, strings and child references
        /// stay null and numbers stay 0.
        /// </summary>
        private Registro61()
        {
        }

        /// <summary>
        /// Used only by Build, with 29 parameters. Many adjacent ones are strings, so a reordering
        /// here or in Build would compile and shift text into the wrong columns. The two lists must
        /// stay aligned one to one.
        /// </summary>
        private Registro61(string codigoproprio, string codigoanterior, string ncmex, string descricao, string descricaocomplementar, string siglaunidademedida, string descricaounidademedida, string siglaunidademedidaestoque, string descricaounidademedidaestoque, decimal fatorconversao, TipoProdutoServico tipoprodutoservico, string codigoanp, string codigobarras, int tipoitem, string codigogeneroitem, string codigoservicolc116, decimal aliquotainterna, string cstpiscofins, string tabelapiscofins, string itemtabelapiscofins, string codigoespecificadorsubstituicaotributaria, Registro61A registro61a, Registro62 registro62, Registro64 registro64, IEnumerable<Registro65> registros65, IEnumerable<Registro66> registros66, IEnumerable<Registro67> registros67, IEnumerable<Registro68> registros68, IEnumerable<Registro69> registros69)
        {
            CodigoProprio = codigoproprio;
            CodigoAnterior = codigoanterior;
            NcmEx = ncmex;
            Descricao = descricao;
            DescricaoComplementar = descricaocomplementar;
            SiglaUnidadeMedida = siglaunidademedida;
            DescricaoUnidadeMedida = descricaounidademedida;
            SiglaUnidadeMedidaEstoque = siglaunidademedidaestoque;
            DescricaoUnidadeMedidaEstoque = descricaounidademedidaestoque;
            FatorConversao = fatorconversao;
            _tipoProdutoServico = tipoprodutoservico;
            CodigoAnp = codigoanp;
            CodigoBarras = codigobarras;
            TipoItem = tipoitem;
            CodigoGeneroItem = codigogeneroitem;
            CodigoServicoLc116 = codigoservicolc116;
            AliquotaInterna = aliquotainterna;
            CstPisCofins = cstpiscofins;
            TabelaPisCofins = tabelapiscofins;
            ItemTabelaPisCofins = itemtabelapiscofins;
            CodigoEspecificadorSubstituicaoTributaria = codigoespecificadorsubstituicaotributaria;
            Registro61A = registro61a;
            Registro62 = registro62;
            Registro64 = registro64;
            Registros65 = registros65;
            Registros66 = registros66;
            Registros67 = registros67;
            Registros68 = registros68;
            Registros69 = registros69;
        }

        /// <summary>
        /// Passes the private enum field rather than the TipoProdutoServico property, because the
        /// constructor takes the enum and the property returns a string. Child records and
        /// sequences pass by reference, so the copy shares them with the original.
        /// </summary>
        protected Registro61 Build()
        {
            return new Registro61(CodigoProprio, CodigoAnterior, NcmEx, Descricao, DescricaoComplementar, SiglaUnidadeMedida, DescricaoUnidadeMedida, SiglaUnidadeMedidaEstoque, DescricaoUnidadeMedidaEstoque, FatorConversao, _tipoProdutoServico, CodigoAnp, CodigoBarras, TipoItem, CodigoGeneroItem, CodigoServicoLc116, AliquotaInterna, CstPisCofins, TabelaPisCofins, ItemTabelaPisCofins, CodigoEspecificadorSubstituicaoTributaria, Registro61A, Registro62, Registro64, Registros65, Registros66, Registros67, Registros68, Registros69);
        }

        /// <summary>
        /// Two-character code written first on the line.
        /// </summary>
        public string Tipo { get => "61"; }

        public string CodigoProprio { get; protected set; }

        public string CodigoAnterior { get; protected set; }

        public string NcmEx { get; protected set; }

        public string Descricao { get; protected set; }

        public string DescricaoComplementar { get; protected set; }

        public string SiglaUnidadeMedida { get; protected set; }

        public string DescricaoUnidadeMedida { get; protected set; }

        public string SiglaUnidadeMedidaEstoque { get; protected set; }

        public string DescricaoUnidadeMedidaEstoque { get; protected set; }

        /// <summary>
        /// Written with FormatarNumerico(value, 6, 15), the only numeric field here given 6 as its
        /// second argument.
        /// </summary>
        public decimal FatorConversao { get; protected set; }

        /// <summary>
        /// The enum type is fully qualified because inside this class the property name hides it.
        /// Only Servico gives "S"; every other member gives "P".
        /// </summary>
        public string TipoProdutoServico { get => _tipoProdutoServico == MelriRa.Infrastructure.Crosscutting.Enum.TipoProdutoServico.Servico ? "S" : "P"; }

        public string CodigoAnp { get; protected set; }

        public string CodigoBarras { get; protected set; }

        /// <summary>
        /// Written in two positions through the integer form of FormatarNumerico.
        /// </summary>
        public int TipoItem { get; protected set; }

        public string CodigoGeneroItem { get; protected set; }

        public string CodigoServicoLc116 { get; protected set; }

        /// <summary>
        /// Written with FormatarNumerico(value, 2, 4), so it occupies four positions.
        /// </summary>
        public decimal AliquotaInterna { get; protected set; }

        public string CstPisCofins { get; protected set; }

        public string TabelaPisCofins { get; protected set; }

        public string ItemTabelaPisCofins { get; protected set; }

        public string CodigoEspecificadorSubstituicaoTributaria { get; protected set; }

        /// <summary>
        /// Child 61A record held here and not formatted by ObterLinha. A caller that writes it does
        /// so from this reference.
        /// </summary>
        public Registro61A Registro61A { get; protected set; }

        public Registro62 Registro62 { get; protected set; }

        public Registro64 Registro64 { get; protected set; }

        /// <summary>
        /// Child sequences are stored as given. Build hands the same reference to each copy, so
        /// changes to the underlying collection appear in every instance of the chain.
        /// </summary>
        public IEnumerable<Registro65> Registros65 { get; protected set; }

        public IEnumerable<Registro66> Registros66 { get; protected set; }

        public IEnumerable<Registro67> Registros67 { get; protected set; }

        public IEnumerable<Registro68> Registros68 { get; protected set; }

        public IEnumerable<Registro69> Registros69 { get; protected set; }

        public static Registro61 Criar()
        {
            return new Registro61();
        }

        /// <summary>
        /// Trace: Criar() gives A. A.ComCodigoProprio("X") sets A and returns B.
        /// B.ComDescricao("Y") sets B and returns C. A holds only "X", while B and C hold both.
        /// </summary>
        public Registro61 ComCodigoProprio(string codigoproprio)
        {
            CodigoProprio = codigoproprio;
            return Build();
        }

        public Registro61 ComCodigoAnterior(string codigoanterior)
        {
            CodigoAnterior = codigoanterior;
            return Build();
        }

        public Registro61 ComNcmEx(string ncmex)
        {
            NcmEx = ncmex;
            return Build();
        }

        public Registro61 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return Build();
        }

        public Registro61 ComDescricaoComplementar(string descricaocomplementar)
        {
            DescricaoComplementar = descricaocomplementar;
            return Build();
        }

        public Registro61 ComSiglaUnidadeMedida(string siglaunidademedida)
        {
            SiglaUnidadeMedida = siglaunidademedida;
            return Build();
        }

        public Registro61 ComDescricaoUnidadeMedida(string descricaounidademedida)
        {
            DescricaoUnidadeMedida = descricaounidademedida;
            return Build();
        }

        public Registro61 ComSiglaUnidadeMedidaEstoque(string siglaunidademedidaestoque)
        {
            SiglaUnidadeMedidaEstoque = siglaunidademedidaestoque;
            return Build();
        }

        public Registro61 ComDescricaoUnidadeMedidaEstoque(string descricaounidademedidaestoque)
        {
            DescricaoUnidadeMedidaEstoque = descricaounidademedidaestoque;
            return Build();
        }

        public Registro61 ComFatorConversao(decimal fatorconversao)
        {
            FatorConversao = fatorconversao;
            return Build();
        }

        /// <summary>
        /// Accepts the enum. The line receives only "S" or "P" through the property.
        /// </summary>
        public Registro61 ComTipoProdutoServico(TipoProdutoServico tipoprodutoservico)
        {
            _tipoProdutoServico = tipoprodutoservico;
            return Build();
        }

        public Registro61 ComCodigoAnp(string codigoanp)
        {
            CodigoAnp = codigoanp;
            return Build();
        }

        public Registro61 ComCodigoBarras(string codigobarras)
        {
            CodigoBarras = codigobarras;
            return Build();
        }

        public Registro61 ComTipoItem(int tipoitem)
        {
            TipoItem = tipoitem;
            return Build();
        }

        public Registro61 ComCodigoGeneroItem(string codigogeneroitem)
        {
            CodigoGeneroItem = codigogeneroitem;
            return Build();
        }

        public Registro61 ComCodigoServicoLc116(string codigoservicolc116)
        {
            CodigoServicoLc116 = codigoservicolc116;
            return Build();
        }

        public Registro61 ComAliquotaInterna(decimal aliquotainterna)
        {
            AliquotaInterna = aliquotainterna;
            return Build();
        }

        public Registro61 ComCstPisCofins(string cstpiscofins)
        {
            CstPisCofins = cstpiscofins;
            return Build();
        }

        public Registro61 ComTabelaPisCofins(string tabelapiscofins)
        {
            TabelaPisCofins = tabelapiscofins;
            return Build();
        }

        /// <summary>
        /// ObterLinha passes false as the third formatting argument for this field, where every
        /// other field in the line passes true.
        /// </summary>
        public Registro61 ComItemTabelaPisCofins(string itemtabelapiscofins)
        {
            ItemTabelaPisCofins = itemtabelapiscofins;
            return Build();
        }

        public Registro61 ComCodigoEspecificadorSubstituicaoTributaria(string codigoespecificadorsubstituicaotributaria)
        {
            CodigoEspecificadorSubstituicaoTributaria = codigoespecificadorsubstituicaotributaria;
            return Build();
        }

        /// <summary>
        /// Attaching a child returns a new instance that shares the same child object with the
        /// instance this was called on.
        /// </summary>
        public Registro61 ComRegistro61A(Registro61A registro61a)
        {
            Registro61A = registro61a;
            return Build();
        }

        public Registro61 ComRegistro62(Registro62 registro62)
        {
            Registro62 = registro62;
            return Build();
        }

        public Registro61 ComRegistro64(Registro64 registro64)
        {
            Registro64 = registro64;
            return Build();
        }

        public Registro61 ComRegistros65(IEnumerable<Registro65> registros65)
        {
            Registros65 = registros65;
            return Build();
        }

        public Registro61 ComRegistros66(IEnumerable<Registro66> registros66)
        {
            Registros66 = registros66;
            return Build();
        }

        public Registro61 ComRegistros67(IEnumerable<Registro67> registros67)
        {
            Registros67 = registros67;
            return Build();
        }

        public Registro61 ComRegistros68(IEnumerable<Registro68> registros68)
        {
            Registros68 = registros68;
            return Build();
        }

        public Registro61 ComRegistros69(IEnumerable<Registro69> registros69)
        {
            Registros69 = registros69;
            return Build();
        }

        public string ObterLinha()
        {
            // Positions add to 256: 2 + 14 + 14 + 11 + 50 + 30 + 10 + 20 + 10 + 20 + 15 + 1 + 9 +
            // 14 + 2 + 2 + 4 + 4 + 2 + 1 + 3 + 7 + 11 blanks. This counts each
            // FormatarNumerico(value, n, w) as w, matching records 58 to 60.
            return ""
                + Tipo
                + Formatos.FormatarAlfanumerico(CodigoProprio, 14, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoAnterior, 14, true, ' ')
                + Formatos.FormatarAlfanumerico(NcmEx, 11, true, ' ')
                + Formatos.FormatarAlfanumerico(Descricao, 50, true, ' ')
                + Formatos.FormatarAlfanumerico(DescricaoComplementar, 30, true, ' ')
                + Formatos.FormatarAlfanumerico(SiglaUnidadeMedida, 10, true, ' ')
                + Formatos.FormatarAlfanumerico(DescricaoUnidadeMedida, 20, true, ' ')
                + Formatos.FormatarAlfanumerico(SiglaUnidadeMedidaEstoque, 10, true, ' ')
                + Formatos.FormatarAlfanumerico(DescricaoUnidadeMedidaEstoque, 20, true, ' ')
                + Formatos.FormatarNumerico(FatorConversao, 6, 15)
                + Formatos.FormatarAlfanumerico(TipoProdutoServico, 1, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoAnp, 9, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoBarras, 14, true, ' ')
                + Formatos.FormatarNumerico(TipoItem, 2, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoGeneroItem, 2, true, ' ')
                + Formatos.FormatarAlfanumerico(CodigoServicoLc116, 4, true, ' ')
                + Formatos.FormatarNumerico(AliquotaInterna, 2, 4)
                + Formatos.FormatarAlfanumerico(CstPisCofins, 2, true, ' ')
                + Formatos.FormatarAlfanumerico(TabelaPisCofins, 1, true, ' ')
                + Formatos.FormatarAlfanumerico(ItemTabelaPisCofins, 3, false, ' ')
                + Formatos.FormatarAlfanumerico(CodigoEspecificadorSubstituicaoTributaria, 7, true, ' ')
                + Formatos.FormatarAlfanumerico("", 11, true, ' ');
        }
    }
}
