/*
 * Turns a G5 registration-type bit mask and a person's documents into a G4
 * TipoCadastroPessoaConversao. ValidaTipoCadastro uses the documents to choose the Estrangeira,
 * Juridica or Fisica setter. Each path first calls ObterListaTipoCadastro, which stores the roles
 * whose bit is set in the static _listaTiposDeCadastros. It then asks VerificaTipoCadastro about
 * each role name that setter accepts. Every call overwrites that shared list, so lookups reflect
 * only the most recent mask.
 */
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Models.Cadastros.Pessoas;
using TalriBex.ServiceG5.Objects.Pessoas;
using Documento = TalriBex.ServiceG5.Types.Documento;

namespace TalriBex.FrameworkG5.Projections.Pessoas.Validations
{
    /// <summary>
    /// Pairs a bit value with the role name that VerificaTipoCadastro searches for.
    /// </summary>
    public sealed class Pesquisa
    {
        public Pesquisa(int codigo, string campo)
        {
            Codigo = codigo;
            Campo = campo;
        }

        public string Campo { get; set; }

        public int Codigo { get; set; }
    }

    public static class ValidarTipoCadastro
    {
        /// <summary>
        /// Starts empty, so VerificaTipoCadastro returns false until a mask has been applied.
        /// </summary>
        private static IEnumerable<Pesquisa> _listaTiposDeCadastros = new List<Pesquisa>();

        /// <summary>
        /// A new list is built on each read. Every code is a distinct power of two from 1 to 32768,
        /// so each role owns one bit of the mask.
        /// </summary>
        public static IEnumerable<Pesquisa> Lista => new List<Pesquisa>
        {
            new Pesquisa(1, "cliente"),
            new Pesquisa(8192, "administradora"),
            new Pesquisa(2048, "colaborador"),
            new Pesquisa(64, "contador"),
            new Pesquisa(16, "convenio"),
            new Pesquisa(32, "emitente"),
            new Pesquisa(16384, "entregador"),
            new Pesquisa(1024, "farmaceutico"),
            new Pesquisa(2, "fornecedor"),
            new Pesquisa(32768, "frentista"),
            new Pesquisa(512, "medico"),
            new Pesquisa(4096, "paciente"),
            new Pesquisa(256, "tecnico"),
            new Pesquisa(8, "transportadora"),
            new Pesquisa(4, "usuario"),
            new Pesquisa(128, "vendedor")
        };

        /// <summary>
        /// Keeps every role whose bit is set in the mask. For example, 3 (1 | 2) keeps cliente and
        /// fornecedor, and 0 keeps none.
        /// </summary>
        private static void ObterListaTipoCadastro(int tipoCadastro)
            => _listaTiposDeCadastros = Lista.Where(pesquisa => (tipoCadastro & pesquisa.Codigo) > 0).ToList();

        /// <summary>
        /// Matches the role name exactly, including case.
        /// </summary>
        private static bool VerificaTipoCadastro(string tipo) => _listaTiposDeCadastros?.FirstOrDefault(x => x.Campo == tipo) != null;

        public static TipoCadastroPessoaConversao ValidaTipoCadastro(int tipoCadastro,
            Juridica juridica, Colaborador colaborador, IEnumerable<TalriBex.ServiceG5.Objects.Pessoas.Documento> documentos)
        {
            var ehEstrangeria = documentos.Any(doc => doc.Tipo == Documento.Passaporte);

            // If any document has one of these types, the flag below is false and the Fisica path
            // is used, even when a CNPJ is present.
            var existeDocumentoInvalido = documentos.Any(
                doc => doc.Tipo == Documento.InscricaoMunicipal ||
                       doc.Tipo == Documento.Rg ||
                       doc.Tipo == Documento.Cnh ||
                       doc.Tipo == Documento.Pis ||
                       doc.Tipo == Documento.TituloEleitoral ||
                       doc.Tipo == Documento.ZonaEleitoral ||
                       doc.Tipo == Documento.Nenhum);

            // True only when there is Juridica data or a CNPJ document, no Colaborador, and none
            // of the listed documents. When true, the Juridica setter is used.
            var ehPessoaFisica =
                ((juridica != null || documentos.Any(doc => doc.Tipo == Documento.Cnpj)) &&
                (colaborador == null)) && !existeDocumentoInvalido;

            // Any passport sends the person down the Estrangeira path, whatever the other checks
            // found.
            if (ehEstrangeria)
                return ValidaTipoCadastroEstrangeira(tipoCadastro);

            return ehPessoaFisica ?
                ValidaTipoCadastroJuridica(tipoCadastro) :
                ValidaTipoCadastroFisica(tipoCadastro);
        }

        /// <summary>
        /// Passes eleven roles. The administradora, convenio, colaborador, emitente and usuario
        /// bits are ignored here.
        /// </summary>
        private static TipoCadastroPessoaConversao ValidaTipoCadastroFisica(int tipoCadastro)
        {
            ObterListaTipoCadastro(tipoCadastro);

            var tipoCadastroPessoa = new TipoCadastroPessoaConversao();
            tipoCadastroPessoa.SetarFisica(
                VerificaTipoCadastro("cliente"),
                VerificaTipoCadastro("fornecedor"),
                VerificaTipoCadastro("transportadora"),
                VerificaTipoCadastro("vendedor"),
                VerificaTipoCadastro("tecnico"),
                VerificaTipoCadastro("contador"),
                VerificaTipoCadastro("medico"),
                VerificaTipoCadastro("farmaceutico"),
                VerificaTipoCadastro("paciente"),
                VerificaTipoCadastro("entregador"),
                VerificaTipoCadastro("frentista"));

            return tipoCadastroPessoa;
        }

        /// <summary>
        /// Passes only five roles, including administradora and convenio, which the Fisica path
        /// ignores.
        /// </summary>
        private static TipoCadastroPessoaConversao ValidaTipoCadastroJuridica(int tipoCadastro)
        {
            ObterListaTipoCadastro(tipoCadastro);

            var tipoCadastroPessoa = new TipoCadastroPessoaConversao();
            tipoCadastroPessoa.SetarJuridica(
                VerificaTipoCadastro("cliente"),
                VerificaTipoCadastro("fornecedor"),
                VerificaTipoCadastro("transportadora"),
                VerificaTipoCadastro("administradora"),
                VerificaTipoCadastro("convenio"));

            return tipoCadastroPessoa;
        }

        /// <summary>
        /// Passes only the cliente, fornecedor and transportadora bits.
        /// </summary>
        private static TipoCadastroPessoaConversao ValidaTipoCadastroEstrangeira(int tipoCadastro)
        {
            ObterListaTipoCadastro(tipoCadastro);

            var tipoCadastroPessoa = new TipoCadastroPessoaConversao();
            tipoCadastroPessoa.SetarEstrangeira(
                VerificaTipoCadastro("cliente"),
                VerificaTipoCadastro("fornecedor"),
                VerificaTipoCadastro("transportadora"));

            return tipoCadastroPessoa;
        }
    }
}
