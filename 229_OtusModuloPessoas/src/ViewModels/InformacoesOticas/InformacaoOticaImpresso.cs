/*
 * Holds the data needed to print a prescription: the company, the optical record and the
 * prescriber. Criar starts an empty instance. Each Com method sets one field on the current
 * instance and then returns a new instance that copies all three fields, so chained calls carry
 * earlier values forward.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using Otus.Infraestrutura.Models.Sessoes;

namespace Otus.Modulo.Pessoas.ViewModels.InformacoesOticas
{
    public class InformacaoOticaImpresso
    {
        public InformacaoOticaImpresso(Pessoa empresa, InformacaoOticaDto informacaoOtica, PessoaDto prescritor)
        {
            Empresa = empresa;
            InformacaoOtica = informacaoOtica;
            Prescritor = prescritor;
        }

        public InformacaoOticaImpresso()
        {
        }

        public Pessoa Empresa { get; set; }

        public InformacaoOticaDto InformacaoOtica { get; set; }

        public PessoaDto Prescritor { get; set; }

        public static InformacaoOticaImpresso Criar()
        {
            return new InformacaoOticaImpresso();
        }

        public InformacaoOticaImpresso ComEmpresa(Pessoa empresa)
        {
            Empresa = empresa;
            return Build();
        }

        public InformacaoOticaImpresso ComInformacaoOtica(InformacaoOticaDto informacaoOtica)
        {
            InformacaoOtica = informacaoOtica;
            return Build();
        }

        public InformacaoOticaImpresso ComPrescritor(PessoaDto prescritor)
        {
            Prescritor = prescritor;
            return Build();
        }

        /// <summary>
        /// Copies the three properties into a fresh instance through the full constructor. The
        /// instance it was called on also keeps the value that was just set.
        /// </summary>
        protected InformacaoOticaImpresso Build()
        {
            return new InformacaoOticaImpresso(Empresa, InformacaoOtica, Prescritor);
        }
    }
}
