/*
 * Service history entity that extends ProdutoServicoHistorico with fiscal classifications for a
 * service. Its main job is building the service-list item code for an NFS-e. The code is made from
 * the CodigoAtividade code plus the DesdobroNacionalCodigoAtividade suffix, laid out differently
 * for each PadraoNfse.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.ClassificacoesNacionaisAtividadesEconomicas;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosAtividade;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CodigosFiscaisPrestacaoServico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.IndicadoresOperacaoIbsCbs;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ProdutosServicosHistorico
{
    public class ServicoHistorico : ProdutoServicoHistorico
    {
        public virtual CodigoAtividade CodigoAtividade { get; protected set; }
        public virtual SetorHistorico Setor { get; protected set; }
        public virtual Cnae Cnae { get; protected set; }
        public virtual AnexoSimplesNacional AnexoSimplesNacional { get; protected set; }
        public virtual IndicadorOperacaoIbsCbs IndicadorOperacaoIbsCbs { get; protected set; }
        public virtual Cfps Cfps { get; protected set; }
        public virtual string Cbo { get; protected set; }
        public virtual string CodigoMunicipalServico { get; protected set; }
        public virtual bool ServicoPrestadoEmViaPublica { get; protected set; }
        /// <summary>
        /// The value "0" tells ObterCodigoItemListaServico to leave the suffix off; any other value
        /// is appended to the activity code.
        /// </summary>
        public virtual string DesdobroNacionalCodigoAtividade { get; protected set; }

        /// <summary>
        /// Ipm, Maceio and WebIss return before the width-4 code is built. BNFiscal returns that
        /// code as is. Every other standard falls through to the configurable formatting below.
        /// </summary>
        public virtual string ObterCodigoItemListaServico(PadraoNfse padraoNfse, NFe configuracaoNFeServidor)
        {
            // Ipm takes its code from Cfps, not from CodigoAtividade.
            if (padraoNfse == PadraoNfse.Ipm)
            {
                if (Cfps == null)
                    return null;
                return Cfps.Codigo.ToString();
            }
            else if (padraoNfse == PadraoNfse.Maceio)
            {
                // Maceio pads to width 3, and its suffix is appended after a dot without padding.
                string codigoTresDigitos = CodigoAtividade == null ? null : HelperString.PreencherComCaractereEsquerda(CodigoAtividade.Codigo.ToString(), 3, '0');

                if (DesdobroNacionalCodigoAtividade == "0")
                    return codigoTresDigitos;

                return string.Format("{0}.{1}", codigoTresDigitos, DesdobroNacionalCodigoAtividade);
            }
            else if (padraoNfse == PadraoNfse.WebIss)
            {
                if (CodigoAtividade == null)
                    return null;
                return HelperString.PreencherComCaractereEsquerda(CodigoAtividade.Codigo.ToString(), 3, '0');
            }

            // The standards handled from here on work with the activity code padded to width 4.
            string codigo = CodigoAtividade == null ? null : HelperString.PreencherComCaractereEsquerda(CodigoAtividade.Codigo.ToString(), 4, '0');

            if (padraoNfse == PadraoNfse.BNFiscal)
                return codigo ?? string.Empty;

            // A null configuration or null ParametrosNfse counts as false, so the dotted layout is
            // used.
            bool semFormatacao = configuracaoNFeServidor?.ParametrosNfse?.CodigoItemListaServicoSemFormatacao == true;

            string codigoFormatado = semFormatacao
                ? codigo ?? string.Empty
                : (codigo == null ? null : HelperString.CopiarTexto(codigo, 0, 2, true)) + "." + (codigo == null ? null : HelperString.CopiarTexto(codigo, 2, 3, true));

            // GinfesSaoPaulo and GoiasModeloSefaz never get the suffix, whatever its value.
            if (padraoNfse == PadraoNfse.GinfesSaoPaulo || padraoNfse == PadraoNfse.GoiasModeloSefaz || DesdobroNacionalCodigoAtividade == "0")
                return codigoFormatado;

            string desdobro = HelperString.PreencherComCaractereEsquerda(DesdobroNacionalCodigoAtividade, 2, '0');

            // Without formatting, the width-2 suffix follows the code directly; otherwise a dot
            // separates them.
            if (semFormatacao)
                return codigoFormatado + desdobro;

            return codigoFormatado + "." + desdobro;
        }

        /// <summary>
        /// Builds the national layout for every standard: the width-4 code joined to the width-2
        /// suffix with no separator. A null CodigoAtividade adds nothing, because concatenating
        /// null yields an empty string.
        /// </summary>
        public virtual string ObterCodigoItemListaServicoNacional()
        {
            string codigo = CodigoAtividade == null ? null : HelperString.PreencherComCaractereEsquerda(CodigoAtividade.Codigo.ToString(), 4, '0');
            return codigo + HelperString.PreencherComCaractereEsquerda(DesdobroNacionalCodigoAtividade, 2, '0');
        }

        public ServicoHistorico()
        {
        }
    }
}
