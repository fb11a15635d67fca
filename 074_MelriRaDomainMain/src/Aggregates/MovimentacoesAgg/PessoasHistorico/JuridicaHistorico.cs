/*
 * Holds a history record of a company identified by CNPJ, adding NomeFantasia, Suframa,
 * RegistroMunicipal and links to Convenio, Seguradora and AdministradoraCartao histories on top of
 * the shared base. The constructor hands the common fields and the CNPJ to the base, then stores
 * its own fields and adds the words of NomeFantasia as search information. DocumentoFormatado
 * renders the CNPJ through FormatarCnpj.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresIeDestinatario;
using MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal;
using MongoDB.Bson;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class JuridicaHistorico : PessoaHistoricoBase
    {
        #region Propriedades Mapeadas Pelo Mongodb

        public virtual string NomeFantasia { get; protected set; }

        /// <summary>
        /// There is no backing field here: the value is the inherited Documento, and the
        /// constructor hands its cnpj argument to the base constructor rather than storing it in
        /// this class.
        /// </summary>
        public virtual string Cnpj { get { return Documento; } }

        public virtual string Suframa { get; protected set; }

        public virtual string RegistroMunicipal { get; protected set; }
        public virtual ConvenioHistorico Convenio { get; protected set; }

        public virtual SeguradoraHistorico Seguradora { get; protected set; }

        public virtual AdministradoraCartaoHistorico AdministradoraCartao { get; protected set; }

        #endregion

        public JuridicaHistorico(ObjectId pessoaReferencia, string nome, Classificacao classificacao,
            string nomeFantasia, string cnpj, string suframa, string registroMunicipal,
            IndicadorOperacaoConsumidorFinal indicadorOperacaoConsumidorFinal = null, IndicadorIeDestinatario indicadorIeDestinatario = null, EnderecoHistorico enderecoPrincipal = null, EnderecoHistorico enderecoEntrega = null, string telefonePrincipal = null, string emailPrincipal = null, IEnumerable<string> emailsNfe = null, IEnumerable<string> emailsOrcamento = null,
            IEnumerable<string> emailsPedidoVenda = null, IEnumerable<string> emailsOrdemServico = null, IEnumerable<string> emailsPedidoCompra = null, string ie = null, ClienteHistorico clienteHistorico = null, ConvenioHistorico convenio = null, AdministradoraCartaoHistorico administradoraCartaoHistorico = null, string rntrc = null, IEnumerable<string> celulares = null, string emailOrcamento = null, 
                string telefoneWhatsApp = null, decimal percentualFunrural = 0m)
            : base(pessoaReferencia, nome, classificacao, indicadorOperacaoConsumidorFinal, indicadorIeDestinatario, enderecoPrincipal, enderecoEntrega, telefonePrincipal, emailPrincipal, emailsNfe, emailsOrcamento, emailsPedidoVenda, emailsOrdemServico, emailsPedidoCompra, ie, clienteHistorico, cnpj, rntrc, celulares, emailOrcamento, telefoneWhatsApp, percentualFunrural)
        {
            NomeFantasia = nomeFantasia;
            Suframa = suframa;
            RegistroMunicipal = registroMunicipal;
            Convenio = convenio;
            AdministradoraCartao = administradoraCartaoHistorico;
            // Split() with no arguments breaks on whitespace, so a null nomeFantasia throws here.
            // "Padaria  Sol" with two spaces yields Padaria, an empty entry and Sol.
            AdicionarInformacaoPesquisa(NomeFantasia.Split());
        }

        /// <summary>
        /// Unlike the CPF formatter, this never parses, so a cleaned value of the wrong length is
        /// shown exactly as it is.
        /// </summary>
        public override string DocumentoFormatado { get { return "CNPJ: " + FormatarCnpj(HelperString.RemoveCaracteresAlfanumerico(Cnpj)); } }

        private static string FormatarCnpj(string cnpj)
        {
            // Null, blank or any length other than 14 returns the input unchanged, and no digit
            // check is made.
            if (string.IsNullOrWhiteSpace(cnpj) || cnpj.Length != 14) return cnpj;
            // Slices the text into groups of 2, 3, 3, 4 and 2 characters, so 11222333000181
            // becomes 11.222.333/0001-81.
            return string.Format("{0}.{1}.{2}/{3}-{4}", cnpj.Substring(0, 2), cnpj.Substring(2, 3), cnpj.Substring(5, 3), cnpj.Substring(8, 4), cnpj.Substring(12, 2));
        }

        public JuridicaHistorico()
        { }
    }
}
